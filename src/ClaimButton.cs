/*
 * Holds a button's settings, MethodToCall and an optional messageToOther receiver, which
 * ButtonEventCaller reads on a press. Its own Check2DCollisionButton repeats that press handling
 * for the collider whose name equals this object's name. It routes the call to messageToOther or
 * to the scene's ButtonEventCaller, and for buttons tagged LevelBtn it stores the level parsed
 * from the name.
 */
using UnityEngine;

public class ClaimButton : MonoBehaviour
{
    ButtonEventCaller buttonEventCaller;
    public string MethodToCall;
    Vector3 defaultScale;
    Vector3 clickScale;
    Color defaultColor;
    Color clickColor;
    public GameObject messageToOther;
    public Camera cam;
    GameObject currentButton;
    bool buttonState;


    // Use this for initialization
    void Start()
    {
        // The sprite's own colour is kept so a release restores it exactly; objects without a
        // SpriteRenderer use the scale change instead.
        if (transform.GetComponent<SpriteRenderer>())
        {
            defaultColor = transform.GetComponent<SpriteRenderer>().color;
        }
        clickColor = new Color(1, 1, 0.5f, 0.5f);
        defaultScale = transform.localScale;
        // Each axis grows by 0.1, so a scale of (2,2,1) presses to (2.1,2.1,1.1).
        clickScale = new Vector3(defaultScale.x + 0.1f, defaultScale.y + 0.1f, defaultScale.z + 0.1f);
        if (FindObjectOfType<ButtonEventCaller>())
        {
            buttonEventCaller = FindObjectOfType<ButtonEventCaller>();
        }
    }
    // Update is called once per frame
    void Update()
    {
    }
    void Check2DCollisionButton()
    {
        RaycastHit2D hit2D = Physics2D.Raycast((Vector2)cam.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);

        if (Input.GetMouseButtonUp(0))
        {
            buttonState = false;
            if (currentButton)
            {
                if (currentButton.transform.GetComponent<SpriteRenderer>())
                {
                    currentButton.transform.GetComponent<SpriteRenderer>().color = defaultColor;
                }
                else
                {
                    currentButton.transform.localScale = defaultScale;
                }
                currentButton = null;
            }
        }
        // Only the instance whose object name equals the hit collider's name handles the press;
        // objects sharing a name would each respond.
        if (hit2D.collider != null && Input.GetMouseButtonDown(0) && hit2D.collider.name == this.transform.gameObject.name && !buttonState)
        {
            buttonState = true;
            currentButton = hit2D.collider.gameObject;
            if (currentButton.transform.GetComponent<SpriteRenderer>())
            {
                currentButton.transform.GetComponent<SpriteRenderer>().color = clickColor;
            }
            else
            {
                currentButton.transform.localScale = clickScale;
            }
            if (messageToOther)
            {
                messageToOther.SendMessage(hit2D.collider.transform.gameObject.GetComponent<ClaimButton>().MethodToCall, SendMessageOptions.DontRequireReceiver);
            }
            else
            {
                buttonEventCaller.SendMessage(hit2D.collider.transform.gameObject.GetComponent<ClaimButton>().MethodToCall, SendMessageOptions.DontRequireReceiver);
            }
            if(hit2D.collider.tag == "LevelBtn")
            {
                // LevelBtn buttons must be named with an integer, e.g. a button named 3 stores
                // Level 3; int.Parse throws on any other name.
                PlayerPrefs.SetInt("Level",int.Parse(hit2D.collider.name));
            }
        }
    }
}
