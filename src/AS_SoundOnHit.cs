/*
 * Plays one random hit clip on start, keeps the pitch following the time scale with a 0.5 floor
 * each frame, and destroys its object after one second.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class AS_SoundOnHit : MonoBehaviour {
	private AudioSource audiosource;
	// choose clips want to play randomly
	public AudioClip[] Sounds;
	// Use this for initialization
	void Start () {
		if (GetComponent<AudioSource>() != null)
			if (Sounds != null && Sounds.Length>0)
			{
				audiosource = GetComponent<AudioSource>();
				audiosource.pitch = Time.timeScale;
				// A time scale of 0.2 would give pitch 0.2; the floor raises it to 0.5.
				if(audiosource.pitch <0.5f)
				{
					audiosource.pitch =0.5f;
				}
				audiosource.PlayOneShot(Sounds[Random.Range(0,Sounds.Length)]);
			}
		// destroy after 1 second
		Destroy(gameObject,1.0f);
	}
	void Update () {
		if(audiosource!=null)
			if (Sounds != null && Sounds.Length>0)
			{
				audiosource.pitch =Time.timeScale;
				if(audiosource.pitch <0.5f)
				{
					audiosource.pitch =0.5f;
				}
		}
	}
}
