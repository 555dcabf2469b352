using UnityEngine;
using System.Collections;

public class TextTyper : MonoBehaviour
{
	public float letterPause = 0.2f;
	
	public AudioSource typingSnd; 
	
	string message;
	UnityEngine.UI.Text textComp;
	public GameObject ContinueGameBtn;
	// Use this for initialization
	void Start ()
	{
		//pass text componenet and message
		textComp = GetComponent<UnityEngine.UI.Text> ();
		// The text set in the editor becomes the message and is cleared so it can be revealed
		// letter by letter.
		message = textComp.text;
		textComp.text = string.Empty;
		
		StartCoroutine(TypeText());
	}
	
	//Create and enumerator to wait for a few frames between each letter 
	IEnumerator TypeText()
	{
		foreach (char letter in message.ToCharArray()) 
		{
			textComp.text += letter;
			
			// Each letter waits one frame plus letterPause, so 20 letters at 0.2s take just over 4
			// seconds.
			yield return 0;
			yield return new WaitForSeconds (letterPause);
			
			if (typingSnd) 
			{
				typingSnd.Play ();
			}
			// Only introText and introText2 show the continue button, after the last letter.
			if(textComp.text.Length >= message.Length && this.gameObject.name=="introText"){
				ContinueGameBtn.SetActive(true);
				
			}
			if(textComp.text.Length >= message.Length && this.gameObject.name=="introText2"){
				ContinueGameBtn.SetActive(true);
				
			}
		}
	}
}
