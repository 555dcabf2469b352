/*
 * Turns the aim input passed to Aim into yaw and pitch that ease toward accumulated target angles
 * each frame. The result is applied to ObjectToRotate, or to this transform, on top of the
 * rotation captured at Start. Optional noise, scaled by a breath factor set through Holdbreath,
 * and a decaying pitch offset set through Stun are layered in. The value from Aim persists and is
 * re-added every Update until replaced, so callers must keep sending the current delta, zero
 * included.
 */
using System;
using UnityEngine;

[AddComponentMenu("Character/InputControllerMobile")]
public class RotationController : MonoBehaviour
{
	[HideInInspector]
	private Vector2 mouseDirection;
	public GameObject ObjectToRotate;
    public bool Noise;
    [HideInInspector]
    public float sensitivityXMult = 1.0f;
	[HideInInspector]
	public float sensitivityYMult = 1.0f;
	
	float rotationX;
	float rotationY;
	float rotationXtemp;
	float rotationYtemp;
	Quaternion originalRotation;
    float noisedeltaX;
    float noisedeltaY;
    public float sensitivityX = 15f;
	public float sensitivityY = 15f;
	public float minimumX = -360F;
	public float maximumX = 360F;
	public float minimumY = -60F;
	public float maximumY = 60F;
    public float delayMouse = 3;
    public float noiseX = 0.1f;
    public float noiseY = 0.1f;
    float stunY = 0;
    [HideInInspector]
    public Vector3 direction;
    [HideInInspector]
    public Vector3 rotationDif;
    [HideInInspector]
    public Vector3 positionDif;
	Vector3 lastRotation;
	Vector3 localCameraPositionTemp;
	Quaternion localCameraRotationTemp;
	Vector3 localCameraRotationOffset;
	public float clamXMin;
	public float clamXMax;
	public float clamYMin;
	public float clamYMax;
    float breathHolderValtarget = 1;
    float breathHolderVal = 1;
    // Use this for initialization
    void Start ()
	{
		if (GetComponent<Rigidbody> ()) {
			GetComponent<Rigidbody> ().freezeRotation = true;
		}
		// All later rotations are composed on top of this starting local rotation.
		originalRotation = transform.localRotation;
        CheckSensitivity();
        // Overrides any Inspector values, so yaw never goes below -15 degrees.
        minimumX = -15f;
        clamXMin = -15f;
	}
    void CheckSensitivity()
    {
        // Exact float comparisons against the stored setting. A missing key reads as 0 and gives
        // 1.2. For example, a stored 2 gives 0.7. Unmatched values keep the Inspector defaults.
        if (PlayerPrefs.GetFloat("sensitivity") == 0)
        {
            sensitivityX = 1.2f;
            sensitivityY = 1.2f;
        }
        else if (PlayerPrefs.GetFloat("sensitivity") == 0.1f)
        {
            sensitivityX = 0.3f;
            sensitivityY = 0.3f;
        }
        else if (PlayerPrefs.GetFloat("sensitivity") == 1)
        {
            sensitivityX = 0.5f;
            sensitivityY = 0.5f;
        }
        else if (PlayerPrefs.GetFloat("sensitivity") == 2)
        {
            sensitivityX = 0.7f;
            sensitivityY = 0.7f;
        }
        else if (PlayerPrefs.GetFloat("sensitivity") == 3)
        {
            sensitivityX = 1.2f;
            sensitivityY = 1.2f;
        }
        else if (PlayerPrefs.GetFloat("sensitivity") == 4)
        {
            sensitivityX = 2f;
            sensitivityY = 2f;
        }
        else if (PlayerPrefs.GetFloat("sensitivity") == 5)
        {
            sensitivityX = 3f;
            sensitivityY = 3f;
        }
        else if (PlayerPrefs.GetFloat("sensitivity") == 6)
        {
            sensitivityX = 4f;
            sensitivityY = 4f;
        }
    }
	public void CameraForceRotation (Vector3 axis)
	{
		// Whatever is set here decays toward zero in FixedUpdate.
		localCameraRotationOffset = axis;
	}
	void FixedUpdate ()
	{
		float velocity = 0;
		float headBobMult = 1f;
		float sideSwayMult = 1.3f;
		float backSwayMult = 1.3f;
		
		// Above 3, bob and sway are boosted. At or below 1, head bob is zeroed.
		if (velocity > 3f) {
			headBobMult = 1.8f;
			sideSwayMult = 2f;
			backSwayMult = 2f;
		} else {
			headBobMult = 1f;
			sideSwayMult = 1f;
			backSwayMult = 1f;
			if (velocity <= 1f) {
				headBobMult = 0f;
			}
		}
	
		// Eases the offset a fraction Time.deltaTime * 3 of the way to zero each fixed step.
		localCameraRotationOffset = Vector3.Lerp (localCameraRotationOffset, Vector3.zero, Time.deltaTime * 3);
		
		float swaySin = Mathf.Cos (Time.fixedTime * 10f * headBobMult) * 0.3f * backSwayMult;
		float swayCos = Mathf.Sin (Time.fixedTime * 5f * headBobMult) * 0.2f * sideSwayMult;
	}
    
	public void Aim (Vector2 direction)
	{
		mouseDirection = direction;
	}
    
	void Update ()
	{
		// Removes 1/20 of the remaining stun each frame, for example 10, then 9.5, then 9.025.
		stunY += (0 - stunY) / 20;
        if (Noise)
        {
            // The integer Random.Range gives -10 to 9, so the target spans about ±2 times noiseX.
            // The noise value eases slowly toward it.
            noisedeltaX += (((Mathf.Cos(Time.time) * UnityEngine.Random.Range(-10, 10) / 5) * noiseX) - noisedeltaX) / 100 * Time.deltaTime;
            noisedeltaY += (((Mathf.Sin(Time.time) * UnityEngine.Random.Range(-10, 10) / 5) * noiseY) - noisedeltaY) / 100 * Time.deltaTime;
        }
        else
        {
            noisedeltaX = 0;
            noisedeltaY = 0;
        }

        // Noise is multiplied by breathHolderVal, so Holdbreath(0) fades the noise out.
        rotationXtemp += (mouseDirection.x * sensitivityX * sensitivityXMult + noisedeltaX * breathHolderVal * Time.deltaTime);
		rotationYtemp += (mouseDirection.y * sensitivityY * sensitivityYMult + noisedeltaY * breathHolderVal * Time.deltaTime);

        // Moves 1/delayMouse of the gap per frame. With delayMouse 3 and a gap of 9, it moves 3.
        // Multiplying by timeScale freezes aim while paused.
        rotationX += (rotationXtemp - rotationX) / delayMouse * Time.timeScale;
        rotationY += (rotationYtemp - rotationY) / delayMouse * Time.timeScale;

        // The target is reset along with the angle, so input pushed past a limit does not have to
        // be unwound first.
        if (rotationX >= clamXMax)
        {
            rotationX = clamXMax;
            rotationXtemp = clamXMax;
        }
        if (rotationX <= clamXMin)
        {
            rotationX = clamXMin;
            rotationXtemp = clamXMin;
        }

        rotationX = ClampAngle (rotationX, minimumX, maximumX, clamXMin, clamXMax);
		rotationY = ClampAngleY (rotationY, minimumY, maximumY, clamYMin, clamYMax);
		rotationYtemp = ClampAngleY (rotationYtemp, minimumY, maximumY, clamYMin, clamYMax);
		
		Quaternion xQuaternion = Quaternion.AngleAxis (rotationX, Vector3.up);
		// stunY is added after clamping, so a stun can pitch beyond the limits.
		Quaternion yQuaternion = Quaternion.AngleAxis (rotationY + stunY, Vector3.left);

        if (ObjectToRotate)
        {
            // Yaw about local up is applied first, then pitch in the yawed frame.
            ObjectToRotate.transform.localRotation = originalRotation * xQuaternion * yQuaternion;
        }
        else
        {
            transform.localRotation = originalRotation * xQuaternion * yQuaternion;
        }
        
		// Closes 1/10 of the gap to the Holdbreath target each frame.
		breathHolderVal += (breathHolderValtarget - breathHolderVal) / 10f;
	}

    public void Holdbreath(float val)
    {
        breathHolderValtarget = val;
    }

    public void Stun(float val)
    {
        stunY = val;
    }

    static float ClampAngle(float angle, float min, float max, float clamXMin, float clamXMax)
    {
        // The clamX bounds are applied first, then the tighter of them or min and max wins through
        // Mathf.Clamp.
        if (angle < clamXMin)
            angle = clamXMin;
        if (angle > clamXMax)
            angle = clamXMax;
        return Mathf.Clamp(angle, min, max);
    }

    static float ClampAngleY (float angle, float min, float max, float clamYMin, float clamYMax)
	{
		
		// Out-of-range angles become ±360, which Mathf.Clamp then pulls to min or max. For
		// example, with clamYMax 30, an angle of 31 ends at maximumY.
		if (angle < clamYMin)
			angle = -360f;
		if (angle > clamYMax)
			angle = 360f;
		
		return Mathf.Clamp (angle, min, max);
	}
}
