/*
 * Runs the main digging game. Each dig adds depth up to the current drill's range, reuses a pooled
 * piece, may reveal a hidden box, and may drop a royal box. Ruby, key and royal-key counts,
 * upgrade levels and ad cooldowns are kept in prefs. Counts and labels change only through the
 * Updata/Update methods, which add a delta, save and redraw, so calling them with 0 just refreshes
 * the label. Other scripts reach this object through the static Instance, which Awake sets before
 * Start reads prefs, and through the static NowDrillType, isAutoBox and isDrillDig.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using DG.Tweening;
using System;
using CodeStage.AntiCheat.ObscuredTypes;

public class GM : MonoBehaviour
{
    /// <summary>
    /// Set in Awake; Instance logs but still returns null when no GM has woken.
    /// </summary>
    private static GM _instance = null;

    /// <summary>
    /// Mirrors DrillType for other scripts and is set wherever DrillType changes.
    /// </summary>
    public static int NowDrillType;
    public static bool isAutoBox;
    /// <summary>
    /// False once depth reaches the drill's range; BtnDig, and therefore auto-drill, does nothing
    /// until replay or a drill change clears it.
    /// </summary>
    public static bool isDrillDig;

    /// <summary>
    /// Highest unlocked drill index; BtnDrillSelect refuses anything above it.
    /// </summary>
    public int DrillTypeMax;
    public int DrillType;
    public int BoxDigNum;
    public int GiftOpenNum;
    public int ItemRoyalOpenNum;
    public int isReview;
    /// <summary>
    /// Chance per thousand that a dig reveals a box; the default 50 means 5 percent, each dig
    /// upgrade adds 3, and drill oil replaces it with 250 while active.
    /// </summary>
    public int RandomBoxRate;
    /// <summary>
    /// Index into DataM.DigUpKey for the next upgrade's key cost; starts at 1.
    /// </summary>
    public int DigValueStep;
    public int HasBoxPiece;
    /// <summary>
    /// 3 normally and 1 while the key-rich reward runs.
    /// </summary>
    public int KeyRate;
    /// <summary>
    /// Counts boxes activated by BoxMake; no box is revealed once it reaches Boxes.Length.
    /// </summary>
    public int boxTrueNum;
    /// <summary>
    /// Digs per second for auto-drill, and, truncated, the level index into AutoDigUpRuby; 2 means
    /// a dig every 0.5 seconds.
    /// </summary>
    public float AutoDrillSpeed;

    public ObscuredInt KeyNumAnti;
    public ObscuredInt RoyalKeyNumAnti;
    private int RubyNumAnti;

    public static GM Instance
    {
        get
        {
            if (_instance == null)
            {
                Debug.Log("GM == null");
            }
            return _instance;
        }
    }

    private void Awake()
    {
        _instance = this;
    }

    void Start()
    {
        // Each count is loaded and then pushed through its update method with 0, which saves it
        // again and fills its label.
        RubyNumAnti = DataM.Instance.RubyGet();
        RubyUpdata(0);
        // The first run starts with 10 keys.
        KeyNumAnti = ObscuredPrefs.GetInt("KNAT", 10);
        KeyUpdata(0);
        RoyalKeyNumAnti = ObscuredPrefs.GetInt("RKNAT", 0);
        RoyalKeyUpdata(0);

        DrillTypeMax = DataM.Instance.DrillTypeMaxGet();
        DrillType = EncryptedPlayerPrefs.GetInt("DT", 0);
        RandomBoxRate = EncryptedPlayerPrefs.GetInt("RBR", 50);
        DigValueStep = EncryptedPlayerPrefs.GetInt("DVS", 1);
        isReview = EncryptedPlayerPrefs.GetInt("REVIEW", 0);
        GiftOpenNum = EncryptedPlayerPrefs.GetInt("GON", 0);
        ItemRoyalOpenNum = EncryptedPlayerPrefs.GetInt("IRON", 0);
        AutoDrillSpeed = EncryptedPlayerPrefs.GetFloat("ADS", 1);
        HasBoxPiece = PlayerPrefs.GetInt("HI", 0);
        HasBoxPieceUpdate(0);
        BoxDigNum = PlayerPrefs.GetInt("BDN", 0);

        NowDrillType = DrillType;
        KeyRate = 3;
        isDrillDig = true;
        // DrillInit runs before DrillShow and DrillMenuTextInit, which read DataM's drill tables.
        DataM.Instance.DrillInit(DrillTypeMax);

        DrillShow();
        DepthText.text = Depth + " M";
        DrillMenuTextInit();

        // On the first game only, the first tutorial panel opens.
        if (DataM.Instance.isGameFirst == 0)
        {
            TutorialPanel[0].SetActive(true);
        }
    }

    void Update()
    {
        // The exit text is chosen for language values 1, 0 and 2; any other value keeps the
        // previous text.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            ExitPanel.SetActive(true);
            if (LanguageM.Instance.isKorean == 1)
            {
                ExitText.text = "게임을 종료하시겠습니까?";
            }
            else if (LanguageM.Instance.isKorean == 0)
            {
                ExitText.text = "Do you want to quit the game?";
            }
            else if (LanguageM.Instance.isKorean == 2)
            {
                ExitText.text = "Выйти из игры?";
            }
        }
    }

    [Header("COUNT")]
    public Text RubyText;
    public Text KeyText;
    public Text RoyalKeyText;
    public Text HasBoxPieceText;

    /// <summary>
    /// n may be negative; purchase methods check the balance before calling with a negative cost.
    /// </summary>
    public void RubyUpdata(int n)
    {
        RubyNumAnti += n;
        DataM.Instance.RubySave(RubyNumAnti);
        RubyText.text = RubyNumAnti.ToString();
    }

    public void KeyUpdata(int n)
    {
        KeyNumAnti = KeyNumAnti + n;
        ObscuredPrefs.SetInt("KNAT", KeyNumAnti);
        ObscuredPrefs.Save();
        KeyText.text = KeyNumAnti.ToString();
    }

    public void RoyalKeyUpdata(int n)
    {
        RoyalKeyNumAnti = RoyalKeyNumAnti + n;
        ObscuredPrefs.SetInt("RKNAT", RoyalKeyNumAnti);
        ObscuredPrefs.Save();
        RoyalKeyText.text = RoyalKeyNumAnti.ToString();
    }

    public void HasBoxPieceUpdate(int n)
    {
        HasBoxPiece += n;
        PlayerPrefs.SetInt("HI", HasBoxPiece);
        PlayerPrefs.Save();
        HasBoxPieceText.text = HasBoxPiece.ToString();
    }

    // 땅 파기
    [Header("DIG")]
    public Text DepthText;
    public SpriteRenderer DrillSR;
    public Text DrillName;
    public GameObject RoyalZone;
    public Text CriticalText;
    public GameObject ReplayButton;
    public GameObject[] Pieces;
    public GameObject[] Boxes;
    public GameObject RoyalBox;

    private int Depth;
    private int PiecesIdx;
    private bool isDrillOil;
    private Coroutine CriticalC;

    /// <summary>
    /// Accepted digs reveal a piece, maybe a box, and maybe a royal box, even on the dig that
    /// reaches the limit.
    /// </summary>
    public void BtnDig()
    {
        if (!isDrillDig)
        {
            return;
        }
        // The critical chance in percent is HasItemRoyal: at 12, a dig has a 12 in 100 chance of
        // adding 10 m instead of 1.
        if (UnityEngine.Random.Range(0, 100) < DataM.Instance.HasItemRoyal)
        {
            Depth += 10;
            if (CriticalC != null)
            {
                StopCoroutine(CriticalC);
            }
            CriticalC = StartCoroutine(CriticalTextC());
            BackgroundCtrl.Instance.btnBackMove10();
        }
        else
        {
            Depth += 1;
            BackgroundCtrl.Instance.btnBackMove();
        }
        // With range 100 and depth 95, a critical gives 105, which is clamped to 100; digging
        // stops and the replay button appears.
        if (Depth >= DataM.Instance.DrillRange[DrillType])
        {
            Depth = DataM.Instance.DrillRange[DrillType];
            isDrillDig = false;
            ReplayButton.SetActive(true);
        }
        DepthText.text = Depth + " M";

        PieceMake();
        BoxMake();
        // A one-in-100 royal box per dig, only for drill index 17 or higher, the same drills for
        // which DrillShow shows RoyalZone.
        if (NowDrillType >= 17 && UnityEngine.Random.Range(0, 100) == 0)
        {
            Instantiate(RoyalBox, Vector3.zero, Quaternion.identity);
        }
    }

    private IEnumerator CriticalTextC()
    {
        CriticalText.gameObject.SetActive(true);
        // WS05 waits 0.6 seconds.
        yield return WS05;
        CriticalText.gameObject.SetActive(false);
    }

    private void PieceMake()
    {
        // Pieces are reused in turn: with 20 pieces, the 21st dig reuses index 0 with the current
        // drill's sprite.
        if (PiecesIdx >= Pieces.Length)
        {
            PiecesIdx = 0;
        }
        Pieces[PiecesIdx].GetComponent<SpriteRenderer>().sprite = DataM.Instance.PieceSprite[DrillType];
        Pieces[PiecesIdx].SetActive(true);
        PiecesIdx++;
    }

    private void BoxMake()
    {
        int rate = RandomBoxRate;
        if (isDrillOil)
        {
            rate = 250;
        }
        if (UnityEngine.Random.Range(0, 1000) < rate && boxTrueNum < Boxes.Length)
        {
            // Activates the first hidden box only; a hit with every box already active reveals
            // nothing.
            for (int i = 0; i < Boxes.Length; i++)
            {
                if (!Boxes[i].activeSelf)
                {
                    Boxes[i].SetActive(true);
                    boxTrueNum++;
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Clears depth and resumes digging, then resets the background and asks ADM for an
    /// interstitial.
    /// </summary>
    public void BtnReplay()
    {
        Depth = 0;
        DepthText.text = Depth + " M";
        isDrillDig = true;
        ReplayButton.SetActive(false);
        BackgroundCtrl.Instance.btnBackInit();
        ADM.Instance.ShowInterstitialAdsGame();
    }

    /// <summary>
    /// Rechecked after a drill change: switching to a drill with a larger range resumes digging
    /// from the current depth, and a smaller one stops it.
    /// </summary>
    private void DigLimitCheck()
    {
        if (Depth >= DataM.Instance.DrillRange[DrillType])
        {
            isDrillDig = false;
            ReplayButton.SetActive(true);
        }
        else
        {
            isDrillDig = true;
            ReplayButton.SetActive(false);
        }
    }

    // 상자, 열쇠, 수집품
    [Header("ITEM")]
    public GameObject ItemCanvas;
    public Transform ItemCanvasTR;
    public Image FindImage;
    public Text FindText;
    public Text FindNeedText;

    /// <summary>
    /// Spends no key itself; with none left it warns and returns false, otherwise it counts the
    /// opening and returns true.
    /// </summary>
    public bool ItemOpen()
    {
        if (KeyNumAnti <= 0)
        {
            WarningTextNoKey();
            return false;
        }
        GiftOpenNum++;
        EncryptedPlayerPrefs.SetInt("GON", GiftOpenNum);
        PlayerPrefs.Save();
        return true;
    }

    public void BtnItemOk()
    {
        ItemCanvas.SetActive(false);
    }

    [Header("TUTORIAL")]
    public GameObject[] TutorialPanel;

    public void FirstDrillFun()
    {
        TutorialPanel[1].SetActive(true);
    }

    /// <summary>
    /// n counts from 1, as the table's buttons pass 1 to 4; closing panel 3 opens panel 4.
    /// </summary>
    public void BtnTutorialOk(int n)
    {
        TutorialPanel[n - 1].SetActive(false);
        if (n == 3)
        {
            TutorialPanel[3].SetActive(true);
        }
    }

    // 희귀 상자
    [Header("ROYAL")]
    public GameObject RoyalItemPanel;
    public GameObject RoyalGetPanel;
    public Image RoyalItemImage;
    public Text RoyalItemText;
    public GameObject RoyalFailPanel;
    public Text RoyalNextText;
    public GameObject RoyalBoxDeleteImage;

    /// <summary>
    /// Every call counts an opening. A roll under ItemRoyalRange[idx] percent grants a new royal
    /// item, or one box piece if it is already owned. A failed roll calls GetItemRoyalRange and
    /// shows the new chance as "next" percent.
    /// </summary>
    public void RoyalBoxOpen(int idx)
    {
        ItemRoyalOpenNum++;
        EncryptedPlayerPrefs.SetInt("IRON", ItemRoyalOpenNum);
        PlayerPrefs.Save();

        if (UnityEngine.Random.Range(0, 100) < DataM.Instance.ItemRoyalRange[idx])
        {
            if (DataM.Instance.isItemRoyal[idx] == false)
            {
                DataM.Instance.GetItemRoyal(idx);
                CriticalLevelText.text = DataM.Instance.HasItemRoyal.ToString();
                RoyalItemImage.sprite = DataM.Instance.ItemRoyalSprite[idx];
                if (LanguageM.Instance.isKorean == 1)
                {
                    RoyalItemText.text = DataM.Instance.ItemRoyalName[idx];
                }
                else if (LanguageM.Instance.isKorean == 0)
                {
                    RoyalItemText.text = DataM.Instance.ItemRoyalNameEN[idx];
                }
                else if (LanguageM.Instance.isKorean == 2)
                {
                    RoyalItemText.text = DataM.Instance.ItemRoyalNameRS[idx];
                }
                RoyalGetPanel.SetActive(true);
                RoyalFailPanel.SetActive(false);
                RoyalItemPanel.SetActive(true);
            }
            else
            {
                HasBoxPieceUpdate(1);
            }
        }
        else
        {
            DataM.Instance.GetItemRoyalRange(idx);
            RoyalNextText.text = DataM.Instance.ItemRoyalRange[idx] + "%";
            RoyalGetPanel.SetActive(false);
            RoyalFailPanel.SetActive(true);
            RoyalItemPanel.SetActive(true);
        }
    }

    public void BtnRoyalOk()
    {
        RoyalItemPanel.SetActive(false);
    }

    public void BtnRoyalBoxDeleteOk()
    {
        // Removes every royal box in the scene at once.
        foreach (RoyalBoxCtrl box in FindObjectsOfType<RoyalBoxCtrl>())
        {
            Destroy(box.gameObject);
        }
        RoyalBoxDeleteImage.SetActive(false);
    }

    public void BtnRoyalBoxDeleteCancel()
    {
        RoyalBoxDeleteImage.SetActive(false);
    }

    // 드릴 성장
    [Header("DRILL")]
    public Text DrillRangeText;
    public Text DrillUpRubyText;
    public Text DigLevelText;
    public Text DigCostText;
    public Text AutoLevelText;
    public Text AutoCostText;
    public Text CriticalLevelText;
    public GameObject NewDrillPanel;
    public Text NewDrillText;
    public Text NewDrillRangeText;

    private void DrillShow()
    {
        DrillSR.sprite = DataM.Instance.DrillSprite[DrillType];
        DrillName.text = DrillNameGet(DrillType);
        DrillRangeText.text = DataM.Instance.DrillRange[DrillType] + " M";
        RoyalZone.SetActive(NowDrillType >= 17);
    }

    /// <summary>
    /// Language values: 1 and 2 pick their own tables, and any other value, 0 included, gives
    /// English.
    /// </summary>
    private string DrillNameGet(int n)
    {
        // Read from the prefs: GM.Start runs before LanguageM.Start sets isKorean.
        int isKorean = PlayerPrefs.GetInt("LG", 1);
        if (isKorean == 1)
        {
            return DataM.Instance.DrillName[n];
        }
        else if (isKorean == 2)
        {
            return DataM.Instance.DrillNameRS[n];
        }
        return DataM.Instance.DrillNameEN[n];
    }

    private void DrillMenuTextInit()
    {
        // The last drill index is DrillNum - 1, so with 75 drills, index 74 shows "MAX".
        if (DrillTypeMax >= DataM.Instance.DrillNum - 1)
        {
            DrillUpRubyText.text = "MAX";
        }
        else
        {
            DrillUpRubyText.text = DataM.Instance.DrillUpRuby[DrillTypeMax].ToString();
        }
        DigLevelText.text = DigValueStep.ToString();
        // A cost of 0 in DigUpKey or AutoDigUpRuby marks the top level; BtnDigUp and
        // BtnAutoDrillUp refuse it the same way.
        if (DataM.Instance.DigUpKey[DigValueStep] == 0)
        {
            DigCostText.text = "MAX";
        }
        else
        {
            DigCostText.text = DataM.Instance.DigUpKey[DigValueStep].ToString();
        }
        AutoLevelText.text = ((int)AutoDrillSpeed).ToString();
        if (DataM.Instance.AutoDigUpRuby[(int)AutoDrillSpeed] == 0)
        {
            AutoCostText.text = "MAX";
        }
        else
        {
            AutoCostText.text = DataM.Instance.AutoDigUpRuby[(int)AutoDrillSpeed].ToString();
        }
        CriticalLevelText.text = DataM.Instance.HasItemRoyal.ToString();
    }

    public void BtnDrillUpRuby()
    {
        if (DrillTypeMax >= DataM.Instance.DrillNum - 1)
        {
            WarningText("MAX");
            return;
        }
        if (RubyNumAnti < DataM.Instance.DrillUpRuby[DrillTypeMax])
        {
            WarningTextNoRuby();
            return;
        }
        RubyUpdata(-DataM.Instance.DrillUpRuby[DrillTypeMax]);
        DrillUp();
    }

    public void BtnDrillUpItem()
    {
        if (DrillTypeMax >= DataM.Instance.DrillNum - 1)
        {
            WarningText("MAX");
            return;
        }
        // The item needed is number DrillTypeMax * 5: at drill 3, item 15; no ruby is spent on
        // this path.
        if (DataM.Instance.isItem[DrillTypeMax * 5] == false)
        {
            WarningTextLang("필요 수집품이 부족합니다.", "No enough Need item.", "Не хватает Need item.");
            return;
        }
        DrillUp();
    }

    /// <summary>
    /// Saves and re-inits the unlocked range before selecting the new drill, which saves DT and
    /// redraws; the first unlock also completes a quest and opens tutorial panel 3.
    /// </summary>
    private void DrillUp()
    {
        DrillTypeMax++;
        DataM.Instance.DrillTypeMax_Save(DrillTypeMax);
        DataM.Instance.DrillInit(DrillTypeMax);
        BtnDrillSelect(DrillTypeMax);

        if (DrillTypeMax == 1)
        {
            QuestM.Instance.FirstDrillQuestSuccess();
            TutorialPanel[2].SetActive(true);
        }

        NewDrillText.text = DrillNameGet(DrillTypeMax);
        NewDrillRangeText.text = DataM.Instance.DrillRange[DrillTypeMax] + " M";
        NewDrillPanel.SetActive(true);

        DrillMenuTextInit();
        LanguageM.Instance.LanguageInit();
    }

    public void BtnNewDrillOk()
    {
        NewDrillPanel.SetActive(false);
    }

    public void BtnDrillSelect(int n)
    {
        // Only unlocked drills, index DrillTypeMax or lower, can be chosen; the table wires one
        // button per drill image with its index.
        if (n > DrillTypeMax)
        {
            return;
        }
        DrillType = n;
        NowDrillType = n;
        EncryptedPlayerPrefs.SetInt("DT", DrillType);
        PlayerPrefs.Save();
        DrillShow();
        DigLimitCheck();
        LanguageM.Instance.LanguageInit();
    }

    public void BtnDigUp()
    {
        if (DataM.Instance.DigUpKey[DigValueStep] == 0)
        {
            WarningText("MAX");
            return;
        }
        if (KeyNumAnti < DataM.Instance.DigUpKey[DigValueStep])
        {
            WarningTextNoKey();
            return;
        }
        // Keys are spent at the current step's price; the step then rises, and the box chance
        // rises 3 per thousand.
        KeyUpdata(-DataM.Instance.DigUpKey[DigValueStep]);
        DigValueStep++;
        RandomBoxRate += 3;
        EncryptedPlayerPrefs.SetInt("DVS", DigValueStep);
        EncryptedPlayerPrefs.SetInt("RBR", RandomBoxRate);
        PlayerPrefs.Save();
        DrillMenuTextInit();
    }

    public void BtnAutoDrillUp()
    {
        // The level is the whole part of the speed, so it rises by one per purchase.
        int level = (int)AutoDrillSpeed;
        if (DataM.Instance.AutoDigUpRuby[level] == 0)
        {
            WarningText("MAX");
            return;
        }
        if (RubyNumAnti < DataM.Instance.AutoDigUpRuby[level])
        {
            WarningTextNoRuby();
            return;
        }
        RubyUpdata(-DataM.Instance.AutoDigUpRuby[level]);
        AutoDrillSpeed += 1;
        EncryptedPlayerPrefs.SetFloat("ADS", AutoDrillSpeed);
        PlayerPrefs.Save();
        DrillMenuTextInit();
    }

    // 자동
    [Header("AUTO")]
    public Button AutoDrillButton;
    public Button AutoOpenButton;
    public GameObject AutoDrillBuff;
    public GameObject AutoOpenBuff;

    private Coroutine AutoDrillCC;

    public void BtnAutoDrill()
    {
        // The coroutine handle doubles as the on/off state; yellow marks on and white marks off.
        if (AutoDrillCC == null)
        {
            AutoDrillCC = StartCoroutine(AutoDrillC());
            AutoDrillButton.GetComponent<Image>().color = Color.yellow;
            AutoDrillBuff.SetActive(true);
        }
        else
        {
            StopCoroutine(AutoDrillCC);
            AutoDrillCC = null;
            AutoDrillButton.GetComponent<Image>().color = Color.white;
            AutoDrillBuff.SetActive(false);
        }
    }

    private IEnumerator AutoDrillC()
    {
        while (true)
        {
            // The speed is read each wait, so an upgrade takes effect on the next dig, the first
            // of which comes after one delay.
            yield return new WaitForSeconds(1f / AutoDrillSpeed);
            BtnDig();
        }
    }

    public void BtnAutoOpen()
    {
        // Only flips the static flag, the button colour and the buff marker.
        isAutoBox = !isAutoBox;
        if (isAutoBox)
        {
            AutoOpenButton.GetComponent<Image>().color = Color.yellow;
        }
        else
        {
            AutoOpenButton.GetComponent<Image>().color = Color.white;
        }
        AutoOpenBuff.SetActive(isAutoBox);
    }

    // 상점
    [Header("SHOP")]
    public Button FreeKeyButton;
    public Button KeyRichButton;
    public Button DrillOilButton;
    public Text FreeKeyCoolText;
    public Text KeyRichCoolText;
    public Text DrillOilCoolText;
    public GameObject KeyRichBuff;
    public GameObject DrillOilBuff;
    public GameObject RoyalKey;

    /// <summary>
    /// Which reward the next ad grants, set by the three ad buttons (0, 1, 2) before ADShow and
    /// read by RW_admob.
    /// </summary>
    private int ADIdx;
    /// <summary>
    /// One countdown per reward slot; CoolTimeStart stops the old one before starting another.
    /// </summary>
    private Coroutine[] ADCoolCC = new Coroutine[3];
    private Coroutine KeyRichCC;
    private Coroutine DrillOilCC;
    WaitForSeconds WS1 = new WaitForSeconds(1);
    WaitForSeconds WS60 = new WaitForSeconds(60);

    public void BtnADFreeKey()
    {
        ADIdx = 0;
        ADShow();
    }

    public void BtnADKeyRich()
    {
        ADIdx = 1;
        ADShow();
    }

    public void BtnADDrillOil()
    {
        ADIdx = 2;
        ADShow();
    }

    private void ADShow()
    {
        if (LOGOAD.Instance.RewardVideoIsLoad())
        {
            LOGOAD.Instance.RewardVideoShow();
        }
        else
        {
            LOGOAD.Instance.RewardVideoShowFail();
        }
    }

    /// <summary>
    /// Slot 0 adds 30 keys, and slots 1 and 2 start 60-second buffs; a running buff coroutine is
    /// stopped first, so an older one cannot end the new buff early. The stored time then starts
    /// that slot's cooldown.
    /// </summary>
    public void RW_admob()
    {
        if (ADIdx == 0)
        {
            KeyUpdata(30);
            DataM.Instance.SetADTimeFreeKey(DateTime.Now);
        }
        else if (ADIdx == 1)
        {
            if (KeyRichCC != null)
            {
                StopCoroutine(KeyRichCC);
            }
            KeyRichCC = StartCoroutine(KeyRichC());
            DataM.Instance.SetADTimeKeyBox(DateTime.Now);
        }
        else if (ADIdx == 2)
        {
            if (DrillOilCC != null)
            {
                StopCoroutine(DrillOilCC);
            }
            DrillOilCC = StartCoroutine(DrillOilC());
            DataM.Instance.SetADTimeDigUp(DateTime.Now);
        }
        CoolTimeStart(ADIdx);
    }

    private IEnumerator KeyRichC()
    {
        KeyRate = 1;
        KeyRichBuff.SetActive(true);
        yield return WS60;
        KeyRate = 3;
        KeyRichBuff.SetActive(false);
    }

    private IEnumerator DrillOilC()
    {
        isDrillOil = true;
        DrillOilBuff.SetActive(true);
        yield return WS60;
        isDrillOil = false;
        DrillOilBuff.SetActive(false);
    }

    /// <summary>
    /// Restarts all three countdowns from their stored ad times.
    /// </summary>
    public void CoolTimeInit()
    {
        CoolTimeStart(0);
        CoolTimeStart(1);
        CoolTimeStart(2);
    }

    public void CoolTimeCStop()
    {
        for (int i = 0; i < 3; i++)
        {
            if (ADCoolCC[i] != null)
            {
                StopCoroutine(ADCoolCC[i]);
                ADCoolCC[i] = null;
            }
        }
    }

    private DateTime ADTime(int k)
    {
        if (k == 0)
        {
            return DataM.Instance.GTD.ADTimeFreeKey;
        }
        else if (k == 1)
        {
            return DataM.Instance.GTD.ADTimeKeyBox;
        }
        // Any slot other than 0 or 1 reads the DigUp time.
        return DataM.Instance.GTD.ADTimeDigUp;
    }

    private void CoolTimeStart(int k)
    {
        if (ADCoolCC[k] != null)
        {
            StopCoroutine(ADCoolCC[k]);
        }
        // Five-minute cooldown: an ad 120 seconds ago gives 180 seconds, and 300 seconds or more
        // gives 0, which re-enables the button at once.
        int timen = (int)(DateTime.Now - ADTime(k)).TotalSeconds;
        if (timen > 300)
        {
            ADCoolCC[k] = StartCoroutine(ADCoolTimeC(k, 0));
        }
        else
        {
            ADCoolCC[k] = StartCoroutine(ADCoolTimeC(k, 300 - timen));
        }
    }

    private IEnumerator ADCoolTimeC(int k, int timen)
    {
        Button btn = FreeKeyButton;
        Text txt = FreeKeyCoolText;
        if (k == 1)
        {
            btn = KeyRichButton;
            txt = KeyRichCoolText;
        }
        else if (k == 2)
        {
            btn = DrillOilButton;
            txt = DrillOilCoolText;
        }
        // Disables the Button component rather than hiding it, so the button stays visible.
        btn.enabled = false;
        txt.gameObject.SetActive(true);
        int n = timen;
        // Counts down once per second, showing timen - 1 down to 0: 3 shows 2s, 1s, 0s. With 0 the
        // loop is skipped and the button is enabled in the same call.
        for (int i = 0; i < timen; i++)
        {
            n--;
            txt.text = string.Format("{0}s", n);
            yield return WS1;
        }
        btn.enabled = true;
        txt.gameObject.SetActive(false);
    }

    /// <summary>
    /// Exchanges in this group: 50 rubies for 400 keys, 200 keys for 10 rubies, 100 keys for one
    /// royal key object, 3 royal keys for 1 ruby.
    /// </summary>
    public void BtnChangeKey400()
    {
        if (RubyNumAnti < 50)
        {
            WarningTextNoRuby();
            return;
        }
        RubyUpdata(-50);
        KeyUpdata(400);
    }

    public void BtnChangeRuby10()
    {
        if (KeyNumAnti < 200)
        {
            WarningTextNoKey();
            return;
        }
        KeyUpdata(-200);
        RubyUpdata(10);
    }

    public void BtnChangeRoyalKey()
    {
        if (KeyNumAnti < 100)
        {
            WarningTextNoKey();
            return;
        }
        KeyUpdata(-100);
        Instantiate(RoyalKey, Vector3.zero, Quaternion.identity);
    }

    public void BtnChangeRuby()
    {
        if (RoyalKeyNumAnti < 3)
        {
            WarningTextLang("희귀 열쇠가 부족합니다.", "No enough Rare keys.", "Недостаточно редких ключей.");
            return;
        }
        RoyalKeyUpdata(-3);
        RubyUpdata(1);
    }

    public void BtnChangeKey1()
    {
        ChangeBoxPiece(10, 1);
    }

    public void BtnChangeKey10()
    {
        ChangeBoxPiece(40, 10);
    }

    public void BtnChangeKey100()
    {
        ChangeBoxPiece(300, 100);
    }

    /// <summary>
    /// Box-piece rates: 10 pieces for 1 key, 40 for 10, 300 for 100.
    /// </summary>
    private void ChangeBoxPiece(int piece, int key)
    {
        if (HasBoxPiece < piece)
        {
            WarningTextLang("중복 수집품이 부족합니다.", "No enough empty boxes.", "Недостаточно пустых коробок.");
            return;
        }
        HasBoxPieceUpdate(-piece);
        KeyUpdata(key);
    }

    // 이벤트, 종료, 미니게임
    [Header("OTHER")]
    public GameObject EventPanel;
    public GameObject ExitPanel;
    public Text ExitText;

    public void BtnEvent(int n)
    {
        // Each event number pays 100 rubies once; button 3 records "ED3" and later presses warn.
        if (PlayerPrefs.GetInt("ED" + n, 0) == 0)
        {
            RubyUpdata(100);
            PlayerPrefs.SetInt("ED" + n, 1);
            PlayerPrefs.Save();
        }
        else
        {
            WarningTextLang("이미 받았습니다.", "Already received.", "Уже получено.");
        }
    }

    public void BtnEventOpen()
    {
        EventPanel.SetActive(true);
    }

    public void BtnEventClose()
    {
        EventPanel.SetActive(false);
    }

    public void BtnExitOk()
    {
        Application.Quit();
    }

    public void BtnExitCancel()
    {
        ExitPanel.SetActive(false);
    }

    public void BtnMiniGame()
    {
        // Loads "mini", the scene built by Scenes.Mini.
        SceneManager.LoadScene("mini");
    }

    [Header("ANY")]
    public Image warningImage;
    public Text warningText;
    private Coroutine WarningC;
    /// <summary>
    /// 0.6 seconds, shared by the warning and critical-text coroutines.
    /// </summary>
    WaitForSeconds WS05 = new WaitForSeconds(0.6f);

    public void WarningText(string str)
    {
        warningText.text = str;
        warningImage.gameObject.SetActive(true);
        // Restarting the hide timer lets the newest message stay for the full 0.6 seconds.
        if (WarningC != null)
        {
            StopCoroutine(WarningC);
        }
        WarningC = StartCoroutine(WarningTextC());
    }

    private IEnumerator WarningTextC()
    {
        yield return WS05;
        warningImage.gameObject.SetActive(false);
    }

    private void WarningTextNoRuby()
    {
        WarningTextLang("루비가 부족합니다.", "No enough Ruby", "Не хватает Ruby");
    }

    private void WarningTextNoKey()
    {
        WarningTextLang("열쇠가 부족합니다.", "No enough keys.", "Недостаточно ключей.");
    }

    private void WarningTextLang(string kr, string en, string rs)
    {
        // Language values 1, 0 and 2 choose the message; any other value shows nothing.
        if (LanguageM.Instance.isKorean == 1)
        {
            WarningText(kr);
        }
        else if (LanguageM.Instance.isKorean == 0)
        {
            WarningText(en);
        }
        else if (LanguageM.Instance.isKorean == 2)
        {
            WarningText(rs);
        }
    }
}
