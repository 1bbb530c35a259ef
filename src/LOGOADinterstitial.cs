/*
 * Shows EasyMobile interstitial ads and hides its own object once one finishes. Awake registers
 * the static instance and initializes the EasyMobile runtime if needed, and Start sets the AdMob
 * consent state. The completion handler stays subscribed while the object is enabled. Deactivating
 * the object from that handler triggers OnDisable, which unsubscribes it.
 */
using UnityEngine;

using GoogleMobileAds.Api;
using EasyMobile;
public class LOGOADinterstitial : MonoBehaviour
{

    #region 함수

    //==============================
    // 인스턴스에 접근하기 위한 프로퍼티(정적 변수는 프로그램 내에 단 한개)
    static LOGOADinterstitial _instance = null;

    public static LOGOADinterstitial Instance
    {
        get
        {
            if (_instance == null)
            {
                Debug.Log("LOGOADinterstitial == null");
            }
            return _instance;
        }
    }


    //=================================

    private void Awake()
    {
        _instance = this;
        if (!RuntimeManager.IsInitialized())
        {
            RuntimeManager.Init();
        }
    }


    void Start()
    {
        //광고 동의 받기 ===============================================
        Advertising.GrantDataPrivacyConsent(AdNetwork.AdMob);
        // As in LOGOAD, revoke comes last, so it sets the consent state that is kept.
        Advertising.RevokeDataPrivacyConsent(AdNetwork.AdMob);
        Advertising.GetDataPrivacyConsent(AdNetwork.AdMob);

        //=============================================================

    }

    void OnEnable()
    {
        // Subscribe to InterstitialAdCompleted event.
        Advertising.InterstitialAdCompleted += InterstitialAdCompletedHandler;
    }

    void InterstitialAdCompletedHandler(InterstitialAdNetwork network, AdLocation location)
    {
        Debug.Log("Interstitial ad has been closed.");
    
        gameObject.SetActive(false);

    }

    void OnDisable()
    {
        // Un-subscribe from InterstitialAdCompleted event.
        Advertising.InterstitialAdCompleted -= InterstitialAdCompletedHandler;
    }

    public void ShowInterstitial()
    {

        // When no interstitial is ready the call does nothing, and no ad is requested here.
        if (Advertising.IsInterstitialAdReady())
        {
                Advertising.ShowInterstitialAd();
        }

     }




    //==================================================================
    #endregion
}
