/*
 * Shows a localized title screen and then moves to the "game" scene. Awake registers the object as
 * the static instance and keeps it alive across scene loads. Start picks fonts and texts from the
 * saved "LG" language value, then starts a coroutine that loads "game" after one second and
 * destroys this object one second later. Because the object survives the load, the coroutine keeps
 * running in the new scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LOGO : MonoBehaviour
{

    public Font KoreanFont;

    public Text Title;
    public Text Sub;
    public Text Name;

    int isKorean;

    // Start is called before the first frame update
    void Start()
    {
        // A missing key yields 1, so the first launch shows the Korean texts; values other than 0,
        // 1 or 2 leave the texts as set in the scene.
        isKorean = PlayerPrefs.GetInt("LG", 1);

        Title.font = KoreanFont;
        Sub.font = KoreanFont;
        Name.font = KoreanFont;



        if (isKorean == 1)
        {
            Title.text = "드릴 키우기";
            Sub.text = "노가다와 운빨의 운명적인 만남";
            Name.text = "landanor";
        }
        else if (isKorean == 0)
        {
            Title.text = "Drill Evolution";
            Sub.text = "The destiny combination of repetition and luck";
            Name.text = "minevik";
        }
        else if (isKorean == 2)
        {

            Font Arial = Resources.GetBuiltinResource(typeof(Font), "Arial.ttf") as Font;
            Title.font = Arial;
            Sub.font = Arial;
            Name.font = Arial;

            Title.text = "эволюция бура";
            Sub.text = "повторение сочетания судьбы и удачиk";
            Name.text = "minevik";
        }


        StartCoroutine(gostart());
    }





    IEnumerator gostart()
    {
        yield return new WaitForSeconds(1);

        SceneManager.LoadScene("game");

        yield return new WaitForSeconds(1);

        // Destroying here removes the object that DontDestroyOnLoad kept alive through the scene
        // load.
        Destroy(this.gameObject);

       
    }




            #region 함수
    // 인스턴스에 접근하기 위한 프로퍼티(정적 변수는 프로그램 내에 단 한개)
    static LOGO _instance = null;

    public static LOGO Instance
    {
        get
        {
            if (_instance == null)
            {
                Debug.Log("LOGO == null");
            }
            return _instance;
        }
    }

    void Awake()
    {
        _instance = this;
        DontDestroyOnLoad(Instance.gameObject);

        
    }
    #endregion
}
