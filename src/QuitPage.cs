/*
 * Toggles a quit panel by scaling it between full size and zero, keeping quitIsShowing in step so
 * CheckQuit knows which way to flip; QuitApp ends the application.
 */
using UnityEngine;

public class QuitPage : MonoBehaviour {

	public bool quitIsShowing;
	public GameObject quitPage;
	// Use this for initialization
	void Start () {
		quitIsShowing = false;
		HidePage();
	}
	public void CheckQuit(){
		if(quitIsShowing ==false){
			ShowPage();
		}
		else{
			HidePage();
		}
	}
	public void ShowPage(){
		quitPage.transform.localScale = new Vector3(1,1,1);
		quitIsShowing = true;
		print("showing");
	}
	public void HidePage(){
		// A zero scale hides the panel while it stays active.
		quitPage.transform.localScale = new Vector3(0,0,0);
		quitIsShowing = false;
		print("hiding");
	}
	public void QuitApp(){
		Application.Quit();
	}
}
