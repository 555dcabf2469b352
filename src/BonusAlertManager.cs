/*
 * Keeps a 0/1 "bonus ready" flag in PlayerPrefs under prefToSave and drives an Animator to match.
 * SubTimer on the same object sets or clears the flag through SendMessage.
 */
using UnityEngine;

public class BonusAlertManager : MonoBehaviour
{

    // Use this for initialization
    public Animator anim;
    public string prefToSave;
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public bool IsGain()
    {
        // A missing key reads as 0, so a fresh save counts as not gained.
        if(PlayerPrefs.GetInt(prefToSave) >= 1)
        {
            return true;
        }
        return false;
    }

    void GainSomethingByTime()
    {
        PlayerPrefs.SetInt(prefToSave, 1);
        anim.enabled = true;
        anim.Play(0);
    }

    void TimeResetUpdateYourStuff()
    {
        PlayerPrefs.SetInt(prefToSave, 0);
        anim.enabled = false;
    }
}
