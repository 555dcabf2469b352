/*
 * Seeds the PlayerPrefs timers on the first launch, guarded by FirstTimes, which reads 0 when
 * absent. The NextTime keys, Bonus5Minute and Bonus1NextTime are set to now, so they are due at
 * once. Bonus2 to Bonus4 fall 24, 48 and 72 hours later.
 */
using UnityEngine;

public class PrefSetUpManager : MonoBehaviour
{

    // Use this for initialization
    System.DateTime nextTime;
    /// <summary>
    /// Awake writes the keys before the first Update of any component that reads them.
    /// </summary>
    void Awake()
    {
        if (PlayerPrefs.GetInt("FirstTimes") <= 0)
        {
            PlayerPrefs.SetInt("FirstTimes", 1);
            nextTime = System.DateTime.Now;
            // Dates are stored with DateTime.ToString, which uses the current culture; SubTimer
            // reads them back with Convert.ToDateTime, so both must run under the same culture.
            PlayerPrefs.SetString("CurrentLive", nextTime.ToString());
            PlayerPrefs.SetString("FreeLootNextTime", nextTime.ToString());
            PlayerPrefs.SetString("DailyLootNextTime", nextTime.ToString());
            PlayerPrefs.SetString("TrainingNextTime", nextTime.ToString());
            PlayerPrefs.SetString("FreePowerNextTime", nextTime.ToString());
            PlayerPrefs.SetString("FreeCoinsNextTime", nextTime.ToString());
            PlayerPrefs.SetString("FreeGemsNextTime", nextTime.ToString());
            PlayerPrefs.SetString("DailyChallengeNextTime", nextTime.ToString());

            System.TimeSpan hoursToGo = new System.TimeSpan(0, 0, 0);
            nextTime = System.DateTime.Now + hoursToGo;
            PlayerPrefs.SetString("Bonus5Minute", nextTime.ToString());

            hoursToGo = new System.TimeSpan(0, 0, 0);
            nextTime = System.DateTime.Now + hoursToGo;
            PlayerPrefs.SetString("Bonus1NextTime", nextTime.ToString());

            hoursToGo = new System.TimeSpan(24, 0, 0);
            nextTime = System.DateTime.Now + hoursToGo;
            PlayerPrefs.SetString("Bonus2NextTime", nextTime.ToString());

            hoursToGo = new System.TimeSpan(48, 0, 0);
            nextTime = System.DateTime.Now + hoursToGo;
            PlayerPrefs.SetString("Bonus3NextTime", nextTime.ToString());

            hoursToGo = new System.TimeSpan(72, 0, 0);
            nextTime = System.DateTime.Now + hoursToGo;
            PlayerPrefs.SetString("Bonus4NextTime", nextTime.ToString());

        }
    }
}
