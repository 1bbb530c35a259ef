/*
 * Manages one AdMob rewarded video for the whole run. Awake registers the static instance, keeps
 * the object across scene loads and initializes the EasyMobile runtime once. Start sets the AdMob
 * consent state, hooks the reward and close events and requests the first ad. Callers check
 * RewardVideoIsLoad before RewardVideoShow. A reward is passed to GM.Instance.RW_admob, and
 * closing the ad requests the next one.
 */
using UnityEngine;

using GoogleMobileAds.Api;
using EasyMobile;


public class LOGOAD : MonoBehaviour
{
    #region 함수

    //=============================
    // 인스턴스에 접근하기 위한 프로퍼티(정적 변수는 프로그램 내에 단 한개)
    static LOGOAD _instance = null;

    public static LOGOAD Instance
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


    //===========================
    private void Awake()
    {
        _instance = this;

        DontDestroyOnLoad(this.gameObject);

        // The check keeps RuntimeManager.Init from running again when another ad component has
        // already initialized the runtime.
        if (!RuntimeManager.IsInitialized())
        {
            RuntimeManager.Init();
        }
    }


    #region 광고 보상형===============================================

    private GoogleMobileAds.Api.RewardBasedVideoAd rewardBasedVideo;



    private void Start()
    {
        
        //광고 동의 받기 ===============================================
        Advertising.GrantDataPrivacyConsent(AdNetwork.AdMob);
        // The three calls run in this order, so the revoke call sets the consent state that
        // remains.
        Advertising.RevokeDataPrivacyConsent(AdNetwork.AdMob);
        Advertising.GetDataPrivacyConsent(AdNetwork.AdMob);

        ////=============================================================


        this.rewardBasedVideo = RewardBasedVideoAd.Instance;

        // Called when the user should be rewarded for interacting with the ad.
        this.rewardBasedVideo.OnAdRewarded -= this.HandleRewardBasedVideoRewarded;
        // Removing before adding leaves exactly one registration of each handler from this object
        // on the shared RewardBasedVideoAd instance.
        this.rewardBasedVideo.OnAdClosed -= this.HandleRewardBasedVideoClosed;
        this.rewardBasedVideo.OnAdRewarded += this.HandleRewardBasedVideoRewarded;
        // Called when the ad is closed.
        this.rewardBasedVideo.OnAdClosed += this.HandleRewardBasedVideoClosed;

        this.RequestRewardBasedVideo();

    }


    private void RequestRewardBasedVideo()
    {
        string adUnitId = "YOUR_ADMOB_REWARDED_AD_UNIT_ID";
        AdRequest request = new AdRequest.Builder()
            .AddTestDevice("SIMULATOR")
            .AddTestDevice("YOUR_TEST_DEVICE_ID")
            .Build();




        this.rewardBasedVideo.LoadAd(request, adUnitId);

    }


    private void HandleRewardBasedVideoRewarded(object sender, Reward args)
    {
        GM.Instance.RW_admob();
    }

    private void HandleRewardBasedVideoClosed(object sender, System.EventArgs args)
    {

        // Reloading on close requests a fresh ad after every viewing, whether or not a reward was
        // given.
        RequestRewardBasedVideo();

    }

    public bool RewardVideoIsLoad()
    {

        return this.rewardBasedVideo.IsLoaded();
    }

    public void RewardVideoShow()
    {
        this.rewardBasedVideo.Show();
    }

    public void RewardVideoShowFail()
    {

    }

    //==================================================================
    #endregion
    #endregion
}
