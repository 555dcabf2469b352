using UnityEngine;
using System;

public class CameraShakeNew : MonoBehaviour
{

	public Transform camTransform;

	// How long the object should shake for.
	public float shakeDuration = 0f;

	// Amplitude of the shake. A larger value shakes the camera harder.
	public float shakeAmount = 0.7f;
	public float decreaseFactor = 1.0f;

	Vector3 originalPos;

	void Awake()
	{
		if (camTransform == null)
		{
			camTransform = GetComponent(typeof(Transform)) as Transform;
		}
	}

	void OnEnable()
	{
		// Rest position is captured on enable; moving the camera while enabled is undone when the
		// shake ends.
		originalPos = camTransform.localPosition;
	}

	void Update()
	{
		if (shakeDuration > 0)
		{
			camTransform.localPosition = originalPos + UnityEngine.Random.insideUnitSphere * shakeAmount;

			// Counts down in seconds scaled by decreaseFactor, so 2.0 ends the shake twice as
			// fast.
			shakeDuration -= Time.deltaTime * decreaseFactor;
		}
		else
		{
			// Clamped so a negative leftover never lingers.
			shakeDuration = 0f;
			camTransform.localPosition = originalPos;
		}
	}
}
