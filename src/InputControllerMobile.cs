/*
 * Each frame, reads the aim touch drag, flips its vertical component, scales it by TouchSensMult
 * and passes it to the RotationController on the same object.
 */
using UnityEngine;

public class InputControllerMobile : MonoBehaviour
{
    RotationController RController;
    public TouchScreenVal touchAim, touchShoot, touchZoom, touchJump, touchSwitch;
    public Texture2D ImgButton;
    public float TouchSensMult = 0.05f;
    void Start()
    {
        Application.targetFrameRate = 60;
    }
    void Awake()
    {
        RController = GetComponent<RotationController>();
    }
    void Update()
    {
        Vector2 temp = touchAim.OnDragDirectionMultiTouch(true);
        // Negating y inverts the vertical drag relative to what OnDragDirectionMultiTouch returns.
        RController.Aim(new Vector2(temp.x, -temp.y) * TouchSensMult);
    }
    void OnGUI()
    {
        touchAim.Draw();
    }
}
