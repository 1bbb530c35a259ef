/*
 * Reports stage scores to leaderboards and opens the leaderboard UI through Unity's Social API,
 * starting sign-in when needed. Btn_GoogleLogin shows the user name on success and posts the
 * current stage to the first board; on failure it shows a localized message.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.SavedGame;
using UnityEngine;
using UnityEngine.UI;

public class GPGSM : MonoBehaviour
{

    public Text txtID;

    static GPGSM _instance = null;
    
    public static GPGSM Instance
    {
        get
        {
            if (_instance == null)
            {
                Debug.Log("GPGSM == null");
            }
            return _instance;
        }
    }

    void Awake()
    {
        // Each new instance overwrites the singleton; no duplicate check is made.
        _instance = this;
    }

    void Start()
    {
        txtID.text = Social.localUser.userName;
    }

    public void ReaderBoardMiniScore(int n)
    {
        // The callback ignores success, so a failed report is dropped silently.
        Social.ReportScore(n, "LEADERBOARD_MINI_ID", success =>
        {
        });
    }

    public void ReaderBoardMini1Score(int n)
    {
        Social.ReportScore(n, "LEADERBOARD_MINI1_ID", success =>
        {
        });
    }

    public void ReaderBoardMini3Score(int n)
    {
        Social.ReportScore(n, "LEADERBOARD_MINI3_ID", success =>
        {
        });
    }

    public void Btn_ReaderBoardShow()
    {
        // Sign-in is only started here, not awaited, so the UI call runs right after it.
        if (!Social.localUser.authenticated) Btn_GoogleLogin();
        Social.ShowLeaderboardUI();
    }
    public void Btn_ReaderBoardShowMini1()
    {
        if (!Social.localUser.authenticated) Btn_GoogleLogin();
        Social.ShowLeaderboardUI(); //원래는 구글에서 ID를 넘겨줌 지금은 그냥 유니티 기본 리더보드로 넘김.
    }
    public void Btn_ReaderBoardShowMini3()
    {
        if (!Social.localUser.authenticated) Btn_GoogleLogin();
        Social.ShowLeaderboardUI(); //원래는 구글에서 ID를 넘겨줌 지금은 그냥 유니티 기본 리더보드로 넘김.
    }

    public void Btn_GoogleLogin()
    {
        Social.localUser.Authenticate((bool result) =>
        {
            if (result)
            {
                txtID.text = Social.localUser.userName;
                ReaderBoardMiniScore(MGM.Instance.StageNum);
            }
            else
            {
                // isKorean picks the language: 1 gives Korean, 2 gives Russian and any other value
                // gives English. The same text goes to the warning and the name label.
                if (LanguageMini.Instance.isKorean == 1)
                {
                    MGM.Instance.WarningText("구글 로그인 실패");
                    txtID.text = "구글로그인실패";
                }
                else if (LanguageMini.Instance.isKorean == 2)
                {
                    MGM.Instance.WarningText("Ошибка входа в Google");
                    txtID.text = "Ошибка входа в Google";
                }

                else
                {
                    MGM.Instance.WarningText("Google login failed");
                    txtID.text = "Google login failed";
                }
            }
        });
    }
}
