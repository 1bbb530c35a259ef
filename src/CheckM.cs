/*
 * Runs a timed reward button with a 700-second cooldown. The last claim time is stored as a
 * DateTime binary string under "FREETIME". Start computes the elapsed seconds and starts the
 * countdown with the time that remains. CheckOpen spawns a ruby object, grants one ruby after 1.2
 * s, records the current time, opens the panel and restarts the full cooldown. The countdown
 * disables the button and refreshes its text every 2 s.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;

public class CheckM : MonoBehaviour
{
    public GameObject CheckPanel;
    public Image CoolImage;
    public Text CoolText;
    public Button ThisBtn;
    public GameObject RubyObj;

    [Serializable]
    public class Data_Time
    {
        public DateTime Time;
    }


    public Data_Time DT = new Data_Time();
    private bool isCheck;
    private int Time;
    private int t;

    WaitForSeconds WS2 = new WaitForSeconds(2f);

    void Start()
    {
        isCheck = false;
        Get_time();
        // If the last claim was 650 s ago, the countdown starts with 50. Past 700, it starts with
        // 0.
        Time = (int)(DateTime.Now - DT.Time).TotalSeconds;
        if (Time > 700)
        {
            StartCoroutine(CoolTimeC(0));
        }
        else
        {
            StartCoroutine(CoolTimeC(700 - Time));
        }
    }

    IEnumerator CoolTimeC(int timen)
    {
        ThisBtn.enabled = false;
        CoolImage.gameObject.SetActive(true);

        Time = timen;
        // This runs timen / 2 steps of 2 s, so 50 gives 25 steps and 0 gives none, which enables
        // the button at once. The text uses real elapsed time, and the loop ends early once 700 s
        // have passed.
        for(int i = 0; i < (timen / 2); i++)
        {
            Time -= 2;          
            t = (int)(DateTime.Now - DT.Time).TotalSeconds;
            CoolText.text = string.Format("{0}s", 700-t);
            if (t > 700)
                break;
            yield return WS2;
        }
        ThisBtn.enabled = true;
        CoolImage.gameObject.SetActive(false);
    }

    public void CheckOpen()
    {
        Instantiate(RubyObj, new Vector3(0, 2.5f, 0), Quaternion.identity);
        StartCoroutine(rubyC());
        DT.Time = DateTime.Now;
        Set_time();
        CheckPanel.SetActive(true);
        StartCoroutine(CoolTimeC(700));
    }
    public void CheckClose()
    {
        CheckPanel.SetActive(false);
    }

    IEnumerator rubyC()
    {
        yield return new WaitForSeconds(1.2f);
        GM.Instance.RubyUpdata(1);
    }
    #region 시간저장
    public void Set_time()
    {
        // The claim time is only written to PlayerPrefs here; no Save call is made.
        PlayerPrefs.SetString("FREETIME", DT.Time.ToBinary().ToString());
    }

    public void Get_time()
    {
        string _str = PlayerPrefs.GetString("FREETIME");
        if (!string.IsNullOrEmpty(_str))
        {
            long binary;
            // An unparsable or invalid saved value leaves DT.Time unchanged.
            if (long.TryParse(_str, out binary))
            {
                try
                {
                    DT.Time = DateTime.FromBinary(binary);
                }
                catch (ArgumentException)
                {
                }
            }
        }
    }
    #endregion
}
