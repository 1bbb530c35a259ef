using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using GoogleMobileAds.Api;
using EasyMobile;

public class ADM : MonoBehaviour
{
    static public ADM Instance
    {
        get
        {
            if (_instance == null)
            {
                Debug.Log("ADM == null");
            }
            return _instance;
        }
    }
    static ADM _instance = null;

    private void Awake()
    {
        _instance = this;

        DontDestroyOnLoad(this.gameObject);
    if (!RuntimeManager.IsInitialized())
        RuntimeManager.Init();
    }


    private void Start()
    {
        if (DataM.Instance.isAdmob == 0)
            EasyMobile.Advertising.ShowBannerAd(BannerAdPosition.Bottom, BannerAdSize.Banner);
   RequestInterstitial();     
    }
    
    public void bannerViewHide()
    {
      EasyMobile.Advertising.DestroyBannerAd();
    }

    public void ShowInterstitialAds()
    {
        if (DataM.Instance.isAdmob == 1)
            return;
        StopCoroutine("ShowInter");
        StartCoroutine("ShowInter");
    }

    int random;
    public void ShowInterstitialAdsGame()
    {
        if (DataM.Instance.isAdmob == 1)
            return;
        random = Random.Range(0, 7);
        if (random == 0)
        {
            StopCoroutine("ShowInter");
            StartCoroutine("ShowInter");
        }
    }

    public void ReleaseInterstitial()
    {
        if (interstitial != null)
            interstitial.Destroy();
    }

    InterstitialAd interstitial;
    private void RequestInterstitial()
    {
        #if UNITY_EDITOR
            string adUnitId = "unused";   
        #elif UNITY_ANDROID
        string adUnitId = "YOUR_ANDROID_INTERSTITIAL_AD_UNIT_ID";
        #elif UNITY_IOS
            string adUnitId = "YOUR_IOS_INTERSTITIAL_AD_UNIT_ID";   
        #else
        string adUnitId = "unexpected_platform";
        #endif

        if (interstitial == null)
        {
            interstitial = new InterstitialAd(adUnitId);
            interstitial.OnAdClosed += EventInterAdClose; // 닫혔을떄 호출
        }

        AdRequest request = new AdRequest.Builder()
            .AddTestDevice(AdRequest.TestDeviceSimulator)
            .AddTestDevice("YOUR_TEST_DEVICE_ID")
            .Build();

        interstitial.LoadAd(request);
    }

    private IEnumerator ShowInter()
    {
        while (true)
        {
            yield return null;
            if (interstitial.IsLoaded() == false )
                // 광고로드가 아직이라면
                RequestInterstitial(); // 다시 광고로드
            else
            {
                break; // 광고로드가 되면 쇼로 넘어감
            }
        }
        interstitial.Show();
    }

    public void EventInterAdClose(object _sender, System.EventArgs _arg )
    {
        interstitial.Destroy(); // 광고 파괴
        interstitial = null;
        RequestInterstitial(); // 다시 광고로드
    }
}
