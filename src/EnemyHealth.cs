/*
 * Keeps a GUITexture over a target: its pixel inset is rescaled once at start from the ScreenWidth
 * by ScreenHeight layout, then each frame it follows the target's viewport point.
 */
using UnityEngine;

public class EnemyHealth : MonoBehaviour
{

    public Transform target;

    private Vector3 wantedPos;

    public float ScreenWidth = 1280;
    public float ScreenHeight = 800;

    private float DivideX;
    private float DivideY;
    private float DivideWidth;
    private float DivideHeight;

    void Start()
    {
        SetUIResolution();
    }

    void Update()
    {
        if (target)
        {
            wantedPos = GameObject.FindWithTag("HealthCamera").GetComponent<Camera>().WorldToViewportPoint(target.position);

            transform.position = wantedPos;
        }
    }

    void SetUIResolution()
    {
        // Ratio is design size over inset, e.g. 1280 / 320 = 4; then a 1920-wide screen gives 1920
        // / 4 = 480, the same screen fraction.
        DivideX = ScreenWidth / GetComponent<GUITexture>().pixelInset.x;
        DivideY = ScreenHeight / GetComponent<GUITexture>().pixelInset.y;
        DivideWidth = ScreenWidth / GetComponent<GUITexture>().pixelInset.width;
        DivideHeight = ScreenHeight / GetComponent<GUITexture>().pixelInset.height;

        GetComponent<GUITexture>().pixelInset = new Rect(Screen.width / DivideX, Screen.height / DivideY, Screen.width / DivideWidth, Screen.height / DivideHeight);
    }
}
