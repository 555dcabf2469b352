/*
 * Claims the 5-minute and 24-hour bonuses. Each handler is reached by name through SendMessage,
 * checks the timer's BonusAlertManager flag and, if it is set, sends StartNextTime so the SubTimer
 * pushes its due time forward and clears the flag.
 */
using UnityEngine;

public class BonusPage : MonoBehaviour
{
    public SubTimer bonus5Minute;
    public SubTimer bonus24Hour;
    // Use this for initialization
    void Start()
    {

    }

    void Claim5MinuteBonus()
    {
        // Needs a BonusAlertManager on the same object as the SubTimer.
        if(!bonus5Minute.GetComponent<BonusAlertManager>().IsGain())
        {
            Debug.Log("you Dont Have Bonus Yet");
            return;
        }
        bonus5Minute.SendMessage("StartNextTime");
        Debug.Log("Gain Bonus 5 Minute");
    }

    void Claim24HourBonus()
    {
        if (!bonus24Hour.GetComponent<BonusAlertManager>().IsGain())
        {
            Debug.Log("you Dont Have Bonus Yet");
            return;
        }
        bonus24Hour.SendMessage("StartNextTime");
        Debug.Log("Gain Bonus 24 Hour");
    }
}
