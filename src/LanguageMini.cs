/*
 * Localizes the main menu, mini-game and dungeon labels at startup. Start reads the saved "LG"
 * value and starts one of three coroutines. Each coroutine first swaps fonts and sets the
 * main-menu labels, then waits for the end of the frame and sets the mini-game and dungeon labels.
 * The font methods also change text fields on MGM.Instance and GPGSM.Instance, so those instances
 * must be set before this Start runs. Every Text field the translations write to must be assigned
 * in the scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LanguageMini : MonoBehaviour
{
    //===========================<<<<<<<<<<<<<<<<< Text  >>>>>>>>>>>>>>>===============================
    #region Text 


    [Header("Main")]
    public Text MainBack;
    public Text MainMiniGameTitle;
    public Text MainMiniGame1;
    public Text MainMiniGame2;
    public Text MainMiniGame3;

    public Text MainMiniGame1Ranking;
    public Text MainMiniGame3Ranking;
    public Text MainHaveRuby;
    public Text MainDrillPower;


    public Text MainDrillName;
    public Text MainDrillSelect;
    public Text MainDungeon;
    public Text MainDungeonRanking;
    public Text MainPowerUp;

    public Text MainPowerUpItem;
    public Text MainPowerUpItemSub;
    public Text MainPowerUpButton;


    /// <summary>
    /// Labels for the three mini-games; only the Mini1 group has left and right control labels.
    /// </summary>
    [Header("Mini")]
    public Text Mini1Sub;
    public Text Mini1Left;
    public Text Mini1Right;
    public Text Mini1Share;
    public Text Mini1Ok;

    public Text Mini2Sub;
    public Text Mini2Share;
    public Text Mini2Ok;

    public Text Mini3Sub;
    public Text Mini3Share;
    public Text Mini3Ok;


    /// <summary>
    /// These are written in the dungeon part of each translation, together with NewDrillOk.
    /// </summary>
    public Text MainSub;
    public Text MainName;
    public Text MainExit;
    public Text MainOk;
    public Text MainRuby5;
    public Text NewDrillOk;




    #endregion

    //===========================<<<<<<<<<<<<<<<<< 함수 >>>>>>>>>>>>>>>===============================
    #region Function
    static LanguageMini _instance = null;

    /// <summary>
    /// Saved language code read in Start: 1 selects the Korean texts, 0 English and 2 Russian. Any
    /// other value leaves every label as authored.
    /// </summary>
    public int isKorean;
    public Font KoreanFont;

    public static LanguageMini Instance
    {
        get
        {
            if (_instance == null)
            {
                Debug.Log("DataM == null");
            }
            return _instance;
        }
    }

    void Awake()
    {
        // Only the last instance to wake is reachable through Instance, and the object is not kept
        // across scene loads.
        _instance = this;
    }



    void Start()
    {
        // A missing key defaults to 1, the Korean texts.
        isKorean = PlayerPrefs.GetInt("LG", 1);

        if (isKorean == 1)
        {
            StartCoroutine(TranslationKR());
        }
        else if (isKorean == 0)
        {
            StartCoroutine(TranslationEN());
        }
        else if (isKorean == 2)
        {
            StartCoroutine(TranslationRS());
        }

        // This runs once the started coroutine reaches its first yield, so at this point only the
        // fonts and main-menu labels are set. The remaining labels are written at the end of the
        // frame.
        System.GC.Collect();

    }


    IEnumerator TranslationKR()
    {
        // Fonts are set before any text, so the new strings are drawn with the chosen font.
        FontKorean();

        MainBack.text = "땅 파러 가기";
        MainMiniGameTitle.text = "미니 게임";
        MainMiniGame1.text = "드릴 피하기";
        MainMiniGame2.text = "드릴 누르기";
        MainMiniGame3.text = "드릴 찾기";

        MainMiniGame1Ranking.text = "랭킹";
        MainMiniGame3Ranking.text = "랭킹";
        MainHaveRuby.text = "보유 루비";
        MainDrillPower.text = "드릴력";


        MainDrillSelect.text = "대표 드릴 선택";
        MainDungeonRanking.text = "랭킹";
        MainPowerUp.text = "드릴 강화";


        MainPowerUpItem.text = "필요 수집품";
        MainPowerUpItemSub.text = "(소모)";
        MainPowerUpButton.text = "드릴 강화";



        // The coroutine resumes at the end of the current frame, after rendering, to write the
        // mini-game and dungeon labels.
        yield return new WaitForEndOfFrame();

        //===========================미니 게임 

        Mini1Sub.text = "장애물을 피해\n최대한 멀리 가세요~!";
        Mini1Left.text = "왼쪽으로";
        Mini1Right.text = "오른쪽으로";
        Mini1Share.text = "공유";
        Mini1Ok.text = "확 인";


        Mini2Sub.text = "제한 시간 내에\n최대한 많이 연타해보세요~!";
        Mini2Share.text = "공유";
        Mini2Ok.text = "확 인";


        Mini3Sub.text = "드릴을 찾아주세요~!";
        Mini3Share.text = "공유";
        Mini3Ok.text = "확 인";



    //=============================던전 
    MainSub.text = "상대 드릴보다 더 빠르게\n땅을 파주세요!";

        MainName.text = "나";
        MainExit.text = "나가기";
        MainOk.text = "보상 루비 5개";
        MainRuby5.text = "확 인";

        NewDrillOk.text = "확 인";


    }



    IEnumerator TranslationEN()
    {
        // English also uses KoreanFont, on the same labels as in Korean mode.
        FontKorean();

        MainBack.text = "GO GROUND";
        MainMiniGameTitle.text = "MINI GAME";
        MainMiniGame1.text = "Avoid Drill";
        MainMiniGame2.text = "Click Drill";
        MainMiniGame3.text = "Find Drill";

        MainMiniGame1Ranking.text = "ranking";
        MainMiniGame3Ranking.text = "ranking";
        MainHaveRuby.text = "RUBY";
        MainDrillPower.text = "DRILL POWER";


        MainDrillSelect.text = "Select Drill ";
        MainDungeonRanking.text = "ranking";
        MainPowerUp.text = "DRILL POWER UP";


        MainPowerUpItem.text = "Need item";
        MainPowerUpItemSub.text = "(cost)";
        MainPowerUpButton.text = "Power UP";





        yield return new WaitForEndOfFrame();

        //===========================미니 게임 

        Mini1Sub.text = "Avoid obstacles\nas far as possible ~!";
        Mini1Left.text = "LEFT";
        Mini1Right.text = "RIGHT";
        Mini1Share.text = "share";
        Mini1Ok.text = "OK";


        Mini2Sub.text = "Click as many times as\nyou can within the time limit ~!";
        Mini2Share.text = "share";
        Mini2Ok.text = "OK";


        Mini3Sub.text = "Find the drill ~!";
        Mini3Share.text = "share";
        Mini3Ok.text = "OK";



        //=============================던전 
        MainSub.text = "Dig the ground faster\nthan a computer drill!";

        MainName.text = "I";
        MainExit.text = "EXIT";
        MainOk.text = "Ruby 5";
        MainRuby5.text = "OK";

        NewDrillOk.text = "OK";









    }


    IEnumerator TranslationRS()
    {
        // Russian switches those same labels, plus the MGM and GPGSM fields, to the built-in Arial
        // font instead.
        FontRussian();

        MainBack.text = "ЗЕМЛЯ";
        MainMiniGameTitle.text = "MINI GAME";
        MainMiniGame1.text = "избежать";
        MainMiniGame2.text = "Нажмите";
        MainMiniGame3.text = "найти";

        MainMiniGame1Ranking.text = "ranking";
        MainMiniGame3Ranking.text = "ranking";
        MainHaveRuby.text = "RUBY";
        MainDrillPower.text = "DRILL POWER";


        MainDrillSelect.text = "Выбрать бура";
        MainDungeonRanking.text = "ranking";
        MainPowerUp.text = "DRILL POWER UP";


        MainPowerUpItem.text = "Need item";
        MainPowerUpItemSub.text = "(Стоимость)";
        MainPowerUpButton.text = "Power UP";





        yield return new WaitForEndOfFrame();

        //===========================미니 게임 

        Mini1Sub.text = "Избегайте препятствий,\nнасколько это возможно ~!";
        Mini1Left.text = "ОСТАВИЛ";
        Mini1Right.text = "ПРАВИЛЬНО";
        Mini1Share.text = "доля";
        Mini1Ok.text = "OK";


        Mini2Sub.text = "Нажмите столько раз\nкак можно в течение срока ~!";
        Mini2Share.text = "доля";
        Mini2Ok.text = "OK";


        Mini3Sub.text = "Найти дрель ~!";
        Mini3Share.text = "доля";
        Mini3Ok.text = "OK";



        //=============================던전 
        MainSub.text = "Копайте землю быстрее,\nчем компьютер!";

        MainName.text = "I";
        MainExit.text = "EXIT";
        MainOk.text = "Ruby 5";
        MainRuby5.text = "OK";

        NewDrillOk.text = "OK";






    }







    /// <summary>
    /// Applies KoreanFont to a fixed subset of labels. Ranking, ruby, drill power, title and OK
    /// labels are not in the list and keep their scene font.
    /// </summary>
    void FontKorean()
    {
        
        // MGM.Instance and GPGSM.Instance must return live objects here; a null instance makes
        // this line throw.
        MGM.Instance.warningText.font = KoreanFont;
        MGM.Instance.DrillName.font = KoreanFont;
        GPGSM.Instance.txtID.font = KoreanFont;



        MainBack.font = KoreanFont;
        MainMiniGame1.font = KoreanFont;
        MainMiniGame2.font = KoreanFont;
        MainMiniGame3.font = KoreanFont;

        MainDrillSelect.font = KoreanFont;

        MainPowerUpItemSub.font = KoreanFont;

        Mini1Sub.font = KoreanFont;
        Mini1Left.font = KoreanFont;
        Mini1Right.font = KoreanFont;
        Mini1Share.font = KoreanFont;
        
        Mini2Sub.font = KoreanFont;
        Mini2Share.font = KoreanFont;

        Mini3Sub.font = KoreanFont;
        Mini3Share.font = KoreanFont;

        MainSub.font = KoreanFont;









    }



    void FontRussian()
    {
        // Arial is loaded from Unity's built-in resources each time this runs and is applied to
        // the same label set as FontKorean.
        Font Arial = Resources.GetBuiltinResource(typeof(Font), "Arial.ttf") as Font;
        MGM.Instance.warningText.font = Arial;
        MGM.Instance.DrillName.font = Arial;
        GPGSM.Instance.txtID.font = Arial;



        MainBack.font = Arial;
        MainMiniGame1.font = Arial;
        MainMiniGame2.font = Arial;
        MainMiniGame3.font = Arial;

        MainDrillSelect.font = Arial;

        MainPowerUpItemSub.font = Arial;

        Mini1Sub.font = Arial;
        Mini1Left.font = Arial;
        Mini1Right.font = Arial;
        Mini1Share.font = Arial;

        Mini2Sub.font = Arial;
        Mini2Share.font = Arial;

        Mini3Sub.font = Arial;
        Mini3Share.font = Arial;

        MainSub.font = Arial;

        
    }





    #endregion


}
