/*
 * Keeps rotateSegment's local rotation matched every frame to the rotation of the parent of the
 * object named "Camera".
 */
using UnityEngine;

public class CursorRotationSegment : MonoBehaviour
{

    public Transform rotateSegment;


    private Camera cam;

    private RotationController orbitCameraComponent;

    void Start()
    {
        cam = GameObject.Find("Camera").GetComponent<Camera>();
        orbitCameraComponent = cam.transform.parent.parent.GetComponent<RotationController>();
    }

    /// <summary>
    /// LateUpdate runs after every Update, so the copied angles include changes made earlier this
    /// frame.
    /// </summary>
    void LateUpdate()
    {
        rotateSegment.localEulerAngles = cam.transform.parent.localEulerAngles;


    }



}
