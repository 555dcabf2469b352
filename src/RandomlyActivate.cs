/*
 * Shows one randomly picked object and its health GUI at the same index, hiding all the others.
 */
using UnityEngine;

public class RandomlyActivate : MonoBehaviour {
public	GameObject[] allObjects;
public	GameObject[] allHealthGui;
	private int randomObjectNumber;
	// Use this for initialization
	void Start () {

		for (int i = 0; i < allObjects.Length; i++)
		{
			allObjects[i].SetActive(false);
			allHealthGui[i].SetActive(false);
		}
		// The integer Range excludes its max, so three objects give 0, 1 or 2.
		randomObjectNumber = Random.Range (0, allObjects.Length);
		allObjects[randomObjectNumber].SetActive(true);
		allHealthGui[randomObjectNumber].SetActive(true);
	}
}
