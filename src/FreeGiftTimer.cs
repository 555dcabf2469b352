/*
 * Keeps one persistent countdown across scene loads, ticking each second and showing minutes and
 * seconds in TimerGui; on running out it resets to 10:00, sets FreeGiftWon and, in the
 * LevelCompleted scene, opens the free-gift popup after 2.5 seconds.
 */
using UnityEngine;
using System.Collections;

public class FreeGiftTimer : MonoBehaviour {

	public UnityEngine.UI.Text TimerGui;
	public float Minutes,Seconds;
	public static bool FreeGiftWon;
	static FreeGiftTimer instance;
	
	void Start () {
		// The scene that holds the timer spawns another each time it is entered; the kept one
		// goes on alone.
		if (instance != null) {
			Destroy (gameObject);
			return;
		}
		instance = this;
		DontDestroyOnLoad(transform.gameObject);
		StartCoroutine(Wait());
		
	}
	
	void OnLevelWasLoaded()
	{
		if(Application.loadedLevelName == "LevelCompleted")
		{
			ShowFreeGift();
		}
	}
	
	public void MinusMinute()
	{
		Minutes -= 1;	
	}
	
	public void MinusSeconds()
	{
		Seconds -= 1;	
		
		if(Seconds < 10)
		{
			TimerGui.text =	Minutes+":0"+Seconds;
		}
		
		if(Seconds > 9)
		{
			TimerGui.text =	Minutes+":"+Seconds;
		}
	}
	
	public IEnumerator Wait()
	{
		yield return new WaitForSeconds(1);
		CountDown();
	    StartCoroutine(Wait());
	}
	
	public void StopTimer()
	{
		// The next tick makes it -1:60, which neither counts down nor reaches the time-up branch,
		// so the count stays frozen.
		Seconds = 0;
		Minutes = 0;
	}
	
	public void CountDown()
	{
		// Borrows a minute when seconds run out: 1:00 becomes 0:60, then MinusSeconds shows 0:59.
		if(Seconds <= 0)
		{
			MinusMinute();
			Seconds = 60;
			
		}
		
		if(Minutes >= 0)
		{
			MinusSeconds();
		}
		
		if(Minutes <= 0 && Seconds <= 0)
		{
			print("Time Up");
			Minutes = 10;
			Seconds = 0;
			FreeGiftWon = true;
			if(Application.loadedLevelName == "LevelCompleted")
			{
				ShowFreeGift();
			}
		}
	}
	
	void ShowPopUp()
	{
		LevelComplete._instance.freeGiftPopup.SetActive(true);
	}
	
	void ShowFreeGift()
	{
		if(FreeGiftWon)
		{
			print ("you won free gift");
			Invoke("ShowPopUp", 2.5f);
		}
	}
	
}
