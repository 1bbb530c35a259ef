/*
 * Runs the lobby scene of a drill game. It keeps a ruby balance mirrored into DataM and lets the
 * player pick a main drill from regular and hidden drills. An upgrade trades eight required
 * collectibles plus rubies for dig power, and a timed dig race pits the player against a random
 * enemy drill on numbered floors. Three ruby-priced minigames each start a 300-second cooldown
 * when they end. Start restores saved state from PlayerPrefs before wiring up the UI. Timed phases
 * run as coroutines started and stopped by string name, and ScoreN and AddRuby are shared by all
 * three minigames.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using DG.Tweening;
using System;

public class MGM : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake to the instance that woke last; other scripts reach this component through
    /// Instance.
    /// </summary>
    private static MGM _instance = null;

    /// <summary>
    /// Working copy of the ruby balance, loaded from DataM in Start. Change it only through
    /// RubyUpdata so the saved value and RubyText stay in step.
    /// </summary>
    private int RubyNumAnti;
    public Text RubyText;

    public GameObject Drill;
    private SpriteRenderer drillSR;
    public Text DrillName;
    /// <summary>
    /// Encodes both drill kinds in one int. Values below DataM.Instance.DrillNum index the regular
    /// drill sprites; larger values index HiddenDrillSprite after subtracting DrillNum, so DrillNum
    /// + 2 means hidden drill 2.
    /// </summary>
    public int MainDrill;

    public GameObject MiniMainPanel;

    /// <summary>
    /// Holds the moment each minigame last ended. Start compares these with the clock to resume
    /// cooldowns, and Set_time/Get_time persist them.
    /// </summary>
    [System.Serializable]
    public class Data_Time
    {
        public DateTime Mini1Time;
        public DateTime Mini2Time;
        public DateTime Mini3Time;
    }

    public Data_Time DT = new Data_Time();
    private DateTime NowTime;

    public int EnemyDrill;

    /// <summary>
    /// Index of the highest unlocked hidden drill, saved under "HDTM". -1 means none is unlocked,
    /// and NewHiddenDrillGet raises it by at most one per won race.
    /// </summary>
    private int HiddenDrillTypeMax;

    public Sprite[] HiddenDrillSprite;
    /// <summary>
    /// The three name arrays each hold fourteen entries in the same order and are indexed by hidden
    /// drill index, like HiddenDrillSprite.
    /// </summary>
    private string[] HiddenDrillName;
    private string[] HiddenDrillNameEN;
    private string[] HiddenDrillNameRS;
    public Image[] HiddenDrillImage;

    public Sprite[] HiddenPieceSprite;

    private ShareM SHARE;

    private GameObject DataMObj;
    private GameObject ADObj;

    public static MGM Instance
    {
        get
        {
            // Logs when no instance has woken yet but still returns null, so callers must not run
            // before Awake.
            if (_instance == null)
            {
                Debug.Log("MGM == null");
            }
            return _instance;
        }
    }

    private void Awake()
    {
        // Set in Awake rather than Start, so other components can already use Instance in their
        // own Start.
        _instance = this;
        HiddenDrillName = new string[] { "토끼 드릴", "모자 드릴", "블록 드릴", "포도 드릴", "좀비 드릴", "날개 드릴", "안경 드릴", "장미 드릴", "빛 드릴", "파라오 드릴", "고양이 드릴", "폭풍 드릴", "나뭇잎 드릴", "종이 드릴" };
        HiddenDrillNameEN = new string[] { "Rabbit Drill", "Cap Drill", "Block Drill", "Grape Drill", "Zombie Drill", "Wing Drill", "Glasses Drill", "Rose Drill", "Light Drill", "Pharaoh Drill", "Cat Drill", "Storm Drill", "Leaf Drill", "Paper Drill" };
        HiddenDrillNameRS = new string[] { "Кролик бура", "Кепка бура", "блок бура", "Grapвиноградe бура", "Живой мертвец бура", "Крыло бура", "Очки бура", "Роза бура", "Легкий бура", "фараон бура", "Кот бура", "Буря бура", "лист бура", "Бумага бура" };
    }

    // Start is called before the first frame update
    void Start()
    {
        // The audio source on this same object plays both the hidden drill reveal and the upgrade
        // flash.
        SoundNewDrill = GetComponent<AudioSource>();

        SHARE = new ShareM();

        RubyNumAnti = DataM.Instance.RubyGet();
        // Adding 0 only writes the loaded balance back through DataM and shows it in RubyText.
        RubyUpdata(0);

        drillSR = Drill.GetComponent<SpriteRenderer>();
        MainDrill = PlayerPrefs.GetInt("MD", 0);

        // The eight required collectible indices are first read into separate fields; -1 marks a
        // slot that was never rolled.
        NeedUpItemIdxList0 = PlayerPrefs.GetInt("NUIL00", -1);
        NeedUpItemIdxList1 = PlayerPrefs.GetInt("NUIL10", -1);
        NeedUpItemIdxList2 = PlayerPrefs.GetInt("NUIL20", -1);
        NeedUpItemIdxList3 = PlayerPrefs.GetInt("NUIL30", -1);
        NeedUpItemIdxList4 = PlayerPrefs.GetInt("NUIL40", -1);
        NeedUpItemIdxList5 = PlayerPrefs.GetInt("NUIL50", -1);
        NeedUpItemIdxList6 = PlayerPrefs.GetInt("NUIL60", -1);
        NeedUpItemIdxList7 = PlayerPrefs.GetInt("NUIL70", -1);

        StageNum = PlayerPrefs.GetInt("STAGE", 1);

        MyPower = PlayerPrefs.GetFloat("MYPOWER", 0.5f);

        // Must load before the drill restore below, because BtnHiddenDrillScrollImage rejects
        // indices above HiddenDrillTypeMax.
        HiddenDrillTypeMax = PlayerPrefs.GetInt("HDTM", -1);

        // Restores the saved main drill through the same handlers the drill picker buttons use.
        // Those handlers also call SpriteRangeInit on the ten ItemEffect objects.
        if (MainDrill < DataM.Instance.DrillNum)
        {
            BtnDrillScrollImage(MainDrill);
        }
        else
        {
            BtnHiddenDrillScrollImage(MainDrill - DataM.Instance.DrillNum);
        }

        // DrillScrollImageInit greys locked drills using the DrillTypeMaxAnti and
        // HiddenDrillTypeMax values already available at this point.
        NeedUpItemIdxList = new int[8];
        DrillScrollImageInit();
        NeedUpItemIdxList[0] = NeedUpItemIdxList0;
        NeedUpItemIdxList[1] = NeedUpItemIdxList1;
        NeedUpItemIdxList[2] = NeedUpItemIdxList2;
        NeedUpItemIdxList[3] = NeedUpItemIdxList3;
        NeedUpItemIdxList[4] = NeedUpItemIdxList4;
        NeedUpItemIdxList[5] = NeedUpItemIdxList5;
        NeedUpItemIdxList[6] = NeedUpItemIdxList6;
        NeedUpItemIdxList[7] = NeedUpItemIdxList7;
        int isNeedUpItemInit = 0;
        // If any slot is negative, the whole set is rerolled and saved. The roll runs once for
        // each negative slot found, and each run replaces all eight.
        for (int i = 0; i < 8; i++)
        {
            if (NeedUpItemIdxList[i] < 0)
            {
                NeedUpItemImageInit();
                isNeedUpItemInit = 1;
            }
        }
        // When all eight indices were saved, those stored items are shown instead of new ones.
        if (isNeedUpItemInit == 0)
        {
            NeedUpItemImageGet();
        }

        // DT must be loaded before the cooldown math below. With no saved data, its three times
        // keep their default values.
        Get_time(); // 데이터 가져오기

        // Elapsed seconds since minigame 1 last ended set the remaining cooldown. With 120 seconds
        // elapsed, the countdown starts at 180; past 300 it starts at 0, which enables the button
        // at once.
        Mini1CoolTimeN = (int)(DateTime.Now - DT.Mini1Time).TotalSeconds;
        if (Mini1CoolTimeN > 300)
        {
            StartCoroutine(Mini1CoolTimeC(0));
        }
        else
        {
            StartCoroutine(Mini1CoolTimeC(300 - Mini1CoolTimeN));
        }
        // Same rule for minigame 2, and below for minigame 3.
        Mini2CoolTimeN = (int)(DateTime.Now - DT.Mini2Time).TotalSeconds;
        if (Mini2CoolTimeN > 300)
        {
            StartCoroutine(Mini2CoolTimeC(0));
        }
        else
        {
            StartCoroutine(Mini2CoolTimeC(300 - Mini2CoolTimeN));
        }
        Mini3CoolTimeN = (int)(DateTime.Now - DT.Mini3Time).TotalSeconds;
        if (Mini3CoolTimeN > 300)
        {
            StartCoroutine(Mini3CoolTimeC(0));
        }
        else
        {
            StartCoroutine(Mini3CoolTimeC(300 - Mini3CoolTimeN));
        }

        StageNameInit();

        MyPowerTextInit();

        // Both animators are paused and resumed together by GameStartC and GameOver.
        EnemyAni = EnemyAniObj.GetComponent<Animator>();
        EnemyMoveAni = EnemyObj.GetComponent<Animator>();
    }

    /// <summary>
    /// Adds n to the balance; a negative n spends rubies. Nothing here stops the balance going
    /// below zero, so callers check it first, as the minigame starts and BtnUp do.
    /// </summary>
    public void RubyUpdata(int n)
    {
        RubyNumAnti += n;
        DataM.Instance.RubySave(RubyNumAnti);
        RubyText.text = RubyNumAnti.ToString();
    }

    public void BtnMainGame()
    {
        // Destroys the objects named "_AD" and "_DataM" before loading the "game" scene. The
        // lookup is by exact name.
        ADObj = GameObject.Find("_AD");
        Destroy(ADObj);

        DataMObj = GameObject.Find("_DataM");
        Destroy(DataMObj);

        SceneManager.LoadScene("game");
    }

    //들어가기 돌파 관련

    [Header("MAIN")]
    public GameObject MainGamePanl;
    private void StageNameInit()
    {
        // Only two branches: any isKorean other than 1 gets the English text, so floor 7 reads
        // "ENTER 7TH FLOOR!".
        if (LanguageMini.Instance.isKorean == 1)
        {
            StageNameText.text = "지하 " + StageNum + "층 입장";
        }
        else
        {
            StageNameText.text = "ENTER " + StageNum + "TH FLOOR!";
        }
    }

    private void StageUpdate()
    {
        // Advances the floor by one and saves at once. It runs after a win, so NewHiddenDrillGet
        // already saw the floor that was just cleared.
        StageNum++;
        PlayerPrefs.SetInt("STAGE", StageNum);
        PlayerPrefs.Save();

        if (LanguageMini.Instance.isKorean == 1)
        {
            StageNameText.text = "지하 " + StageNum + "층 입장";
        }
        else
        {
            StageNameText.text = "ENTER " + StageNum + "TH FLOOR!";
        }
    }

    public int StageNum;
    public Text StageNameText;

    public Image MyDrillImage;

    public Image EnemyDrillImag;
    public Slider EnemySlider;

    public Text MainSubText;
    public Button MyButton;

    public GameObject EnemyAniObj;
    private Animator EnemyAni;
    private Animator EnemyMoveAni;

    public void Btn_MainGameStart()
    {
        // The race stays locked until DrillTypeMaxAnti is above 38. The warning text is chosen as
        // Korean, Russian or English by isKorean.
        if ((int)DataM.Instance.DrillTypeMaxAnti <= 38)
        {
            if (LanguageMini.Instance.isKorean == 1)
            {
                WarningText("황룡 드릴부터 입장할 수 있습니다.");
            }
            else if (LanguageMini.Instance.isKorean == 2)
            {
                WarningText("Вы можете ввести Желтый Дракон.");
            }
            else
            {
                WarningText("You can enter from YellowDragon Drill.");
            }
            return;
        }
        if (MainDrill < DataM.Instance.DrillNum)
        {
            MyDrillImage.sprite = DataM.Instance.DrillSprite[MainDrill];
        }
        else
        {
            MyDrillImage.sprite = HiddenDrillSprite[MainDrill - DataM.Instance.DrillNum];
        }

        // The int overload of Random.Range excludes its upper bound, so the enemy is drawn from
        // drills 0 to DrillTypeMaxAnti - 1.
        EnemyDrill = UnityEngine.Random.Range(0, (int)DataM.Instance.DrillTypeMaxAnti);
        EnemyDrillImag.sprite = DataM.Instance.DrillSprite[EnemyDrill];

        MainGamePanl.SetActive(true);

        MiniMainPanel.SetActive(false);

        MySlider.enabled = false;
        MySlider.value = 0;
        MyDigN = 0;
        isVictory = false;

        // Turning the enemy object off and on runs its OnDisable and OnEnable, restarting its
        // components for the new round.
        EnemyObj.SetActive(false);
        EnemyObj.SetActive(true);

        EnemyObj.transform.position = new Vector3(-1.25f, 1.65f, 0f);
        MyObj.transform.position = new Vector3(1.25f, 1.65f, 0f);
        EnemyHoleMove();

        // Integer division groups floors in fives. Floors 1 to 4 give 0, which is replaced by 100;
        // floors 5 to 9 give 500; floor 12 gives 1000.
        Range = (StageNum / 5) * 500;
        if (Range == 0)
        {
            Range = 100;
        }
        // Enemy progress per tick grows with the floor. On floor 3 each 0.4-second tick adds 3/100
        // = 0.03, so the enemy bar reaches 1 on the 34th tick, about 13.6 seconds after the intro.
        Power = (StageNum) * 1f;
        // Taps stay off until GameStartC's 3-second intro ends.
        MyButton.enabled = false;
        // Stopping by name only affects coroutines started by name, which is how this one is
        // started. Stopping it first keeps a repeated start from running two enemy loops.
        StopCoroutine("GameStartC");
        StartCoroutine("GameStartC");
        // Ends any enemy hole loop left from an earlier round; GameStartC starts a fresh one after
        // its intro.
        StopCoroutine("EnemyHollMoveC");
    }

    public int Range;
    public float Power;
    private int EnemyDigN;

    /// <summary>
    /// Freezes the enemy for a 3-second intro, then advances the enemy bar every 0.4 seconds. The
    /// loop runs until GameOver stops this coroutine by name.
    /// </summary>
    private IEnumerator GameStartC()
    {
        EnemySlider.enabled = false;
        EnemySlider.value = 0;
        EnemyDigN = 0;
        MainSubText.gameObject.SetActive(true);
        EnemyAni.speed = 0f;
        EnemyMoveAni.speed = 0f;
        yield return new WaitForSeconds(3f);
        StartCoroutine("EnemyHollMoveC");
        EnemyAni.speed = 1f;
        EnemyMoveAni.speed = 1f;
        MainSubText.gameObject.SetActive(false);
        MyButton.enabled = true;

        while (true)
        {
            yield return WS04;
            EnemyDigN++;
            // EnemyDigN * Power is a float, so the division by the int Range is not truncated.
            EnemySlider.value = (EnemyDigN * Power) / Range;
            DrillMoveByEnemy();
            // Spawns three pieces per tick from the shared 20-slot enemy pool.
            EnemyPieceMake();
            EnemyPieceMake();
            EnemyPieceMake();
            if (EnemySlider.value >= 1)
            {
                // GameOver stops this coroutine by name, so the fail result is set only once.
                GameOver();
                GameOverFail();
            }
        }
    }

    private float Gap;
    /// <summary>
    /// Places the player's drill relative to the enemy by ten times the progress gap, clamped to an
    /// offset between -2 and 1.5. With the enemy at 0.5 and the player at 0.4, the gap is 0.1 and
    /// the player's target y is 1 above the enemy's.
    /// </summary>
    private void DrillMoveByEnemy()
    {
        Gap = EnemySlider.value - MySlider.value;
        if (Gap < -0.2f)
        {
            Gap = -0.2f;
        }
        else if (Gap > 0.15)
        {
            Gap = 0.15f;
        }
        // Dropping the running tween first stops rapid updates from stacking moves.
        MyObj.transform.DOKill();
        MyObj.transform.DOMove(new Vector3(1.25f, (EnemyObj.transform.position.y + (Gap * 10)), 0), 0.1f);
    }

    // 버튼 누르기
    public Slider MySlider;
    /// <summary>
    /// Dig power per tap, saved under "MYPOWER" with a default of 0.5.
    /// </summary>
    public float MyPower;
    private int MyDigN;
    /// <summary>
    /// Set once the player's bar reaches 1, so later taps cannot award the victory twice.
    /// Btn_MainGameStart clears it for each round.
    /// </summary>
    private bool isVictory;

    public GameObject MyAni;
    public GameObject[] Mypieces;
    private int MypiecesIdx;

    public GameObject[] Enemypieces;
    private int EnemypiecesIdx;

    public void Btn_MyButton()
    {
        MyDigN++;
        // On floor 3 (Range 100) with the default power of 0.5, each tap adds 0.005, so 200 taps
        // win.
        MySlider.value = (MyDigN * MyPower) / Range;

        // A winning tap shows the result and stops the match. Any other tap scrolls the
        // background, moves the holes and the drill, and spawns a piece.
        if (MySlider.value >= 1 && isVictory == false)
        {
            isVictory = true;
            GameOverVictory();
            GameOver();
        }
        else
        {
            QuadBackCtrl.Instance.BackgroundMove();
            HoleMove();
            DrillMove();
            MyPieceMake();
        }
    }

    private void DrillMove()
    {
        // Snaps the animated drill to MyObj, then eases it 0.2 upward over 0.1 seconds, giving one
        // jolt per tap.
        MyAni.transform.DOKill();
        MyAni.transform.position = new Vector3(MyObj.transform.position.x, MyObj.transform.position.y);
        MyAni.transform.DOMove(new Vector3(MyObj.transform.position.x, (MyObj.transform.position.y + 0.2f)), 0.1f)
             .SetEase(Ease.InQuad);
    }

    private void MyPieceMake()
    {
        // Round-robin over a pool of 20 pieces: after index 19 it wraps to 0 and reactivates the
        // oldest piece. Mypieces must hold at least 20 entries.
        if (MypiecesIdx >= 20)
        {
            MypiecesIdx = 0;
        }
        Mypieces[MypiecesIdx].SetActive(true);
        MypiecesIdx++;
    }

    private void EnemyPieceMake()
    {
        // Same 20-slot round-robin for the enemy's pieces; Enemypieces needs at least 20 entries.
        if (EnemypiecesIdx >= 20)
        {
            EnemypiecesIdx = 0;
        }
        Enemypieces[EnemypiecesIdx].SetActive(true);
        EnemypiecesIdx++;
    }

    public Text MyPowerText;
    private int MyPowerNum;
    private void MyPowerTextInit()
    {
        // "N1" keeps one decimal, so a power of 0.8 shows as "0.8P".
        MyPowerText.text = MyPower.ToString("N1") + "P";
    }
    public void MyPowerUpdate()
    {
        // Each upgrade adds 0.3, so power goes 0.5, 0.8, 1.1, and it is saved at once.
        MyPower += 0.3f;
        PlayerPrefs.SetFloat("MYPOWER", MyPower);
        PlayerPrefs.Save();
        MyPowerTextInit();
    }

    public GameObject GameOverPanel;
    public Text GameOverText;
    public GameObject RubyGetText;
    /// <summary>
    /// Shared ending for both outcomes. Stopping GameStartC by name also ends the loop that may be
    /// calling this.
    /// </summary>
    private void GameOver()
    {
        GameOverPanel.SetActive(true);
        MyButton.enabled = false;
        EnemyAni.speed = 0f;
        EnemyMoveAni.speed = 0f;
        StopCoroutine("GameStartC");
        StopCoroutine("EnemyHollMoveC");
    }

    private void GameOverFail()
    {
        if (LanguageMini.Instance.isKorean == 1)
        {
            GameOverText.text = "돌파 실패...";
        }
        else
        {
            GameOverText.text = "FAIL...";
        }
        RubyGetText.SetActive(false);
    }
    private void GameOverVictory()
    {
        if (LanguageMini.Instance.isKorean == 1)
        {
            GameOverText.text = "지하 " + StageNum + "층 돌파!";
        }
        else
        {
            GameOverText.text = "PASS " + StageNum + "TH FLOOR!";
        }
        RubyGetText.SetActive(true);
        // Pays 5 rubies per cleared floor.
        RubyUpdata(5);

        // Order matters: the unlock check must see the cleared floor before StageUpdate advances
        // StageNum.
        NewHiddenDrillGet();

        StageUpdate();
    }

    public GameObject NewDrillPanel;
    public Image WhiteImage;
    public Image NewDrillImage;
    public Text NewDrillText;
    public Text NewDrillStageText;
    public Button NewDrillButton;

    private void NewHiddenDrillGet()
    {
        // Stops unlocking once the last slot of HiddenDrillScrollImage is reached.
        if (HiddenDrillTypeMax >= HiddenDrillScrollImage.Length - 1)
        {
            return;
        }
        // The unlock threshold is (HiddenDrillTypeMax + 2) * 50. With none unlocked (-1), clearing
        // floor 50 unlocks drill 0; floor 100 then unlocks drill 1.
        if ((HiddenDrillTypeMax + 2) * 50 <= StageNum)
        {
            HiddenDrillTypeMax++;
            PlayerPrefs.SetInt("HDTM", HiddenDrillTypeMax);
            PlayerPrefs.Save();

            // Refreshes the picker so the new drill shows in white.
            DrillScrollImageInit();
            StartCoroutine(NewDrillAnimation());
        }

    }
    /// <summary>
    /// After a 0.1-second delay, shows a black silhouette that scales from 0.1 to 1 while spinning
    /// four full turns about Y over 1.7 seconds. It then reveals the color and name under a white
    /// flash that fades over 0.8 seconds.
    /// </summary>
    IEnumerator NewDrillAnimation()
    {
        yield return new WaitForSeconds(0.1f);
        NewDrillPanel.SetActive(true);
        NewDrillImage.sprite = HiddenDrillSprite[HiddenDrillTypeMax];
        NewDrillText.text = "??????";
        if (LanguageM.Instance.isKorean == 1)
        {
            // (HiddenDrillTypeMax + 1) * 50 gives back the triggering floor: index 0 shows 50.
            NewDrillStageText.text = ((HiddenDrillTypeMax + 1) * 50) + "층 돌파! 지하 드릴!";
        }
        else
        {
            NewDrillStageText.text = "PASS" + ((HiddenDrillTypeMax + 1) * 50) + "TH! NEW DRILL!";
        }
        WhiteImage.color = Color.white;
        WhiteImage.gameObject.SetActive(false);
        NewDrillButton.gameObject.SetActive(false);
        NewDrillImage.color = Color.black;
        NewDrillImage.rectTransform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
        NewDrillImage.rectTransform.DOScale(1, 1.7f);
        NewDrillImage.rectTransform.DORotate(new Vector3(0, 360 * 4, 0), 1.7f, RotateMode.WorldAxisAdd);
        yield return new WaitForSeconds(1.7f);
        WhiteImage.gameObject.SetActive(true);
        NewDrillButton.gameObject.SetActive(true);
        NewDrillImage.color = Color.white;
        if (LanguageM.Instance.isKorean == 1)
        {
            NewDrillText.text = HiddenDrillName[HiddenDrillTypeMax];
        }
        else
        {
            NewDrillText.text = HiddenDrillNameEN[HiddenDrillTypeMax];
        }
        WhiteImage.DOColor(new Color(1, 1, 1, 0), 0.8f).SetEase(Ease.InCubic);
        SoundNewDrill.Play();
        yield return new WaitForSeconds(0.8f);
        WhiteImage.gameObject.SetActive(false);
    }

    public void NewDrillOK()
    {
        NewDrillPanel.SetActive(false);
    }

    public void Btn_BackMove()
    {
        // Leaves the race at any point: stops both race coroutines by name and hides the race and
        // result panels.
        StopCoroutine("EnemyHollMoveC");
        StopCoroutine("GameStartC");
        MainGamePanl.SetActive(false);
        MiniMainPanel.SetActive(true);
        GameOverPanel.SetActive(false);
    }

    public GameObject EnemyObj;
    public Image[] EnemyHole;
    private int EnemyNowHole;
    private float EnemyH1;
    private float EnemyH0;
    private void EnemyHoleMove()
    {
        // Each call first checks for recycling, then raises both hole target heights by 0.5 and
        // tweens both holes there in 0.1 seconds at the enemy's x.
        EnemyHoleReturn();
        EnemyH0 += 0.5f;
        EnemyH1 += 0.5f;
        EnemyHole[0].rectTransform.DOKill();
        EnemyHole[1].rectTransform.DOKill();
        EnemyHole[0].rectTransform.DOMove(new Vector3(EnemyObj.transform.position.x, EnemyH0, 0), 0.1f);
        EnemyHole[1].rectTransform.DOMove(new Vector3(EnemyObj.transform.position.x, EnemyH1, 0), 0.1f);
    }
    private void EnemyHoleReturn()
    {
        // Checks only the hole that EnemyNowHole points at. Once it is 3 units above the enemy,
        // the method flips EnemyNowHole, sets the other hole's target height to 2 below the enemy,
        // and puts the checked hole at that height.
        if (EnemyNowHole == 0)
        {
            if (EnemyHole[0].rectTransform.position.y >= EnemyObj.transform.position.y + 3)
            {
                EnemyNowHole = 1;
                EnemyH1 = EnemyObj.transform.position.y - 2;
                EnemyHole[0].transform.position = new Vector3(EnemyObj.transform.position.x, EnemyH1, 0);
            }
        }
        else if (EnemyNowHole == 1)
        {
            if (EnemyHole[1].rectTransform.position.y >= EnemyObj.transform.position.y + 3)
            {
                EnemyNowHole = 0;
                EnemyH0 = EnemyObj.transform.position.y - 2;
                EnemyHole[1].transform.position = new Vector3(EnemyObj.transform.position.x, EnemyH0, 0);
            }
        }
    }

    /// <summary>
    /// Moves the enemy holes every 0.2 seconds. GameStartC starts it by name after the intro, and
    /// GameOver or Btn_BackMove stop it.
    /// </summary>
    private IEnumerator EnemyHollMoveC()
    {
        while (true)
        {
            yield return WS02;
            EnemyHoleMove();
        }
    }

    public GameObject MyObj;
    public Image[] Hole;
    private int NowHole;
    private float H1;
    private float H0;
    private void HoleMove()
    {
        // The player's holes follow the same steps as EnemyHoleMove, but once per tap and eased
        // with InQuad.
        HoleReturn();
        H0 += 0.5f;
        H1 += 0.5f;
        Hole[0].rectTransform.DOKill();
        Hole[1].rectTransform.DOKill();
        Hole[0].rectTransform.DOMove(new Vector3(MyObj.transform.position.x, H0, 0), 0.1f).SetEase(Ease.InQuad);
        Hole[1].rectTransform.DOMove(new Vector3(MyObj.transform.position.x, H1, 0), 0.1f).SetEase(Ease.InQuad);
    }
    private void HoleReturn()
    {
        // Same recycling check as EnemyHoleReturn, measured against MyObj.
        if (NowHole == 0)
        {
            if (Hole[0].rectTransform.position.y >= MyObj.transform.position.y + 3)
            {
                NowHole = 1;
                H1 = MyObj.transform.position.y - 2;
                Hole[0].transform.position = new Vector3(MyObj.transform.position.x, H1, 0);
            }
        }
        else if (NowHole == 1)
        {
            if (Hole[1].rectTransform.position.y >= MyObj.transform.position.y + 3)
            {
                NowHole = 0;
                H0 = MyObj.transform.position.y - 2;
                Hole[1].transform.position = new Vector3(MyObj.transform.position.x, H0, 0);
            }
        }
    }

    // 드릴 정참
    private bool isDrillScroll;
    public GameObject DrillScroll;
    public GameObject DrillScrollHidden;
    public Text DrillScrollText;
    public Image DrillScrollButton;
    public Image[] DrillScrollImage;
    public Image[] HiddenDrillScrollImage;
    /// <summary>
    /// Toggles both drill grids and the button color. The label is Korean or English when opening,
    /// and Korean, Russian or English when closing.
    /// </summary>
    public void BtnDrillScroll()
    {
        if (isDrillScroll == false)
        {
            isDrillScroll = true;
            DrillScroll.SetActive(true);
            DrillScrollHidden.SetActive(true);
            DrillScrollButton.color = Color.yellow;
            if (LanguageMini.Instance.isKorean == 1)
            {
                DrillScrollText.text = "닫기";
            }
            else
            {
                DrillScrollText.text = "Close";
            }
        }
        else
        {
            isDrillScroll = false;
            DrillScroll.SetActive(false);
            DrillScrollHidden.SetActive(false);
            DrillScrollButton.color = Color.white;
            if (LanguageMini.Instance.isKorean == 1)
            {
                DrillScrollText.text = "대표 드릴 선택";
            }
            else if (LanguageMini.Instance.isKorean == 2)
            {
                DrillScrollText.text = "Выбрать бура";
            }
            else
            {
                DrillScrollText.text = "Select Drill";
            }
        }
    }
    private void DrillScrollImageInit()
    {
        // Regular drill sprites come from DataM in index order, so DrillScrollImage must not have
        // more entries than DataM.Instance.DrillSprite.
        for (int i = 0; i < DrillScrollImage.Length; i++)
        {
            DrillScrollImage[i].sprite = DataM.Instance.DrillSprite[i];
        }
        for (int i = 0; i < DrillScrollImage.Length; i++)
        {

            // Drills up to DrillTypeMaxAnti inclusive show white and later ones black. Hidden
            // drills use HiddenDrillTypeMax the same way, so -1 blacks them all.
            if (i <= (int)DataM.Instance.DrillTypeMaxAnti)
            {
                DrillScrollImage[i].color = Color.white;
            }
            else
            {
                DrillScrollImage[i].color = Color.black;
            }
        }
        for (int i = 0; i < HiddenDrillScrollImage.Length; i++)
        {
            if (i <= HiddenDrillTypeMax)
            {
                HiddenDrillScrollImage[i].color = Color.white;
            }
            else
            {
                HiddenDrillScrollImage[i].color = Color.black;
            }
        }
    }
    public void BtnDrillScrollImage(int n)
    {
        // Ignores locked drills, meaning any index above DrillTypeMaxAnti. MainDrill is written
        // with SetInt without a Save call here.
        if (n > (int)DataM.Instance.DrillTypeMaxAnti)
        {
            return;
        }
        MainDrill = n;
        PlayerPrefs.SetInt("MD", MainDrill);
        drillSR.sprite = DataM.Instance.DrillSprite[n];
        if (LanguageMini.Instance.isKorean == 1)
        {
            DrillName.text = DataM.Instance.DrillName[n];
        }
        else if (LanguageMini.Instance.isKorean == 2)
        {
            DrillName.text = DataM.Instance.DrillNameRS[n];
        }
        else
        {
            DrillName.text = DataM.Instance.DrillNameEN[n];
        }

        // Every selection calls SpriteRangeInit on the MG2Item of the first ten ItemEffect
        // objects, so ItemEffect needs at least ten entries that carry MG2Item.
        for (int i = 0; i < 10; i++)
        {
            ItemEffect[i].GetComponent<MG2Item>().SpriteRangeInit();
        }
    }
    public void BtnHiddenDrillScrollImage(int n)
    {
        // A hidden index is accepted only from 0 to HiddenDrillTypeMax. The stored MainDrill adds
        // DrillNum so it can be told apart from regular drills.
        if ((n > HiddenDrillTypeMax) || (n < 0))
        {
            return;
        }
        drillSR.sprite = HiddenDrillSprite[n];
        if (LanguageM.Instance.isKorean == 1)
        {
            DrillName.text = HiddenDrillName[n];
        }
        else if (LanguageMini.Instance.isKorean == 2)
        {
            DrillName.text = HiddenDrillNameRS[n];
        }
        else
        {
            DrillName.text = HiddenDrillNameEN[n];
        }
        MainDrill = n + DataM.Instance.DrillNum;
        PlayerPrefs.SetInt("MD", MainDrill);

        for (int i = 0; i < 10; i++)
        {
            ItemEffect[i].GetComponent<MG2Item>().SpriteRangeInit();
        }
    }

    // 강화 재료 조각 주기
    public Image[] NeedUpItemImage;
    private int[] NeedUpItemIdxList;
    private int NeedUpItemIdxList0;
    private int NeedUpItemIdxList1;
    private int NeedUpItemIdxList2;
    private int NeedUpItemIdxList3;
    private int NeedUpItemIdxList4;
    private int NeedUpItemIdxList5;
    private int NeedUpItemIdxList6;
    private int NeedUpItemIdxList7;
    private bool isNeedUpItemIdx;
    private int NeedUpItemIdx;
    private bool isNeedItemFalse;
    AudioSource SoundNewDrill;

    public Image UpWhiteImage;
    public Text UpWhiteText;

    /// <summary>
    /// Rolls eight distinct collectible indices and saves them. When DrillTypeMaxAnti is above
    /// DrillNum - 6, any of the ItemNum items can be drawn; otherwise the draw is from 0 to
    /// (DrillTypeMaxAnti + 3) * 5 - 1, so a max of 10 gives 0 to 64.
    /// </summary>
    private void NeedUpItemImageInit()
    {
        for (int i = 0; i < 8; i++)
        {
            if ((int)DataM.Instance.DrillTypeMaxAnti > DataM.Instance.DrillNum - 6)
            {
                NeedUpItemIdx = UnityEngine.Random.Range(0, DataM.Instance.ItemNum);
            }
            else
            {
                NeedUpItemIdx = UnityEngine.Random.Range(0, ((int)DataM.Instance.DrillTypeMaxAnti + 3) * 5);
            }

            isNeedUpItemIdx = false;
            for (int j = 0; j < i; j++)
            {
                if (NeedUpItemIdxList[j] == NeedUpItemIdx)
                {
                    isNeedUpItemIdx = true;
                }
            }
            if (isNeedUpItemIdx == false)
            {
                NeedUpItemIdxList[i] = NeedUpItemIdx;
                NeedUpItemImage[i].sprite = DataM.Instance.ItemSprite[NeedUpItemIdx];
                // Slots for items the player does not own are darkened.
                if (DataM.Instance.isItem[NeedUpItemIdx] == false)
                {
                    NeedUpItemImage[i].color = Color.black;
                }
            }
            else
            {
                // A duplicate steps i back to retry the same slot, so the candidate range must
                // hold at least eight values for the loop to finish.
                i--;
            }
        }

        PlayerPrefs.SetInt("NUIL00", NeedUpItemIdxList[0]);
        PlayerPrefs.SetInt("NUIL10", NeedUpItemIdxList[1]);
        PlayerPrefs.SetInt("NUIL20", NeedUpItemIdxList[2]);
        PlayerPrefs.SetInt("NUIL30", NeedUpItemIdxList[3]);
        PlayerPrefs.SetInt("NUIL40", NeedUpItemIdxList[4]);
        PlayerPrefs.SetInt("NUIL50", NeedUpItemIdxList[5]);
        PlayerPrefs.SetInt("NUIL60", NeedUpItemIdxList[6]);
        PlayerPrefs.SetInt("NUIL70", NeedUpItemIdxList[7]);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Copies the eight loaded fields into the array and shows those items, darkening any the
    /// player does not own.
    /// </summary>
    private void NeedUpItemImageGet()
    {
        NeedUpItemIdxList[0] = NeedUpItemIdxList0;
        NeedUpItemIdxList[1] = NeedUpItemIdxList1;
        NeedUpItemIdxList[2] = NeedUpItemIdxList2;
        NeedUpItemIdxList[3] = NeedUpItemIdxList3;
        NeedUpItemIdxList[4] = NeedUpItemIdxList4;
        NeedUpItemIdxList[5] = NeedUpItemIdxList5;
        NeedUpItemIdxList[6] = NeedUpItemIdxList6;
        NeedUpItemIdxList[7] = NeedUpItemIdxList7;

        for (int i = 0; i < 8; i++)
        {
            NeedUpItemImage[i].sprite = DataM.Instance.ItemSprite[NeedUpItemIdxList[i]];
            if (DataM.Instance.isItem[NeedUpItemIdxList[i]] == false)
            {
                NeedUpItemImage[i].color = Color.black;
            }
        }
    }

    /// <summary>
    /// The upgrade needs all eight required items owned and at least 10 rubies. It then spends the
    /// rubies, raises power, consumes the items, rerolls the set and flashes. Missing items only
    /// show a warning and spend nothing.
    /// </summary>
    public void BtnUp()
    {
        isNeedItemFalse = false;
        for (int i = 0; i < 8; i++)
        {
            if (DataM.Instance.isItem[NeedUpItemIdxList[i]] == false)
            {
                isNeedItemFalse = true;
            }
        }

        if (isNeedItemFalse == false)
        {
            if (RubyNumAnti < 10)
            {
                WarningTextNoRuby();
                return;
            }
            RubyUpdata(-10);
            MyPowerUpdate();
            // Items are consumed before the reroll, so a new roll that repeats one of them already
            // shows it darkened.
            NeedUpItemFalse();
            NeedUpItemImageInit();
            StartCoroutine(UpWhite());
        }
        else
        {
            if (LanguageMini.Instance.isKorean == 1)
            {
                WarningText("필요 수집품이 부족합니다.");
            }
            else if (LanguageMini.Instance.isKorean == 2)
            {
                WarningText("Не хватает Need item.");
            }
            else
            {
                WarningText("No enough Need item.");
            }
        }
    }
    /// <summary>
    /// A white screen with red text fades to transparent over one second, with the sound.
    /// </summary>
    IEnumerator UpWhite()
    {
        UpWhiteImage.color = Color.white;
        UpWhiteText.color = Color.red;
        UpWhiteImage.gameObject.SetActive(true);
        UpWhiteText.gameObject.SetActive(true);
        UpWhiteImage.DOColor(new Color(1, 1, 1, 0), 1).SetEase(Ease.InCubic);
        UpWhiteText.DOColor(new Color(1, 0, 0, 0), 1).SetEase(Ease.InCubic);
        SoundNewDrill.Play();
        yield return new WaitForSeconds(1);
        UpWhiteImage.gameObject.SetActive(false);
    }

    private void NeedUpItemFalse()
    {
        for (int i = 0; i < 8; i++)
        {
            DataM.Instance.ItemFalse(NeedUpItemIdxList[i]);
        }
    }

    [Header("MINI1")]
    private int BestScore1;
    public GameObject MiniGame1;
    public GameObject MiniDrill1;
    public Image MiniDrillSprite1;
    public Text ScoreText;
    /// <summary>
    /// Score of whichever minigame is running. The share buttons read it after the game ends.
    /// </summary>
    private int ScoreN;
    public Text Mini1SubText;
    public GameObject[] HurdleItem;

    /// <summary>
    /// Costs 1 ruby. Resets the drill to the middle lane, hides the six hurdles, and starts TimeRun
    /// and HurdleCreate by name so Mini11GameOver can stop them.
    /// </summary>
    public void Btn_Mini1Start()
    {
        if (RubyNumAnti < 1)
        {
            WarningTextNoRuby();
            return;
        }
        BestScore1 = PlayerPrefs.GetInt("MNBS1", 0);
        RubyUpdata(-1);
        LeftButton.enabled = true;
        RightButton.enabled = true;
        if (MainDrill < DataM.Instance.DrillNum)
        {
            MiniDrillSprite1.sprite = DataM.Instance.DrillSprite[MainDrill];
        }
        else
        {
            MiniDrillSprite1.sprite = HiddenDrillSprite[MainDrill - DataM.Instance.DrillNum];
        }
        MiniGame1.SetActive(true);
        MiniMainPanel.SetActive(false);
        isMini1GameOver = false;
        time = 15;
        Mini1Idx = 1;
        ScoreN = 0;
        ScoreText.text = "0";
        MiniDrill1.transform.position = new Vector3(0, 3, 0);
        for (int i = 0; i < 6; i++)
        {
            HurdleItem[i].SetActive(false);
        }
        StartCoroutine("TimeRun");
        StartCoroutine("HurdleCreate");
    }

    public void Btn_Mini1Left()
    {
        // Lanes 0, 1 and 2 sit at x -1.9, 0 and 1.9. Moving left from lane 0 re-tweens to the same
        // spot, which keeps the drill in bounds.
        if (Mini1Idx == 0)
        {
            Mini1Idx = 0;
            MiniDrill1.transform.DOKill();
            MiniDrill1.transform.DOMove(new Vector3(-1.9f, 3, 0f), 0.05f);
        }
        else if (Mini1Idx == 1)
        {
            Mini1Idx = 0;
            MiniDrill1.transform.DOKill();
            MiniDrill1.transform.DOMove(new Vector3(-1.9f, 3, 0f), 0.05f);
        }
        else if (Mini1Idx == 2)
        {
            Mini1Idx = 1;
            MiniDrill1.transform.DOKill();
            MiniDrill1.transform.DOMove(new Vector3(0, 3, 0f), 0.05f);
        }
    }

    public void Btn_Mini1Right()
    {
        // Mirror of Btn_Mini1Left; lane 2 stays at 1.9.
        if (Mini1Idx == 0)
        {
            Mini1Idx = 1;
            MiniDrill1.transform.DOKill();
            MiniDrill1.transform.DOMove(new Vector3(0, 3, 0f), 0.05f);
        }
        else if (Mini1Idx == 1)
        {
            Mini1Idx = 2;
            MiniDrill1.transform.DOKill();
            MiniDrill1.transform.DOMove(new Vector3(1.9f, 3, 0f), 0.05f);
        }
        else if (Mini1Idx == 2)
        {
            Mini1Idx = 2;
            MiniDrill1.transform.DOKill();
            MiniDrill1.transform.DOMove(new Vector3(1.9f, 3, 0f), 0.05f);
        }
    }

    public void ScoreUpdate()
    {
        ScoreN++;
        ScoreText.text = ScoreN.ToString();
    }

    /// <summary>
    /// Reset to 15 at each start and shrunk by TimeRun during the run.
    /// </summary>
    public float time = 15; // 레인 떨어지는 시간

    /// <summary>
    /// After the 3-second intro, multiplies time by 0.8 before each wait, giving waits of 12, 9.6
    /// and 7.68 seconds. Any reader of time sees it shrink as the run goes on.
    /// </summary>
    private IEnumerator TimeRun()
    {
        yield return new WaitForSeconds(3);
        while (true)
        {
            time *= 0.8f;
            yield return new WaitForSeconds(time);
        }
    }

    private int Mini1Idx = 1;

    /// <summary>
    /// After the intro text, activates the six hurdles in order with a pause of timeR before each.
    /// A new timeR between 0.5 and 0.8 is drawn each cycle, so one cycle takes 3 to 4.8 seconds.
    /// </summary>
    private IEnumerator HurdleCreate()
    {
        Mini1SubText.gameObject.SetActive(true);
        yield return new WaitForSeconds(3);
        Mini1SubText.gameObject.SetActive(false);
        while (true)
        {
            timeR = UnityEngine.Random.Range(0.5f, 0.8f);
            yield return new WaitForSeconds(timeR);
            HurdleItem[0].SetActive(true);
            yield return new WaitForSeconds(timeR);
            HurdleItem[1].SetActive(true);
            yield return new WaitForSeconds(timeR);
            HurdleItem[2].SetActive(true);
            yield return new WaitForSeconds(timeR);
            HurdleItem[3].SetActive(true);
            yield return new WaitForSeconds(timeR);
            HurdleItem[4].SetActive(true);
            yield return new WaitForSeconds(timeR);
            HurdleItem[5].SetActive(true);
        }
    }
    private float timeR;

    public GameObject Mini1GameOver;
    public Text Mini1ScoreText;
    public Text Mini1RubyText;
    private int AddRuby;
    private bool isMini1GameOver;

    public Button LeftButton;
    public Button RightButton;
    public void Mini11GameOver()
    {
        // The flag makes repeated calls in the same run do nothing. The best score is saved only
        // when beaten, and the current best is passed to GPGSM.
        if (isMini1GameOver == false)
        {
            if (BestScore1 < ScoreN)
            {
                BestScore1 = ScoreN;
                PlayerPrefs.SetInt("MNBS1", BestScore1);
                PlayerPrefs.Save();
            }
            GPGSM.Instance.ReaderBoardMini1Score(BestScore1);

            LeftButton.enabled = false;
            RightButton.enabled = false;

            // Starts the full 300-second cooldown and saves the end time, so a restart resumes the
            // cooldown.
            StartCoroutine(Mini1CoolTimeC(300));
            DT.Mini1Time = DateTime.Now;
            Set_time();

            isMini1GameOver = true;

            StopCoroutine("TimeRun");
            StopCoroutine("HurdleCreate");
            for (int i = 0; i < 6; i++)
            {
                HurdleItem[i].GetComponent<MG1HurdleCtrl>().GameOver();
            }
            if (LanguageMini.Instance.isKorean == 1)
            {
                Mini1ScoreText.text = "점수 : " + ScoreN + " 점";
            }
            else
            {
                Mini1ScoreText.text = "SCORE : " + ScoreN;
            }
            Mini1GameOver.SetActive(true);

            // A score of 37 gives 37/10 + 1 = 4 rubies. The cap of 100 applies from a score of
            // 990.
            AddRuby = ScoreN / 10 + 1;
            if (AddRuby >= 100)
            {
                AddRuby = 100;
            }

            RubyUpdata(AddRuby);
            if (LanguageMini.Instance.isKorean == 1)
            {
                Mini1RubyText.text = "획득 루비 : " + AddRuby + " 개";
            }
            else
            {
                Mini1RubyText.text = "RUBY : " + AddRuby;
            }
        }
    }

    public void Btn_Mini1OK()
    {
        Mini1GameOver.SetActive(false);
        MiniGame1.SetActive(false);
        MiniMainPanel.SetActive(true);
    }

    public void Btn_Mini1Share()
    {
        if (LanguageMini.Instance.isKorean == 1)
        {
            SHARE.shareText("드릴키우기", "[드릴 피하기] 내 점수는~??\n  " + ScoreN + "점!!! ^3^\n https://play.google.com/store/apps/details?id=com.minevik.drill");
        }
        else
        {
            SHARE.shareText("Drill Evolution", "[Avoid Drill] My Score!!\n  " + ScoreN + "^3^\n https://play.google.com/store/apps/details?id=com.minevik.drill");
        }
    }

    public void Btn_Mini1Chart()
    {
    }

    // 쿨타임
    public Button Mini1Button;
    public Image Mini1CoolImage;
    public Text Mini1CoolText;
    private int Mini1CoolTimeN;

    /// <summary>
    /// One cached one-second wait is reused by the cooldown loops and TimeDown instead of
    /// allocating one per tick.
    /// </summary>
    WaitForSeconds WS1 = new WaitForSeconds(1);

    /// <summary>
    /// Disables the start button and counts down timen seconds, showing the remaining time before
    /// each one-second wait. With 300, the first text is "299s" and the last is "0s"; with 0, the
    /// loop is skipped and the button is enabled at once.
    /// </summary>
    private IEnumerator Mini1CoolTimeC(int timen)
    {
        Mini1Button.enabled = false;
        Mini1CoolImage.gameObject.SetActive(true);
        Mini1CoolTimeN = timen;
        for (int i = 0; i < timen; i++)
        {
            Mini1CoolTimeN--;
            Mini1CoolText.text = string.Format("{0}s", Mini1CoolTimeN);
            yield return WS1;
        }
        Mini1Button.enabled = true;
        Mini1CoolImage.gameObject.SetActive(false);
    }




    [Header("MINI2")]
    public GameObject MiniGame2;
    public Image MiniDrillSprite2;
    public Text Mini2SubText;
    public Text Mini2TimeText;
    /// <summary>
    /// Seconds left in minigame 2, shown in Mini2TimeText.
    /// </summary>
    private int Time;
    public Text Mini2ScoreText;
    public Button Mini2ClickButton;
    public GameObject Mini2GameOver;
    public Text Mini2ScoreOverText;
    public Text Mini2RubyText;

    /// <summary>
    /// Costs 1 ruby, resets the score, and hides the ten pooled click effects. TimeDown handles the
    /// intro and the timing.
    /// </summary>
    public void Btn_Mini2Start()
    {
        if (RubyNumAnti < 1)
        {
            WarningTextNoRuby();
            return;
        }
        RubyUpdata(-1);
        if (MainDrill < DataM.Instance.DrillNum)
        {
            MiniDrillSprite2.sprite = DataM.Instance.DrillSprite[MainDrill];
        }
        else
        {
            MiniDrillSprite2.sprite = HiddenDrillSprite[MainDrill - DataM.Instance.DrillNum];
        }
        MiniGame2.SetActive(true);
        MiniMainPanel.SetActive(false);
        ScoreN = 0;
        Mini2ScoreText.text = "0회";
        for (int i = 0; i < 10; i++)
        {
            ItemEffect[i].SetActive(false);
        }
        StartCoroutine("TimeDown");
    }

    public GameObject[] ItemEffect;
    private int ItemIdx;

    /// <summary>
    /// The click button stays off during a 3-second intro. Thirty one-second ticks follow, then the
    /// button is disabled and the game ends.
    /// </summary>
    private IEnumerator TimeDown()
    {
        Time = 30;
        Mini2TimeText.text = Time.ToString();
        Mini2ClickButton.enabled = false;
        Mini2SubText.gameObject.SetActive(true);
        yield return new WaitForSeconds(3);
        Mini2SubText.gameObject.SetActive(false);
        Mini2ClickButton.enabled = true;
        for (int i = 0; i < 30; i++)
        {
            yield return WS1;
            Time--;
            Mini2TimeText.text = Time.ToString();
        }
        Mini2ClickButton.enabled = false;
        Mini21GameOver();
    }

    public void Btn_Mini2btn()
    {
        ScoreN++;
        Mini2ScoreText.text = ScoreN + "회";
        PieceMake();
    }

    public void Mini21GameOver()
    {
        StartCoroutine(Mini2CoolTimeC(300));
        DT.Mini2Time = DateTime.Now;
        Set_time();

        if (LanguageMini.Instance.isKorean == 1)
        {
            Mini2ScoreOverText.text = "점수 : " + ScoreN + " 점";
        }
        else
        {
            Mini2ScoreOverText.text = "SCORE : " + ScoreN;
        }

        Mini2GameOver.SetActive(true);

        // 250 clicks give 250/100 + 1 = 3 rubies. The cap of 100 applies from 9900 clicks.
        AddRuby = ScoreN / 100 + 1;
        if (AddRuby >= 100)
        {
            AddRuby = 100;
        }

        RubyUpdata(AddRuby);
        if (LanguageMini.Instance.isKorean == 1)
        {
            Mini2RubyText.text = "획득 루비 : " + AddRuby + " 개";
        }
        else
        {
            Mini2RubyText.text = "RUBY : " + AddRuby;
        }
    }

    public void Btn_Mini2OK()
    {
        Mini2GameOver.SetActive(false);
        MiniGame2.SetActive(false);
        MiniMainPanel.SetActive(true);
    }

    public void Btn_Mini2Share()
    {
        if (LanguageMini.Instance.isKorean == 1)
        {
            SHARE.shareText("드릴키우기", "[드릴 누르기] 내 점수는~??\n  " + ScoreN + "점!!! ^3^\n https://play.google.com/store/apps/details?id=com.minevik.drill");
        }
        else
        {
            SHARE.shareText("Drill Evolution", "[Click Drill] My Score!!\n  " + ScoreN + "^3^\n https://play.google.com/store/apps/details?id=com.minevik.drill");
        }
    }

    /// <summary>
    /// Round-robin over a pool of ten effects; it wraps to 0 after index 9.
    /// </summary>
    private void PieceMake()
    {
        if (ItemIdx >= 10)
        {
            ItemIdx = 0;
        }
        ItemEffect[ItemIdx].SetActive(true);
        ItemIdx++;
    }

    public Button Mini2Button;
    public Image Mini2CoolImage;
    public Text Mini2CoolText;
    private int Mini2CoolTimeN;
    private IEnumerator Mini2CoolTimeC(int timen)
    {
        Mini2Button.enabled = false;
        Mini2CoolImage.gameObject.SetActive(true);
        Mini2CoolTimeN = timen;
        for (int i = 0; i < timen; i++)
        {
            Mini2CoolTimeN--;
            Mini2CoolText.text = string.Format("{0}s", Mini2CoolTimeN);
            yield return WS1;
        }
        Mini2Button.enabled = true;
        Mini2CoolImage.gameObject.SetActive(false);
    }



    [Header("MINI3")]
    private int BestScore3;
    public GameObject MiniGame3;
    public Image MiniDrillSprite3;
    public Text Mini3ScoreText;
    public Image[] HeadImage;
    public Button[] Mini3Btn;
    /// <summary>
    /// HeadPos[slot] is the index of the head image standing at that slot. Slot 0 is at x -1.6,
    /// slot 1 at 0 and slot 2 at 1.6, and the drill hides under head 1.
    /// </summary>
    private int[] HeadPos;
    public Text Mini3SubText;
    private int NowHeadidx;

    private int Mini3stage;
    private float Mini3speed;
    private int Mini3R1;
    private int Mini3R2;
    private int HeadPosTemp;

    /// <summary>
    /// Costs 1 ruby. Resets the heads to their slots, disables the answer buttons and starts at
    /// stage 1 with one-second swaps.
    /// </summary>
    public void Btn_Mini3Start()
    {
        if (RubyNumAnti < 1)
        {
            WarningTextNoRuby();
            return;
        }
        BestScore3 = PlayerPrefs.GetInt("MNBS3", 0);
        RubyUpdata(-1);
        if (MainDrill < DataM.Instance.DrillNum)
        {
            MiniDrillSprite3.sprite = DataM.Instance.DrillSprite[MainDrill];
        }
        else
        {
            MiniDrillSprite3.sprite = HiddenDrillSprite[MainDrill - DataM.Instance.DrillNum];
        }
        MiniGame3.SetActive(true);
        MiniMainPanel.SetActive(false);

        HeadImage[0].transform.position = new Vector3(-1.6f, 0.5f, 0);
        HeadImage[1].transform.position = new Vector3(0, 3.4f, 0);
        HeadImage[2].transform.position = new Vector3(1.6f, 0.5f, 0);

        HeadPos = new int[3];
        HeadPos[0] = 0;
        HeadPos[1] = 1;
        HeadPos[2] = 2;

        Mini3Btn[0].enabled = false;
        Mini3Btn[1].enabled = false;
        Mini3Btn[2].enabled = false;

        MiniDrillSprite3.transform.position = Vector3.zero;

        ScoreN = 0;
        Mini3ScoreText.text = ScoreN.ToString();
        NowHeadidx = 1;
        Mini3stage = 1;
        Mini3speed = 1f;

        Mini3Btn[0].GetComponent<Outline>().enabled = false;
        Mini3Btn[1].GetComponent<Outline>().enabled = false;
        Mini3Btn[2].GetComponent<Outline>().enabled = false;

        StartCoroutine("Mini3start");
    }

    private IEnumerator Mini3start()
    {
        Mini3SubText.gameObject.SetActive(true);
        yield return new WaitForSeconds(3.0f);
        Mini3SubText.gameObject.SetActive(false);
        StartCoroutine("Mini3HeadStart");
    }

    /// <summary>
    /// Drops the drill to y -3, lands head 1 over it at y 0.5, then starts the shuffle.
    /// </summary>
    private IEnumerator Mini3HeadStart()
    {
        yield return null;
        MiniDrillSprite3.transform.DOMove(new Vector3(0, -3), 0.5f);
        yield return new WaitForSeconds(0.5f);
        HeadImage[1].transform.DOMove(new Vector3(0, 0.5f, 0), 0.5f).SetEase(Ease.OutBounce);
        yield return new WaitForSeconds(0.5f);
        StartCoroutine("Mini3HeadMove");
    }

    private IEnumerator Mini3HeadMove()
    {
        // Runs Mini3stage * 5 swaps, each lasting Mini3speed seconds: stage 1 is 5 swaps of 1
        // second, stage 2 is 10 of 0.8, stage 3 is 15 of 0.64.
        for (int i = 0; i < Mini3stage * 5; i++)
        {
            Mini3R1 = UnityEngine.Random.Range(0, 3);
            Mini3R2 = UnityEngine.Random.Range(0, 3);
            // Each swap tweens the head in slot R1 to slot R2's x, and the reverse, then swaps
            // their HeadPos entries. R1 and R2 may be equal.
            HeadImage[HeadPos[Mini3R1]].transform.DOMove(new Vector3((Mini3R2 - 1) * 1.6f, 0.5f, 0), Mini3speed);
            HeadImage[HeadPos[Mini3R2]].transform.DOMove(new Vector3((Mini3R1 - 1) * 1.6f, 0.5f, 0), Mini3speed);
            HeadPosTemp = HeadPos[Mini3R1];
            HeadPos[Mini3R1] = HeadPos[Mini3R2];
            HeadPos[Mini3R2] = HeadPosTemp;
            yield return new WaitForSeconds(Mini3speed);
        }
        // The slot now holding head 1 is the answer. The answer buttons are then enabled with
        // outlines.
        NowHeadidx = 0;
        while (NowHeadidx < 3)
        {
            if (HeadPos[NowHeadidx] == 1)
            {
                break;
            }
            NowHeadidx++;
        }
        Mini3Btn[0].enabled = true;
        Mini3Btn[1].enabled = true;
        Mini3Btn[2].enabled = true;

        Mini3Btn[0].GetComponent<Outline>().enabled = true;
        Mini3Btn[1].GetComponent<Outline>().enabled = true;
        Mini3Btn[2].GetComponent<Outline>().enabled = true;
    }

    /// <summary>
    /// Lifts head 1 at the answer slot, raises the drill into view and drops it again, lowers the
    /// head, adds a point, and starts the next shuffle.
    /// </summary>
    private IEnumerator Mini3Success()
    {
        HeadImage[1].transform.DOMove(new Vector3((NowHeadidx - 1) * 1.6f, 3.4f, 0), 0.5f).SetEase(Ease.OutBounce);
        yield return new WaitForSeconds(0.5f);
        MiniDrillSprite3.transform.DOMove(new Vector3((NowHeadidx - 1) * 1.6f, 0, 0), 0.2f);
        yield return new WaitForSeconds(0.7f);
        MiniDrillSprite3.transform.DOMove(new Vector3((NowHeadidx - 1) * 1.6f, -3, 0), 0.3f);
        yield return new WaitForSeconds(0.3f);
        HeadImage[1].transform.DOMove(new Vector3((NowHeadidx - 1) * 1.6f, 0.5f, 0), 0.5f).SetEase(Ease.OutBounce);
        yield return new WaitForSeconds(0.5f);
        ScoreN++;
        Mini3ScoreText.text = ScoreN.ToString();
        StartCoroutine("Mini3HeadMove");
    }

    /// <summary>
    /// n is the tapped slot. The head there is lifted, the best score is saved if beaten and
    /// reported, the cooldown starts, and rubies are paid.
    /// </summary>
    IEnumerator Mini3Fail(int n)
    {
        if (BestScore3 < ScoreN)
        {
            BestScore3 = ScoreN;
            PlayerPrefs.SetInt("MNBS3", BestScore3);
            PlayerPrefs.Save();
        }
        GPGSM.Instance.ReaderBoardMini3Score(BestScore3);

        HeadImage[HeadPos[n]].transform.DOMove(new Vector3((n - 1) * 1.6f, 3.4f, 0), 0.5f).SetEase(Ease.OutBounce);
        yield return new WaitForSeconds(1f);

        StartCoroutine(Mini3CoolTimeC(300));
        DT.Mini3Time = DateTime.Now;
        Set_time();

        if (LanguageMini.Instance.isKorean == 1)
        {
            Mini3ScoreOverText.text = "점수 : " + ScoreN + " 점";
        }
        else
        {
            Mini3ScoreOverText.text = "SCORE : " + ScoreN;
        }

        Mini3GameOver.SetActive(true);

        // A score of 4 gives 5 rubies. The cap of 100 applies from a score of 99.
        AddRuby = ScoreN + 1;
        if (AddRuby >= 100)
        {
            AddRuby = 100;
        }

        RubyUpdata(AddRuby);
        if (LanguageMini.Instance.isKorean == 1)
        {
            Mini3RubyText.text = "획득 루비 : " + AddRuby + " 개";
        }
        else
        {
            Mini3RubyText.text = "RUBY : " + AddRuby;
        }
    }

    public GameObject Mini3GameOver;
    public Text Mini3ScoreOverText;
    public Text Mini3RubyText;

    public void Btn_Mini3OK()
    {
        Mini3GameOver.SetActive(false);
        MiniGame3.SetActive(false);
        MiniMainPanel.SetActive(true);
    }

    public void Btn_Mini3Share()
    {
        if (LanguageMini.Instance.isKorean == 1)
        {
            SHARE.shareText("드릴키우기", "[드릴 찾기] 내 점수는~??\n  " + ScoreN + "점!!! ^3^\n https://play.google.com/store/apps/details?id=com.minevik.drill");
        }
        else
        {
            SHARE.shareText("Drill Evolution", "[Find Drill] My Score!!\n  " + ScoreN + "^3^\n https://play.google.com/store/apps/details?id=com.minevik.drill");
        }
    }

    public void Btn_Mini3_123(int n)
    {
        // All buttons are disabled first, so only one answer counts per round.
        Mini3Btn[0].enabled = false;
        Mini3Btn[1].enabled = false;
        Mini3Btn[2].enabled = false;

        Mini3Btn[0].GetComponent<Outline>().enabled = false;
        Mini3Btn[1].GetComponent<Outline>().enabled = false;
        Mini3Btn[2].GetComponent<Outline>().enabled = false;
        if (n == NowHeadidx)
        {
            // A correct answer adds five swaps to the next round and makes each swap 20% shorter.
            Mini3stage++;
            Mini3speed = Mini3speed * 0.8f;
            StartCoroutine("Mini3Success");
        }
        else
        {
            StartCoroutine(Mini3Fail(n));
        }
    }

    public Button Mini3Button;
    public Image Mini3CoolImage;
    public Text Mini3CoolText;
    private int Mini3CoolTimeN;
    private IEnumerator Mini3CoolTimeC(int timen)
    {
        Mini3Button.enabled = false;
        Mini3CoolImage.gameObject.SetActive(true);
        Mini3CoolTimeN = timen;
        for (int i = 0; i < timen; i++)
        {
            Mini3CoolTimeN--;
            Mini3CoolText.text = string.Format("{0}s", Mini3CoolTimeN);
            yield return WS1;
        }
        Mini3Button.enabled = true;
        Mini3CoolImage.gameObject.SetActive(false);
    }

    [Header("ANY")]
    public Image warningImage;
    public Text warningText;
    private Coroutine WarningC;
    WaitForSeconds WS04 = new WaitForSeconds(0.4f);
    WaitForSeconds WS02 = new WaitForSeconds(0.2f);
    WaitForSeconds WS06 = new WaitForSeconds(0.6f);

    /// <summary>
    /// Restarts the hide timer, so the latest message stays visible for 0.6 seconds.
    /// </summary>
    public void WarningText(string str)
    {
        warningText.text = str;
        warningImage.gameObject.SetActive(true);
        if (WarningC != null)
        {
            StopCoroutine(WarningC);
        }
        WarningC = StartCoroutine(WarningTextC());
    }

    private IEnumerator WarningTextC()
    {
        yield return WS06;
        warningImage.gameObject.SetActive(false);
    }

    public void WarningTextNoRuby()
    {
        if (LanguageMini.Instance.isKorean == 1)
        {
            WarningText("루비가 부족합니다.");
        }
        else if(LanguageM.Instance.isKorean == 2)
        {
            WarningText("Не хватает Ruby");
        }
        else
        {
            WarningText("No enough Ruby");
        }
        warningImage.gameObject.SetActive(true);
        if (WarningC != null)
        {
            StopCoroutine(WarningC);
        }
        WarningC = StartCoroutine(WarningTextC());
    }

    public void RANK()
    {
        WarningText("준비 중입니다.");
    }

    /// <summary>
    /// Joins the three times as ToBinary longs separated by commas, the format Get_time parses.
    /// </summary>
    public void Set_time()
    {
        string data = DT.Mini1Time.ToBinary() + "," + DT.Mini2Time.ToBinary() + "," + DT.Mini3Time.ToBinary();
        PlayerPrefs.SetString("DATATIME", data);
    }

    public void Get_time()
    {
        var data = PlayerPrefs.GetString("DATATIME");
        // An empty or missing value leaves DT unchanged. Only exactly three parseable longs are
        // used, and if FromBinary throws ArgumentException all three times reset to their
        // defaults.
        if (!string.IsNullOrEmpty(data))
        {
            string[] parts = data.Split(',');
            long t1, t2, t3;
            if (parts.Length == 3
                && long.TryParse(parts[0], out t1)
                && long.TryParse(parts[1], out t2)
                && long.TryParse(parts[2], out t3))
            {
                try
                {
                    DT.Mini1Time = DateTime.FromBinary(t1);
                    DT.Mini2Time = DateTime.FromBinary(t2);
                    DT.Mini3Time = DateTime.FromBinary(t3);
                }
                catch (ArgumentException)
                {
                    DT = new Data_Time();
                }
            }
        }
    }
}
