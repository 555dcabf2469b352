/*
 * Counts down to a due time that PlayerPrefs stores as a date string under prefString, and shows
 * it in TextMesh or GUIText labels. Awake registers a delegate under dicKeyType. Update, throttled
 * by updateDelay, calls the delegate for each entry in keys and formats the results into text.
 * Once the due time has passed, the delegate grants energies, optionally reschedules and sends
 * GainSomethingByTime. StartNextTime reschedules and sends TimeResetUpdateYourStuff to components
 * on this object.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SubTimer : MonoBehaviour
{
    public delegate string lootWord();

    public TextMesh timeText;
    public TextMesh strockTimeTxt;
    public GUIText timeTextGui;
    public string emptyText = String.Empty;
    public string prefString;
    public Dictionary<string, lootWord> lootWords = new Dictionary<string, lootWord>();
    public string dicKeyType;
    bool initialized;
    public float updateDelay;
    public string text;
    public string[] keys;
    public int minuteToGo = 30,secondsToGo,hoursToGo;
    float lastTime;
    public bool shouldContinuToNextTime;
    // Use this for initialization
    void Start()
    {
       
    }
    void Awake()
    {
        // The flag keeps Initialize from running twice, since Dictionary.Add throws on a duplicate
        // dicKeyType key.
        if (!initialized)
        {
            Initialize();
        }
    }

    void Initialize()
    {
        //add whatever word you need

        lootWords.Add(
          dicKeyType,
          delegate
          {
              DateTime nextTime = System.Convert.ToDateTime(PlayerPrefs.GetString(prefString));
              TimeSpan timeSpan = nextTime - System.DateTime.Now;
              // A positive span means time is left; zero or less means the due time has passed.
              if (timeSpan.TotalSeconds <= 0)
              {
                  // Adds 2 energies plus one per full minuteToGo overdue, capped at 9 extra. With
                  // 30 and 65 minutes overdue, i is 2 and 4 are added. They are added once per due
                  // time, which is then kept under prefString + "Gained".
                  for(int i = 9; i > -1 && PlayerPrefs.GetString(prefString + "Gained") != PlayerPrefs.GetString(prefString);i--)
                  {
                      if (timeSpan.TotalMinutes <= (minuteToGo * -i))
                      {
                        PlayerPrefs.SetInt("NoOfEnergies", PlayerPrefs.GetInt("NoOfEnergies") + i + 2);
                        PlayerPrefs.SetString(prefString + "Gained", PlayerPrefs.GetString(prefString));
                        Debug.Log("Is it happening");
                        break;
                      }
                  }
                  // With shouldContinuToNextTime the next due time is set right away, e.g.
                  // minuteToGo 30 puts it 30 minutes from now. Otherwise the stored time stays
                  // old, so this branch repeats on every label update until StartNextTime runs.
                  if (shouldContinuToNextTime)
                  {
                      TimeSpan hoursToAdd = new TimeSpan(hoursToGo, minuteToGo, secondsToGo);
                      DateTime nextDueTime = System.DateTime.Now + hoursToAdd;
                      PlayerPrefs.SetString(prefString, nextDueTime.ToString());
                      UpdateStuff();
                }
                  else
                  {
                      UpdateStuff();
                  }
                  return emptyText;
              }
              if (timeSpan.Days > 0)
              {
                  return timeSpan.Days + " Days";
              }
              // Hours are not shown, so 1 h 05 m 03 s left reads 05:03; only a whole day or more
              // switches to the day count.
              return string.Format("{0:00}:{1:00}",
                timeSpan.Minutes, timeSpan.Seconds);
          });

        initialized = true;
    }
    void StartNextTime()
    {
        TimeSpan hoursToAdd = new TimeSpan(hoursToGo, minuteToGo, secondsToGo);
        DateTime nextDueTime = System.DateTime.Now + hoursToAdd;
        PlayerPrefs.SetString(prefString, nextDueTime.ToString());
        SayTimeReset();
    }

    void UpdateLabel()
    {
        // Each key fills the format slot at its index in text, so one key needs only {0}; keys
        // without a delegate give emptyText.
        object[] values = new object[keys.Length];

        for (int k = 0; k < keys.Length; k++)
        {
            if (lootWords.ContainsKey(keys[k]))
            {
                values[k] = lootWords[keys[k]]();
            }
            else
            {
                values[k] = emptyText;
            }
        }
        if (timeText)
        {
            timeText.text = string.Format(text, values);
            // strockTimeTxt must be set whenever timeText is, since it mirrors the same string.
            strockTimeTxt.text = timeText.text;
        }
        if (timeTextGui)
            timeTextGui.text = string.Format(text, values);
    }

    void Update()
    {
        if (updateDelay <= 0)
            return;
        // Unscaled time keeps the countdown refreshing while Time.timeScale is 0; updateDelay 1
        // refreshes about once a second.
        if (lastTime + updateDelay > Time.unscaledTime)
            return;
        lastTime = Time.unscaledTime;
        UpdateLabel();
    }
    void UpdateStuff()
    {
        SendMessage("GainSomethingByTime", SendMessageOptions.DontRequireReceiver);
    }
    void SayTimeReset()
    {
        SendMessage("TimeResetUpdateYourStuff", SendMessageOptions.DontRequireReceiver);
    }
}
