/*
 * Registers a static instance that persists across scenes and makes sure the EasyMobile runtime is
 * initialized; Start and Update are empty, so it holds no ad state of its own.
 */
using UnityEngine;

using GoogleMobileAds.Api;
using EasyMobile;

public class LOGOADreward : MonoBehaviour
{

    #region 광고 보상형===============================================

    //==============================
    // 인스턴스에 접근하기 위한 프로퍼티(정적 변수는 프로그램 내에 단 한개)
    static LOGOADreward _instance = null;

    public static LOGOADreward Instance
    {
        get
        {
            if (_instance == null)
            {
                Debug.Log("LOGOADreward == null");
            }
            return _instance;
        }
    }


    //=================================
    private void Awake()
    {
        _instance = this;
        // The object is kept across scene loads, so the instance set in Awake stays reachable
        // after the scene changes.
        DontDestroyOnLoad(this.gameObject);

        if (!RuntimeManager.IsInitialized())
        {
            RuntimeManager.Init();
        }
    }

    private void Start()
    {
        
    }

    
    private void Update()
    {
        
    }

    #endregion
}
