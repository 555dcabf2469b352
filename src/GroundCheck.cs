using UnityEngine;

public class GroundCheck : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnCollisionEnter(Collision other)
	{
		// Detaches on ground contact so it stops following its former parent.
		if(other.gameObject.tag == "GroundCollider")
		{
			transform.parent = null;
		}
	}
}
