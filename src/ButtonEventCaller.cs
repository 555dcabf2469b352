/*
 * Turns mouse presses on 2D colliders into method calls. Each frame it point-tests the cursor; on
 * a press over a collider it reads that object's ClaimButton for a method name and receiver,
 * highlights the button and sends the message. The pressed object stays in currentButton until the
 * mouse is released, when its look is restored.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


public class ButtonEventCaller : MonoBehaviour
{

    // Use this for initialization
    Vector3 defaultScale;
    Vector3 clickScale;
    Color defaultColor;
    Color clickColor;
    public Camera cam;
    GameObject currentButton;
    bool buttonState;
    void Start()
    {
        defaultColor = new Color(1,1,1,1);
        clickColor = new Color(1,1,0.5f,0.5f);
    }
    // Update is called once per frame
    void Update()
    {
        Check2DCollisionButton();
    }
    void Check2DCollisionButton()
    {
        // A zero direction makes the raycast a point test at the cursor's world position.
        RaycastHit2D hit2D = Physics2D.Raycast((Vector2)cam.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);

        if (Input.GetMouseButtonUp(0))
        {
            buttonState = false;
            if (currentButton)
            {
                if (currentButton.transform.GetComponent<SpriteRenderer>())
                {
                    // Restores opaque white, not whatever colour the sprite had before the press.
                    currentButton.transform.GetComponent<SpriteRenderer>().color = defaultColor;
                }
                else
                {
                    currentButton.transform.localScale = defaultScale;
                }
                currentButton = null;
            }
        }
        if (hit2D.collider != null && Input.GetMouseButtonDown(0) && !buttonState)
        {
            buttonState = true;
            currentButton = hit2D.collider.gameObject;
            GameObject msgToCall = null;
            // The hit object must carry a ClaimButton. When its messageToOther is set, that object
            // receives the call; otherwise this object's own components get it.
            if (hit2D.collider.transform.gameObject.GetComponent<ClaimButton>().messageToOther)
            {
                msgToCall = hit2D.collider.transform.gameObject.GetComponent<ClaimButton>().messageToOther;
            }
            if (currentButton.transform.GetComponent<SpriteRenderer>())
            {
                currentButton.transform.GetComponent<SpriteRenderer>().color = clickColor;
            }
            else
            {
                // defaultScale is captured at press time so the release can undo the enlargement,
                // e.g. (1,1,1) grows to (1.1,1.1,1.1).
                defaultScale = currentButton.transform.localScale;
                clickScale = new Vector3(defaultScale.x + 0.1f, defaultScale.y + 0.1f, defaultScale.z + 0.1f);
                currentButton.transform.localScale = clickScale;
            }
            
            if (msgToCall)
            {
                hit2D.collider.transform.gameObject.GetComponent<ClaimButton>().messageToOther.SendMessage(hit2D.collider.transform.gameObject.GetComponent<ClaimButton>().MethodToCall, SendMessageOptions.DontRequireReceiver);
            }
            else
            {
                // DontRequireReceiver lets an unmatched method name pass silently instead of
                // logging an error.
                SendMessage(hit2D.collider.transform.gameObject.GetComponent<ClaimButton>().MethodToCall, SendMessageOptions.DontRequireReceiver);
            }
        }
    }
}
