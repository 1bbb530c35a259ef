/*
 * Drives a three-theme digging background. The theme index is kept in EncryptedPlayerPrefs under
 * "NowB" and selects the first-screen sprite plus the single active QuadBack, whose QuadBackCtrl
 * scrolls the far layer. While GM.isDrillDig is set, each move press tweens the first backdrop and
 * three hole objects up by 0.5 over 0.1 s. The first backdrop is hidden once it passes y 15, and
 * holes are recycled so one is always coming up from below. Awake sets the encryption keys before
 * Start reads the saved theme.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class BackgroundCtrl : MonoBehaviour
{
    public int BackIdx;
    private string[] BackName;
    public GameObject FirstBack;
    private SpriteRenderer sr;

    public GameObject[] QuadBack;
    private QuadBackCtrl QuadBackInst;
    public Sprite[] BGFirst;

    public GameObject[] Hole;
    private int NowHole;

    private float Y0;
    private float H0;
    private float H1;
    private float H2;
    public Text BackNameText;

    private int BackIdxMAX = 2;

    static BackgroundCtrl _instance = null;
    static public BackgroundCtrl Instance
    {
        get
        {
            if (_instance == null)
            {
                Debug.Log("BackgroundCtrl == null");
            }
            return _instance;
        }
    }

    private void Awake()
    {
        _instance = this;
        // The keys are set in Awake so they are in place before Start calls
        // EncryptedPlayerPrefs.GetInt.
        EncryptedPlayerPrefs.keys = new string[3];
        EncryptedPlayerPrefs.keys[0] = "KEY_PLACEHOLDER_1";
        EncryptedPlayerPrefs.keys[1] = "KEY_PLACEHOLDER_2";
        EncryptedPlayerPrefs.keys[2] = "KEY_PLACEHOLDER_3";
    }

    void Start()
    {
        sr = FirstBack.GetComponent<SpriteRenderer>();
        // BackName, BGFirst and QuadBack are all indexed by BackIdx, so each needs at least
        // BackIdxMAX + 1 = 3 entries.
        BackName= new string[] { "하늘 땅", "바닷 속", "광 산" };
        BackIdx = EncryptedPlayerPrefs.GetInt("NowB", 0);
        // BackChange must run first because it assigns QuadBackInst, which btnBackInit uses.
        BackChange();
        btnBackInit();
        HoleInit();
    }

    public void BackIdxChange()
    {
        BackIdx++;
        // With BackIdxMAX at 2, the index cycles 0, 1, 2, 0.
        if (BackIdx > BackIdxMAX)
            BackIdx = 0;
        EncryptedPlayerPrefs.SetInt("NowB", BackIdx);
        BackChange();
        btnBackInit();
    }

    public void BackChange()
    {
        BackNameText.text = "[" + BackName[BackIdx] + "]";
        sr.sprite = BGFirst[BackIdx];
        // All three are switched off before the chosen one is switched on, so only one QuadBack
        // stays active.
        QuadBack[0].SetActive(false);
        QuadBack[1].SetActive(false);
        QuadBack[2].SetActive(false);
        QuadBack[BackIdx].SetActive(true);
        QuadBackInst = QuadBack[BackIdx].GetComponent<QuadBackCtrl>();
    }

    public void btnBackMove()
    {
        if(GM.isDrillDig)
        {
            // Y0 holds the accumulated tween target. DOKill stops the running tween, so rapid
            // presses retarget from the current position; after three presses Y0 is 1.5.
            Y0 += 0.5f;
            FirstBack.transform.DOKill();
            FirstBack.transform.DOMove(new Vector3(0, Y0, 0), 0.1f).SetEase(Ease.InQuad);
            // This reads the current position, not Y0, so while the tween is running the backdrop
            // is hidden only after it has actually moved past 15.
            if (FirstBack.activeSelf)
                if (FirstBack.transform.position.y > 15)
                    FirstBack.SetActive(false);
            QuadBackInst.BackgroundMove();
            HoleReturn();
            HoleMove();
        }
    }

    /// <summary>
    /// Same as btnBackMove, except the quad layer uses BackgroundMove10. The backdrop and holes
    /// still move by 0.5.
    /// </summary>
    public void btnBackMove10()
    {
        if (GM.isDrillDig)
        {
            Y0 += 0.5f;
            FirstBack.transform.DOKill();
            FirstBack.transform.DOMove(new Vector3(0, Y0, 0), 0.1f).SetEase(Ease.InQuad);
            if (FirstBack.activeSelf)
                if (FirstBack.transform.position.y > 15)
                    FirstBack.SetActive(false);
            QuadBackInst.BackgroundMove10();
            HoleReturn();
            HoleMove();
        }
    }

    public void btnBackInit()
    {
        FirstBack.SetActive(true);
        // Resets the first backdrop and its target to the origin so later moves count from 0.
        FirstBack.transform.position = new Vector3(0, 0, 0);
        Y0 = 0;
        QuadBack[BackIdx].SetActive(true);
        QuadBackInst.BackgroundInit();
        HoleInit();
    }

    private void HoleInit()
    {
        // The holes start at -4.5, -20 and -40. H0 to H2 mirror these targets because HoleMove
        // tweens toward the fields and never reads positions back.
        NowHole = 0;
        Hole[0].SetActive(true);
        Hole[0].transform.position = new Vector3(0, -4.5f, 0);
        Hole[1].transform.position = new Vector3(0, -20, 0);
        Hole[2].transform.position = new Vector3(0, -40, 0);
        H0 = -4.5f;
        H1 = -20;
        H2 = -40;
    }

    private void HoleMove()
    {
        // Each hole target rises 0.5 per press. Unlike FirstBack, no DOKill is called, so a new
        // tween is started on top of any tween still running.
        H0 += 0.5f;   H1 += 0.5f;   H2 += 0.5f;
        Hole[0].transform.DOMove(new Vector3(0, H0, 0), 0.1f).SetEase(Ease.InQuad);
        Hole[1].transform.DOMove(new Vector3(0, H1, 0), 0.1f).SetEase(Ease.InQuad);
        Hole[2].transform.DOMove(new Vector3(0, H2, 0), 0.1f).SetEase(Ease.InQuad);
    }

    private void HoleReturn()
    {
        // When the current hole passes y 4, the next hole jumps to -4 just below view and becomes
        // current, giving the order 0, 1, 2, 1, 2 and so on. Hole 0 is disabled once hole 2 takes
        // over, so it appears only in the first cycle. Each return allows at most one switch per
        // call.
        if(NowHole == 0)
        {
            if(Hole[0].transform.position.y >= 4)
            {
                NowHole = 1;
                Hole[1].transform.position = new Vector3(0, -4, 0);
                H1 = -4;
                return;
            }
        }
        if (NowHole == 1)
        {
            if (Hole[1].transform.position.y >= 4)
            {
                NowHole = 2;
                Hole[2].transform.position = new Vector3(0, -4, 0);
                H2 = -4;
                Hole[0].SetActive(false);
                return;
            }
        }
        if (NowHole == 2)
        {
            if (Hole[2].transform.position.y >= 4)
            {
                NowHole = 1;
                Hole[1].transform.position = new Vector3(0, -4, 0);
                H1 = -4;
                return;
            }
        }
    }
}
