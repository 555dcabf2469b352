/*
 * Plays a random impact clip and spawns a short-lived hit effect on collision, with sound pitch
 * following the time scale.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]

public class ShellDrop : MonoBehaviour {
	
	private AudioSource audiosource;
	public GameObject ParticleHit;
	public AudioClip[] Sounds;

	void  Start () {
		if(GetComponent<AudioSource>()!= null && Sounds != null && Sounds.Length > 0){
		   audiosource = GetComponent<AudioSource>();		
		}
	}
	void Update ()
	{
		//slow effects slow sounds.
		if(audiosource!= null && Sounds != null && Sounds.Length > 0){
			audiosource.pitch = Time.timeScale;
			//min pitch;
			if(audiosource.pitch < 0.5f){
				audiosource.pitch = 0.5f;
			}
		}
	}
	
	void OnCollisionEnter (Collision collision){
		if(audiosource!= null && Sounds != null && Sounds.Length > 0){
		audiosource.PlayOneShot(Sounds[Random.Range (0 , Sounds.Length)]);
		}
		if(ParticleHit){
		GameObject splash = Instantiate(ParticleHit,transform.position,transform.rotation);
		// The spawned effect is removed after 3 seconds.
		Destroy(splash, 3);
		}
	}
}
