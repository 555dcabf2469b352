/*
 * Shows the saved energy count as text and as a fill bar, seeding it to 10 on first run and
 * capping it at 10 in PlayerPrefs.
 */
using UnityEngine;


public class TotalEnergy : MonoBehaviour {
public	UnityEngine.UI.Text  totalEnergy;
public	UnityEngine.UI.Image energyBar;
public		int maxEnergy =10;
	// Use this for initialization
	void Start () {
		Invoke ("AssignHealth" , .1f);
	}
	public void AssignHealth(){
				// An unset key reads 0, so the seed runs only once.
				if (PlayerPrefs.GetInt ("energyAssignKey")==0) {
						PlayerPrefs.SetInt ("NoOfEnergies", 10);
						PlayerPrefs.SetInt("energyAssignKey",1);
				} 
		if(PlayerPrefs.GetInt ("NoOfEnergies")>=10){
			PlayerPrefs.SetInt ("NoOfEnergies", 10);
		}
				totalEnergy.text = PlayerPrefs.GetInt ("NoOfEnergies").ToString () + "/" + maxEnergy;
				// Float division gives a fill such as 7/10 = 0.7.
				energyBar.fillAmount =((float)PlayerPrefs.GetInt ("NoOfEnergies")/(float)maxEnergy) ;
	}
}
