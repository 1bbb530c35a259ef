/*
 * Singleton controller for the side menu. It slides the menu canvas in and out, switches between
 * the drill, item, quest, shop and setting panels, and handles settings such as sound, coupons,
 * sharing and cloud save. Most work is handed to other singletons (GM, DataM, SoundM, QuestM).
 * Text is picked by LanguageM.Instance.isKorean: 1 is Korean, 0 English, 2 Russian. The cloud
 * methods only update the status popup's text, buttons and cooldown; CloudLogin, CloudSave,
 * CloudLoad, CloudSaveDone, CloudSaveFail and CloudNoData are public entry points for reporting
 * progress.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using System.Globalization;

public class MenuM : MonoBehaviour {
	private static MenuM _instance = null;

	/// <summary>
	/// Returns whatever Awake last stored. Before any Awake has run, it logs and returns null.
	/// </summary>
	public static MenuM Instance {
		get {
			if (_instance == null) {
				Debug.Log ("GM == null");
			};
			return _instance;
		}
	}
	public GameObject DrillPanel;
	public GameObject ItemPanel;
	public GameObject QuestPanel;
	public GameObject ShopPanel;
	public GameObject SettingPanel;
	public Canvas MenuCanvas;
	/// <summary>
	/// True while the menu is open; MenuBtn decides between opening and closing from this flag.
	/// </summary>
	public bool isMenuClick;

	public Image ItemSelectPanel;
	public Image ItemSelectImage;
	public Text ItemSelectText;
	public Image ItemRoyalSelectPanel;
	public Image ItemRoyalSelectImage;
	public Text ItemRoyalSelectText;
	public GameObject basicPanel;
	public GameObject royalPanel;

	public Text SettingSoundText;
	/// <summary>
	/// Mirrors PlayerPrefs key "SOF": 1 is on, 0 is off, and 1 is the default when the key is
	/// absent.
	/// </summary>
	private int isSound;

	public Image CouponImage;
	public InputField CouponInputField;
	private string GetCoupon;
	public GameObject RubyObj;
	/// <summary>
	/// Scratch spawn coordinates shared by both ruby-burst coroutines.
	/// </summary>
	private float x;
	private float y;
	/// <summary>
	/// These yield objects are cached so loops that yield every frame or every second reuse one
	/// instance.
	/// </summary>
	private WaitForEndOfFrame WF = new WaitForEndOfFrame ();

	public Image UpdateImage;

	public GameObject CloudImage;
	public GameObject CloudLoadImage;
	public Text CloudLoadText;
	public GameObject CloudLoadOkButton;
	public GameObject CloudLoadCLButton;

	/// <summary>
	/// Handle of the running cooldown countdown, kept so BtnCloudImageClose can stop that exact
	/// coroutine.
	/// </summary>
	Coroutine CloudSaveTimeCC;
	public Button CloudSaveButton;
	public GameObject CloudSaveTimeImage;
	public Text CloudSaveTimeText;
	/// <summary>
	/// Seconds left before another cloud save is allowed; saves are spaced 1000 seconds apart.
	/// </summary>
	int CloudSaveTimeN;
	WaitForSeconds WS1 = new WaitForSeconds(1);

	public Image PlayImage;
	public GameObject PlayContentKR;
	public GameObject PlayContentEN;

	public Text InApp100;
	public Text InApp1000;
	public Text InApp10000;
  private void Awake()
  {
    _instance = this;
  }
	void Start () {
		// The Korean culture's "c" format renders these prices with the Korean currency symbol and
		// digit grouping.
		NumberFormatInfo f = new CultureInfo("ko-KR", false ).NumberFormat;
		InApp100.text = 1100.ToString("c",f); //1000 + 100
		InApp1000.text = 5500.ToString ("c", f); //5000 + 500
		InApp10000.text = 11000.ToString ("c", f); //10000 + 1000

		//SettingSoundText
		isSound = PlayerPrefs.GetInt ("SOF", 1);
		// The stored sound state is applied at startup so the label and SoundM match the saved
		// value.
		if (isSound == 0) {
			SettingSoundText.text = "[ OFF ]";
			SoundM.Instance.SoundOFF ();
		}else{
			SettingSoundText.text = "[ ON ]";
			SoundM.Instance.SoundON ();
		}

	}
	public void MenuBtn(){
		// Opening first cancels a pending MenuFalseC; otherwise a close begun under 0.5 s earlier
		// would deactivate the canvas just after it reappears.
		if (!isMenuClick) {
			StopCoroutine ("MenuFalseC");
			System.GC.Collect ();
			MenuCanvas.gameObject.SetActive (true);
			// Every opening resets the menu to the drill panel.
			btnDrill ();
			isMenuClick = true;
			MenuCanvas.transform.DOMove (new Vector3 (0f, 0, 0), 0.5f).SetEase (Ease.OutBounce);
		} else {
			isMenuClick = false;
			// The canvas is deactivated only after a 0.5 s delay, matching the length of the
			// slide-out tween.
			StartCoroutine ("MenuFalseC");
			MenuCanvas.transform.DOMove (new Vector3 (6.5f, 0, 0), 0.5f).SetEase (Ease.OutBounce);
			GM.Instance.CoolTimeCStop ();
		}
	}
	IEnumerator MenuFalseC(){
		yield return new WaitForSeconds (0.5f);
		MenuCanvas.gameObject.SetActive (false);
	}
	/// <summary>
	/// Each panel button activates its own panel and deactivates the other four, so exactly one of
	/// the five panels is visible.
	/// </summary>
	public void btnDrill(){
		DrillPanel.SetActive (true);
		ItemPanel.SetActive (false);
		QuestPanel.SetActive (false);
		ShopPanel.SetActive (false);
		SettingPanel.SetActive (false);
	}
	public void btnItem(){
		DrillPanel.SetActive (false);
		ItemPanel.SetActive (true);
		QuestPanel.SetActive (false);
		ShopPanel.SetActive (false);
		SettingPanel.SetActive (false);
		BtnBasicPanel ();
	}
	public void btnQuest(){
		DrillPanel.SetActive (false);
		ItemPanel.SetActive (false);
		QuestPanel.SetActive (true);
		ShopPanel.SetActive (false);
		SettingPanel.SetActive (false);
		// The quest panel refreshes its contents through QuestM every time it is shown.
		QuestM.Instance.QuestInit ();
	}
	public void btnShop(){
		DrillPanel.SetActive (false);
		ItemPanel.SetActive (false);
		QuestPanel.SetActive (false);
		ShopPanel.SetActive (true);
		SettingPanel.SetActive (false);
		GM.Instance.CoolTimeInit ();
	}
	public void btnSetting(){
		DrillPanel.SetActive (false);
		ItemPanel.SetActive (false);
		QuestPanel.SetActive (false);
		ShopPanel.SetActive (false);
		SettingPanel.SetActive (true);
	}
	public void BtnItemSelect(int n){
		// Items not yet owned are ignored and no popup opens.
		if (!DataM.Instance.isItem [n]) {
			return;
		}
		ItemSelectPanel.gameObject.SetActive (true);
		ItemSelectImage.sprite = DataM.Instance.ItemSprite [n];
		// For any other isKorean value, the name text keeps whatever it showed before.
		if (LanguageM.Instance.isKorean == 1) {
			ItemSelectText.text = DataM.Instance.ItemName [n];
		} else if (LanguageM.Instance.isKorean == 0) {
			ItemSelectText.text = DataM.Instance.ItemNameEN [n];
		} else if (LanguageM.Instance.isKorean == 2) {
			ItemSelectText.text = DataM.Instance.ItemNameRS [n];
		}
	}
	public void BtnItemSelectOk(){
		ItemSelectPanel.gameObject.SetActive (false);
	}
	public void BtnItemRoyalSelect(int n){
		// Royal item n belongs to drill type n + 17, so n 0 maps to drill 17. If that drill is
		// already reached (n + 17 at most DrillTypeMax), the warning names it; otherwise the item
		// is reported as not yet obtainable. No popup opens in either case.
		if (!DataM.Instance.isItemRoyal [n]) {
			if (n + 17 <= GM.Instance.DrillTypeMax) {
				if (LanguageM.Instance.isKorean == 1) {
					GM.Instance.WarningText (DataM.Instance.DrillName [n + 17] + "로 얻을 수 있습니다.");
				} else if (LanguageM.Instance.isKorean == 0) {
					GM.Instance.WarningText ("You can get by " + DataM.Instance.DrillNameEN [n + 17]);
				} else if (LanguageM.Instance.isKorean == 2) {
					GM.Instance.WarningText ("Вы можете получить от " + DataM.Instance.DrillNameEN [n + 17]);
				}
			} else {
				if (LanguageM.Instance.isKorean == 1) {
					GM.Instance.WarningText ("아직 얻을 수 없습니다.");
				} else if (LanguageM.Instance.isKorean == 0) {
					GM.Instance.WarningText ("You can't get it yet.");
				} else if (LanguageM.Instance.isKorean == 2) {
					GM.Instance.WarningText ("Вы еще не можете это сделать.");
				}
			}
			return;
		}
		ItemRoyalSelectPanel.gameObject.SetActive (true);
		ItemRoyalSelectImage.sprite = DataM.Instance.ItemRoyalSprite [n];
		if (LanguageM.Instance.isKorean == 1) {
			ItemRoyalSelectText.text = DataM.Instance.ItemRoyalName [n];
		} else if (LanguageM.Instance.isKorean == 0) {
			ItemRoyalSelectText.text = DataM.Instance.ItemRoyalNameEN [n];
		} else if (LanguageM.Instance.isKorean == 2) {
			ItemRoyalSelectText.text = DataM.Instance.ItemRoyalNameRS [n];
		}
	}
	public void BtnItemRoyalSelectOk(){
		ItemRoyalSelectPanel.gameObject.SetActive (false);
	}
	public void BtnBasicPanel(){
		basicPanel.SetActive (true);
		royalPanel.SetActive (false);
	}
	public void BtnRoyalPanel(){
		// With DrillTypeMax at 16 or below, a warning is shown, but the switch below still runs,
		// so the royal panel opens either way.
		if (GM.Instance.DrillTypeMax <= 16) {
			if (LanguageM.Instance.isKorean == 1){
				GM.Instance.WarningText ("방패 드릴부터 얻을 수 있습니다.");
			} else if (LanguageM.Instance.isKorean == 0) {
				GM.Instance.WarningText ("You can get it from the Shield Drill.");
			} else if (LanguageM.Instance.isKorean == 2) {
				GM.Instance.WarningText ("Вы можете получить его от Щит бура");
			}
		}
		basicPanel.SetActive (false);
		royalPanel.SetActive (true);
	}

  	//세팅 버튼
  public void BtnSetting_Sound(){
		// Each toggle updates the label, SoundM and the saved "SOF" value together.
		// PlayerPrefs.Save writes the value right away.
		if (isSound == 1) {
			SettingSoundText.text = "[ OFF ]";
			SoundM.Instance.SoundOFF ();
			isSound = 0;
			PlayerPrefs.SetInt ("SOF", isSound);
			PlayerPrefs.Save ();
		} else {
			SettingSoundText.text = "[ ON ]";
			SoundM.Instance.SoundON ();
			isSound = 1;
			PlayerPrefs.SetInt ("SOF", isSound);
			PlayerPrefs.Save ();
		}
	}
	public void BtnSetting_Background(){
		BackgroundCtrl.Instance.BackIdxChange ();
	}
	public void BtnSetting_BackBGM(){
		BackBGM.Instance.BgmChange ();
	}
	public void BtnSetting_Coupon(){
		CouponImage.gameObject.SetActive (true);
	}
	public void btnCouponOk(){
		GetCoupon = CouponInputField.text;
		// Each coupon can be used once: its DataM flag must still be 0, and it is then set to 1
		// both in DataM and in storage. The first two codes are stored through
		// EncryptedPlayerPrefs, the third through PlayerPrefs with an explicit Save. An unknown or
		// already used code shows a warning and leaves the popup open.
		if (GetCoupon.Equals ("drilldrill") && DataM.Instance.isCoupon_drilldrill == 0) {
			EncryptedPlayerPrefs.SetInt ("CP1", 1);
			DataM.Instance.isCoupon_drilldrill = 1;
			StartCoroutine (CouponRuby100 ());
			CouponImage.gameObject.SetActive (false);
		} else if (GetCoupon.Equals ("indies777") && DataM.Instance.isCoupon_indies777 == 0) {
			EncryptedPlayerPrefs.SetInt ("CP2", 1);
			DataM.Instance.isCoupon_indies777 = 1;
			StartCoroutine (CouponRuby100 ());
			CouponImage.gameObject.SetActive (false);
		} else if (GetCoupon.Equals ("newschool") && DataM.Instance.isCoupon_newSchool == 0) {
			PlayerPrefs.SetInt ("CP3", 1);
			PlayerPrefs.Save ();
			DataM.Instance.isCoupon_newSchool = 1;
			StartCoroutine (CouponRuby100 ());
			CouponImage.gameObject.SetActive (false);
		}else {
			if (LanguageM.Instance.isKorean == 1) {
				GM.Instance.WarningText ("이미 사용하거나\n올바르지 않은 쿠폰입니다");
			} else {
				GM.Instance.WarningText ("Coupon already \nin use or not valid");
			} 
		}
		// The input field is cleared whatever the outcome.
		CouponInputField.text = string.Empty;
	}
	public void btnCouponCl(){
		CouponImage.gameObject.SetActive (false);
		CouponInputField.text = string.Empty;
	}
	/// <summary>
	/// Spawns 30 ruby effects, one per frame, at random points in the square from -1 to 1. After
	/// one more second it credits 100 rubies through GM.
	/// </summary>
	IEnumerator CouponRuby100(){
		for (int i = 0; i < 30; i++) {
			x = Random.Range (-1f, 1f);
			y = Random.Range (-1f, 1f);
			yield return WF;
			Instantiate (RubyObj, new Vector3 (x, y, 0), Quaternion.identity);
		}
		yield return new WaitForSeconds (1f);
		GM.Instance.RubyUpdata (100);
	}
	/// <summary>
	/// Same burst as CouponRuby100, but with n effects and n rubies credited.
	/// </summary>
	IEnumerator QuestRuby(int n){
		for (int i = 0; i < n; i++) {
			x = Random.Range (-1f, 1f);
			y = Random.Range (-1f, 1f);
			yield return WF;
			Instantiate (RubyObj, new Vector3 (x, y, 0), Quaternion.identity);
		}
		yield return new WaitForSeconds (1f);
		GM.Instance.RubyUpdata (n);
	}
	public void BtnSetting_Cafe(){
		Application.OpenURL("http://cafe.naver.com/minevik");
	}
	public void BtnSetting_PrivacyPolicy(){
		Application.OpenURL("https://cafe.naver.com/minevik/3");
	}
	public void BtnSetting_Share(){
		ShareM s = new ShareM ();
		s.shareText ("드릴키우기", "노가다와 운빨의 운명적인 만남! ^3^ 당신의 운은 어디까지인가!!\n https://play.google.com/store/apps/details?id=com.minevik.drill");
	}
	public void BtnSetting_Update(){
		UpdateImage.gameObject.SetActive (true);
	}
	public void BtnUpdateImageOK(){
		UpdateImage.gameObject.SetActive (false);
	}

	public void BtnSetting_Cloud(){
		CloudImage.SetActive (true);
		// Opening the cloud popup immediately starts the save-cooldown display.
		CloudSaveTimeInit ();
	}
	public void BtnCloudImageClose(){
		// The countdown runs on this object, not on the popup, so it keeps running after the popup
		// is hidden unless it is stopped here; the next open starts a new one.
		if (CloudSaveTimeCC != null) {
			StopCoroutine (CloudSaveTimeCC);
		}
		CloudImage.SetActive (false);
	}
	public void BtnCloudSave(){
		CloudLoadImage.SetActive (true);
	}
	public void CloudSaveDone(){
		CloudLoadText.text = "Success.\n저장 성공";
		CloudSaveTimeImage.SetActive (true);
		// Stamping the save time before starting the countdown makes it start from a full 1000
		// seconds. CloudPopC is stopped and restarted by name so its 3-second close timer begins
		// again.
		DataM.Instance.SetCloudTime (System.DateTime.Now);
		CloudSaveTimeCC = StartCoroutine (CloudSaveTimeC (1000));
		StopCoroutine ("CloudPopC");
		StartCoroutine ("CloudPopC");
	}
	public void CloudLogin(){
		CloudLoadText.text = "LOGIN....\n로그인 중...";
		CloudLoadOkButton.SetActive (false);
		CloudLoadCLButton.SetActive (false);
	}
	public void CloudSave(){
		CloudLoadText.text = "SAVE....\n저장 중...";
		CloudLoadOkButton.SetActive (false);
		CloudLoadCLButton.SetActive (false);
	}
	public void CloudLoad(){
		CloudLoadText.text = "Loading....\n로딩 중...";
		CloudLoadOkButton.SetActive (false);
		CloudLoadCLButton.SetActive (false);
	}
	void CloudSaveTimeInit(){
		// Seconds since the last cloud save. Above 1000, the countdown starts at 0 and the button
		// is re-enabled at once; otherwise it starts with the remainder, so a save made 250 s ago
		// leaves 750.
		CloudSaveTimeN = (int)(System.DateTime.Now - DataM.Instance.GTD.CloudTime).TotalSeconds;
		if(CloudSaveTimeN > 1000){
			CloudSaveTimeCC = StartCoroutine (CloudSaveTimeC (0));
		}else{
			CloudSaveTimeCC = StartCoroutine (CloudSaveTimeC (1000 - CloudSaveTimeN));
		}
	}
	/// <summary>
	/// Disables the save button component and shows the timer. Each second the remaining time is
	/// recomputed from the stored CloudTime instead of being decremented, so pauses or slow frames
	/// do not throw it off. A start value of 0 skips the loop entirely.
	/// </summary>
	IEnumerator CloudSaveTimeC(int timen){
		CloudSaveButton.enabled = false;
		CloudSaveTimeImage.SetActive (true);
		CloudSaveTimeN = timen;
		while (CloudSaveTimeN > 0) {
			CloudSaveTimeN =  1000 - (int)(System.DateTime.Now - DataM.Instance.GTD.CloudTime).TotalSeconds;
			CloudSaveTimeText.text = string.Format ("{0}s", CloudSaveTimeN);
			yield return WS1;
		}
		CloudSaveButton.enabled = true;
		CloudSaveTimeImage.SetActive (false);
	}
	public void CloudSaveFail(){
		CloudLoadText.text = "Fail.\n저장 실패";
		StopCoroutine ("CloudPopC");
		StartCoroutine ("CloudPopC");
	}
	/// <summary>
	/// Only shows the warning that the game closes after loading, plus the confirm and cancel
	/// buttons; BtnCloudLoadOk itself just changes the text and hides both buttons.
	/// </summary>
	public void BtnCloudLoad(){
		CloudLoadImage.SetActive (true);
		if (LanguageM.Instance.isKorean == 1) {
			CloudLoadText.text = "데이터 로딩이 완료되면 게임이 종료됩니다. 재시작해주세요.";
		} else {
			CloudLoadText.text = "When the data loading is completed, the game ends. Please restart.";
		}
		CloudLoadOkButton.SetActive (true);
		CloudLoadCLButton.SetActive (true);
	}
	public void BtnCloudLoadOk () {
		CloudLoadText.text = "Loading...\n로딩 중...";
		CloudLoadOkButton.SetActive (false);
		CloudLoadCLButton.SetActive (false);
	}
	public void BtnCloudLoadCL(){
		CloudLoadImage.SetActive (false);
	}
	public void CloudNoData(){
		CloudLoadText.text = "Fail\n로드 실패.";
		StopCoroutine ("CloudPopC");
		StartCoroutine ("CloudPopC");
	}
	/// <summary>
	/// Closes the status popup three seconds after the latest result message. Callers stop it by
	/// name first, so repeated results restart the delay instead of stacking timers.
	/// </summary>
	IEnumerator CloudPopC(){
		yield return new WaitForSeconds (3.0f);
		CloudLoadImage.SetActive (false);
	}

	public void BtnSetting_PlayImage(){
		PlayImage.gameObject.SetActive (true);
		// Any non-Korean setting, including Russian, shows the English guide.
		if (LanguageM.Instance.isKorean == 1) {
			PlayContentKR.SetActive (true);
			PlayContentEN.SetActive (false);
		} else {
			PlayContentKR.SetActive (false);
			PlayContentEN.SetActive (true);

		}
	}
	public void BtnUpdatePlayImageOK(){
		PlayImage.gameObject.SetActive (false);
	}

	//상점 버튼
	public void BtnRuby100(){
		// The shop buttons only credit rubies here: 100, 600 and 1300. The largest also calls
		// DataM.IsAdmobRemove.
		GM.Instance.RubyUpdata (100);
	}
	public void BtnRuby1000(){
		GM.Instance.RubyUpdata (600);
	}
	public void BtnRuby10000(){
		GM.Instance.RubyUpdata (1300);
		DataM.Instance.IsAdmobRemove ();
	}

	public void BtnRubyFail(){
	}
}
