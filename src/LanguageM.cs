/*
 * Localizes a fixed set of UI Text labels, plus a choice among three info panels, into Korean,
 * English or Russian, and keeps the choice as an integer code under the PlayerPrefs key "LG".
 * Start calls LanguageInit, which reads the saved code (1 when none is saved) and starts the
 * matching coroutine. Translation instead moves to the next language, starts its coroutine and
 * saves the new code. Each coroutine first swaps fonts through FontKorean or FontRussian, then
 * writes label texts in batches separated by WaitForEndOfFrame. The coroutines and font helpers
 * read from the DataM, GM and MenuM singletons, so those instances must be set before this
 * component's Start.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LanguageM : MonoBehaviour
{
    /// <summary>
    /// Inspector-assigned labels on the main game screen. Every field in this and the following
    /// groups is written by all three Translation coroutines, so a label left unassigned in the
    /// Inspector makes each of them fail at that line.
    /// </summary>
    [Header("Main")]
    public Text MainMenu;
    public Text MainGame;
    public Text MainAutoDrill;
    public Text MainAutoOpen;
    public Text MainFreeRuby;
    public Text MainEvent;
    public Text MainNowLocation;
    public Text MainRoyalZone;
    public Text MainDuplicateItem;
    public Text MainBuffToLimit1;
    public Text MainBuffToLimit2;
    public Text MainBuffAutoDrill;
    public Text MainBuffAutoOpen;
    public Text MainBuffKeyRich;
    public Text MainBuffDrillOil;
    public Text MainReplay;
    public Text MainCritical;

    /// <summary>
    /// Labels of the drill menu. MenuDrillNameReal and MenuDrillNeedItem get their text from DataM
    /// name arrays rather than from literals, so their content depends on the current GM drill
    /// state at the moment a coroutine runs.
    /// </summary>
    [Header("Drill")]
    public Text MenuDrill;
    public Text MenuDrillInfo;
    public Text MenuDrillName;
    public Text MenuDrillDepthLevel;
    public Text MenuDrillAbility;
    public Text MenuDrillDigLevel;
    public Text MenuDrillDigLevelCount;
    public Text MenuDrillDigLevelUp;
    public Text MenuDrillDigLevelUpSub;
    public Text MenuDrillDigLevelMax;
    public Text MenuDrillAutoLevel;
    public Text MenuDrillAutoLevelCount;
    public Text MenuDrillAutoLevelUp;
    public Text MenuDrillAutoLevelUpSub;
    public Text MenuDrillAutoLevelMax;
    public Text MenuDrillUpgrade;
    public Text MenuDrillUpgradeRuby;
    public Text MenuDrillUpgradeItem;
    public Text MenuDrillNameReal;
    public Text MenuDrillNeedItem;

    /// <summary>
    /// Labels of the item (collection) menu, filled in the third batch of each coroutine.
    /// </summary>
    [Header("Item")]
    public Text MenuItem;
    public Text MenuItemNormalItem;
    public Text MenuItemRareItem;
    public Text MenuItemCritical;
    public Text MenuItemCriticalLevel;

    /// <summary>
    /// Labels of the challenge menu. The field spelled "Cound" is referenced by that exact name in
    /// the coroutines and both font helpers, so a rename must touch all five places.
    /// </summary>
    [Header("Challenge")]
    public Text MenuChallenge;
    public Text MenuChallengeFirstItem;
    public Text MenuChallengeFirstDrillUp;
    public Text MenuChallengeExcavatedBoxCount;
    public Text MenuChallengeOpenedGiftBoxCount;
    public Text MenuChallengeExcavatedRareBoxCound;
    public Text MenuChallengeRefresh;

    /// <summary>
    /// Store labels, arranged as titles followed by matching "Sub" descriptions. The quantities in
    /// these strings are display text only; nothing in this component enforces or reads the amounts
    /// they quote.
    /// </summary>
    [Header("Store")]
    public Text MenuStore;
    public Text MenuStoreAD1;
    public Text MenuStoreAD2;
    public Text MenuStoreAD3;

    public Text MenuStoreFreeKey;
    public Text MenuStoreKeyRich1;
    public Text MenuStoreDrillOil1;
    public Text MenuStoreKeyRich2;
    public Text MenuStoreDrillOil2;

    public Text MenuStoreChangeKey400;
    public Text MenuStoreChangeRuby10;
    public Text MenuStoreChangeRoyalKey;
    public Text MenuStoreChangeRuby;
    public Text MenuStoreChangeKey1;
    public Text MenuStoreChangeKey10;
    public Text MenuStoreChangeKey100;

    public Text MenuStoreFreeKeySub;
    public Text MenuStoreKeyRich1Sub;
    public Text MenuStoreDrillOil1Sub;
    public Text MenuStoreKeyRich2Sub;
    public Text MenuStoreDrillOil2Sub;

    public Text MenuStoreChangeKey400Sub;
    public Text MenuStoreChangeRuby10Sub;
    public Text MenuStoreChangeRoyalKeySub;
    public Text MenuStoreChangeRubySub;
    public Text MenuStoreChangeKey1Sub;
    public Text MenuStoreChangeKey10Sub;
    public Text MenuStoreChangeKey100Sub;

    /// <summary>
    /// Settings-menu labels. All of them receive the language-specific font in both font helpers.
    /// </summary>
    [Header("Setting")]
    public Text MenuSettingSound;
    public Text MenuSettingCommunity;
    public Text MenuSettingBackground;
    public Text MenuSettingBgm;
    public Text MenuSettingCoupon;
    public Text MenuSettingUpdate;
    public Text MenuSettingPlayMethod;
    public Text MenuSettingGameShare;
    public Text MenuSettingDeleteGame;
    public Text MenuSettingEmail;

    /// <summary>
    /// Labels shared by pop-ups, the free-ruby and event windows, and the tutorial steps.
    /// </summary>
    [Header("Constant")]
    public Text FreeRubyTitle;
    public Text FreeRubySub;
    public Text FreeRubyClose;
    public Text EventTitle;
    public Text EventClose;
    public Text PopOk;
    public Text PopCancel;
    public Text ItemOk;
    public Text RoyalOk;
    public Text TutorialOk1;
    public Text TutorialOk2;
    public Text TutorialOk3;
    public Text TutorialOk4;
    public Text Tutorial1;
    public Text Tutorial2;
    public Text Tutorial3;
    public Text Tutorial4;
    public Text Tutorial4_2;

    /// <summary>
    /// Three alternative info panels, one per language. Each coroutine activates exactly one of
    /// them and deactivates the other two, so the panel for the current language is the only one
    /// visible.
    /// </summary>
    public GameObject RareDeleteInfoKR;
    public GameObject RareDeleteInfoEN;
    public GameObject RareDeleteInfoRS;
    public Text RareDeleteOk;
    public Text RareDeleteCancel;

    /// <summary>
    /// Labels on the pop-ups shown when an upgrade item, a new drill or a rare item is found.
    /// </summary>
    [Header("Grow")]
    public Text GrowItemOk;
    public Text GrowItemDrillUpgrade;
    public Text GrowItemDrillUpgradeSub;
    public Text GrowNewDrillOk;
    public Text GrowNewDrillDepth;
    public Text GrowRareItemOk;
    public Text GrowRareItemGet;
    public Text GrowRareItemFail;
    public Text GrowRareItemNext;

    /// <summary>
    /// Title and body pairs for the event list. TranslationKR and TranslationEN each fill all ten
    /// pairs in their second-to-last batch.
    /// </summary>
    [Header("Event")]
    public Text Event1Title;
    public Text Event1Info;
    public Text Event2Title;
    public Text Event2Info;
    public Text Event3Title;
    public Text Event3Info;
    public Text Event4Title;
    public Text Event4Info;
    public Text Event5Title;
    public Text Event5Info;
    public Text Event6Title;
    public Text Event6Info;
    public Text Event7Title;
    public Text Event7Info;
    public Text Event8Title;
    public Text Event8Info;
    public Text Event9Title;
    public Text Event9Info;
    public Text Event10Title;
    public Text Event10Info;
    [Header("Cloud")]

    [Header("InApp")]
    public Text InAppStore100Title;
    /// <summary>
    /// In-app purchase labels. The purchase amounts appear only as text here.
    /// </summary>
    public Text InAppStore100Info;
    public Text InAppStore1000Title;
    public Text InAppStore1000Info;
    public Text InAppStore10000Title;
    public Text InAppStore10000Title2;
    public Text InAppStore10000Info;
    /// <summary>
    /// Shows the name of the active language. It is the first label each coroutine writes, right
    /// after the font swap, so it updates before the coroutine's first yield.
    /// </summary>
    public Text SettingLanguegeText;

    /// <summary>
    /// Language code, with 1 for Korean, 0 for English and 2 for Russian, as chosen by LanguageInit
    /// and Translation. Any other value makes both methods start no coroutine.
    /// </summary>
    public int isKorean;
    /// <summary>
    /// Font used by FontKorean for both the Korean and the English labels. It defaults to null, so
    /// it has to be assigned in the Inspector.
    /// </summary>
    public Font KoreanFont = null;

    /// <summary>
    /// Backing store for Instance. Awake overwrites it, so when several instances exist the last
    /// one to wake is the one returned.
    /// </summary>
    private static LanguageM _instance = null;
    /// <summary>
    /// Returns the component set by Awake. Before Awake has run it logs a message and still returns
    /// null, so callers that dereference the result at that point will throw.
    /// </summary>
    public static LanguageM Instance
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

    /// <summary>
    /// Runs before any Start in the scene, so code in other components' Start can already reach
    /// this component through Instance.
    /// </summary>
    void Awake()
    {
        _instance = this;
    }

    /// <summary>
    /// LanguageInit runs here rather than in Awake, because the coroutines and font helpers
    /// dereference DataM, GM and MenuM instances that are set up in those objects' own Awake.
    /// </summary>
    void Start()
    {
        LanguageInit();
        // This runs after the coroutine's first batch has already applied, because StartCoroutine
        // executes synchronously up to the first yield. The later batches still allocate after
        // this collection.
        System.GC.Collect();
    }

    /// <summary>
    /// Moves one step through the cycle Russian (2) to Korean (1) to English (0) and back to
    /// Russian. It starts the coroutine for the target language, stores the target's code and saves
    /// PlayerPrefs immediately so the choice survives a restart. For example, with isKorean at 0 it
    /// starts TranslationRS and saves 2; the next call then starts TranslationKR and saves 1.
    /// </summary>
    public void Translation()
    {
        // Code 2 (Russian) advances to Korean. isKorean changes only after StartCoroutine returns,
        // but no coroutine step reads isKorean, so the order within this branch does not affect
        // the labels.
        if (isKorean == 2)
        {
            StartCoroutine(TranslationKR());
            isKorean = 1;
            PlayerPrefs.SetInt("LG", isKorean);
            PlayerPrefs.Save();
        }
        else if (isKorean == 1)
        {
            // Code 1 (Korean) advances to English, saved as 0.
            StartCoroutine(TranslationEN());
            isKorean = 0;
            PlayerPrefs.SetInt("LG", isKorean);
            PlayerPrefs.Save();

        }
        else if (isKorean == 0)
        {
            // Code 0 (English) advances to Russian, saved as 2. If the code is outside 0–2, none
            // of the branches match, and nothing changes or is saved.
            StartCoroutine(TranslationRS());
            isKorean = 2;
            PlayerPrefs.SetInt("LG", isKorean);
            PlayerPrefs.Save();
        }
        
        // As in Start, the collection happens after only the first batch of the new language's
        // labels has been applied.
        System.GC.Collect();
    }

    /// <summary>
    /// Applies the saved language without changing it. The default of 1 means a first launch, with
    /// no "LG" key saved, shows Korean.
    /// </summary>
    public void LanguageInit()
    {
        // This reads the stored code and overwrites any value set on the field in the Inspector.
        isKorean = PlayerPrefs.GetInt("LG", 1);
        // This uses the same code-to-language mapping as Translation, so the language shown at
        // startup is the one Translation last saved.
        if (isKorean == 1)
        {
            StartCoroutine(TranslationKR());
        }
        else if(isKorean == 0)
        {
            StartCoroutine(TranslationEN());
        }
        else if(isKorean == 2)
        {
            StartCoroutine(TranslationRS());
        }
        System.GC.Collect();
    }

    /// <summary>
    /// Sets all Korean texts. The yields split the work into nine batches: the first runs inside
    /// StartCoroutine and each later one runs at the end of a subsequent frame. So the main-screen
    /// labels change at once and the menu, store, pop-up, event and purchase labels follow over the
    /// next frames.
    /// </summary>
    IEnumerator TranslationKR()
    {
        // The font must change before the text does, so that Korean glyphs are rendered with
        // KoreanFont in the first batch.
        FontKorean();

        SettingLanguegeText.text = "[ 한국어 ]";

        MainMenu.text = "메뉴";
        MainGame.text = "게임";
        MainAutoDrill.text = "자동 드릴";
        MainAutoOpen.text = "자동 열기";
        MainFreeRuby.text = "공짜 루비";
        MainEvent.text = "이벤트";
        MainNowLocation.text = "현재 위치";
        MainRoyalZone.text = "희귀 상자\n발굴 구역";
        MainDuplicateItem.text = "중복 수집품 ";
        MainBuffToLimit1.text = "한계에 닿을 때 까지";
        MainBuffToLimit2.text = "한계에 닿을 때 까지";
        MainBuffAutoDrill.text = "자동 드릴";
        MainBuffAutoOpen.text = "자동 열기";
        MainBuffKeyRich.text = "열쇠 풍년";
        MainBuffDrillOil.text = "드릴에 기름칠";
        MainReplay.text = "다시 파기";
        MainCritical.text = "크리티컬!!\n+10M";

        // Each yield hands control back until the end of the frame. Moving a label assignment
        // across a yield only changes the frame on which it updates.
        yield return new WaitForEndOfFrame();
        MenuDrill.text = "드릴";
        MenuDrillInfo.text = "드릴 정보";
        MenuDrillName.text = "이름";
        MenuDrillDepthLevel.text = "깊이 단계";
        MenuDrillAbility.text = "능력 강화";
        MenuDrillDigLevel.text = "발굴 능력";
        MenuDrillDigLevelCount.text = "단계";
        MenuDrillDigLevelUp.text = "발굴 능력 강화";
        MenuDrillDigLevelUpSub.text = "박스 획득 확률 증가";
        MenuDrillDigLevelMax.text = "(최대 46단계)";
        MenuDrillAutoLevel.text = "자동 드릴";
        MenuDrillAutoLevelCount.text = "단계";
        MenuDrillAutoLevelUp.text = "자동 드릴 강화";
        MenuDrillAutoLevelUpSub.text = "자동 드릴 속도 증가";
        MenuDrillAutoLevelMax.text = "(최대 21단계)";
        MenuDrillUpgrade.text = "드릴 업그레이드";
        MenuDrillUpgradeRuby.text = "루비로 업그레이드";
        MenuDrillUpgradeItem.text = "수집품으로 업그레이드";
        // This picks the localized name of the drill currently in use. If GM's DrillType lies
        // outside DataM's DrillName array, the coroutine stops here and later batches are never
        // applied.
        MenuDrillNameReal.text = DataM.Instance.DrillName[GM.Instance.DrillType];
        // Once DrillTypeMax reaches the last drill index (DrillNum - 1), there is no next drill,
        // and the label shows "MAX". For example, with DrillNum 10 and DrillTypeMax 9, the
        // condition 9 >= 9 holds.
        if (GM.Instance.DrillTypeMax >= DataM.Instance.DrillNum - 1)
        {
            MenuDrillNeedItem.text = "MAX";
        }
        else
        {
            // The next-upgrade item name is taken from every fifth entry of the item-name array.
            // For example, DrillTypeMax 3 reads index 15, and DrillTypeMax 0 reads index 0.
            MenuDrillNeedItem.text = DataM.Instance.ItemName[GM.Instance.DrillTypeMax * 5];
        }

        // Third batch, covering the item menu labels.
        yield return new WaitForEndOfFrame();
        MenuItem.text = "수집품";
        MenuItemNormalItem.text = "일반 수집품";
        MenuItemRareItem.text = "희귀 수집품";
        MenuItemCritical.text = "크리티컬 : ";
        MenuItemCriticalLevel.text = "단계";

        // Fourth batch, covering the challenge labels.
        yield return new WaitForEndOfFrame();
        MenuChallenge.text = "도전과제";
        MenuChallengeFirstItem.text = "첫 수집품 발견!";
        MenuChallengeFirstDrillUp.text = "첫 드릴 업그레이드!";
        MenuChallengeExcavatedBoxCount.text = "상자 발굴 횟수";
        MenuChallengeOpenedGiftBoxCount.text = "선물 상자 오픈 횟수";
        MenuChallengeExcavatedRareBoxCound.text = "희귀 상자 발굴 횟수";
        MenuChallengeRefresh.text = "새로고침";

        // Fifth batch, covering the store titles and their descriptions. Newlines in these strings
        // control line wrapping on the buttons.
        yield return new WaitForEndOfFrame();
        MenuStore.text = "상점";
        MenuStoreAD1.text = "광고 시청";
        MenuStoreAD2.text = "광고 시청";
        MenuStoreAD3.text = "광고 시청";
        MenuStoreFreeKey.text = "굴러다니는 열쇠";
        MenuStoreKeyRich1.text = "열쇠 풍년";
        MenuStoreDrillOil1.text = "드릴에 기름칠 [25%]";
        MenuStoreKeyRich2.text = "열쇠 풍년";
        MenuStoreDrillOil2.text = "드릴에 기름칠 [20%]";
        MenuStoreChangeKey400.text = "열쇠로 바꾸기 [400]";
        MenuStoreChangeRuby10.text = "루비로 바꾸기 [10]";
        MenuStoreChangeRoyalKey.text = "희귀 열쇠로 바꾸기";
        MenuStoreChangeRuby.text = "루비로 바꾸기";
        MenuStoreChangeKey1.text = "열쇠로 바꾸기 [1]";
        MenuStoreChangeKey10.text = "열쇠로 바꾸기 [10]";
        MenuStoreChangeKey100.text = "열쇠로 바꾸기 [100]";

        MenuStoreFreeKeySub.text = "무료 열쇠 30개를 얻는다.\n";
        MenuStoreKeyRich1Sub.text = "60초 동안 열쇠 상자만 나온다.\n";
        MenuStoreDrillOil1Sub.text = "60초 동안 발굴 능력을\n25%로 상승시킨다.";
        MenuStoreKeyRich2Sub.text = "60초 동안 열쇠 상자만 나온다.\n";
        MenuStoreDrillOil2Sub.text = "60초 동안 발굴 능력을\n20%로 상승시킨다.";

        MenuStoreChangeKey400Sub.text = "루비 50개를\n열쇠 400개로 바꾼다.";
        MenuStoreChangeRuby10Sub.text = "열쇠 200개를\n루비 10개로 바꾼다.";
        MenuStoreChangeRoyalKeySub.text = "열쇠 100개를\n희귀 열쇠 1개로 바꾼다.";
        MenuStoreChangeRubySub.text = "희귀 열쇠 3개를\n루비 1개로 바꾼다.";
        MenuStoreChangeKey1Sub.text = "중복 수집품 10개를\n열쇠 1개로 바꾼다.";
        MenuStoreChangeKey10Sub.text = "중복 수집품 40개를\n열쇠 10개로 바꾼다.";
        MenuStoreChangeKey100Sub.text = "중복 수집품 300개를\n열쇠 100개로 바꾼다.";

        // Sixth batch, covering the settings labels.
        yield return new WaitForEndOfFrame();
        MenuSettingSound.text = "소리";
        MenuSettingCommunity.text = "카페";
        MenuSettingBackground.text = "배경";
        MenuSettingBgm.text = "배경 음악";
        MenuSettingCoupon.text = "쿠폰 입력";
        MenuSettingUpdate.text = "업데이트 내역";
        MenuSettingPlayMethod.text = "플레이 방법";
        MenuSettingGameShare.text = "게임 공유하기";
        MenuSettingDeleteGame.text = "게임을 삭제하면 데이터도 함께 사라집니다..!";
        MenuSettingEmail.text = "개발자 이메일\ndeveloper@mail.example";

        // Seventh batch, covering the shared pop-up, tutorial and rare-delete labels. The spaced
        // two-syllable confirm and cancel strings are applied to several separate buttons.
        yield return new WaitForEndOfFrame();
        FreeRubyTitle.text = "공짜 루비";
        FreeRubySub.text = "700초에 한번씩 루비를 드립니다~!";
        FreeRubyClose.text = "닫기";
        EventTitle.text = "이벤트";
        EventClose.text = "닫기";
        PopOk.text = "확 인";
        PopCancel.text = "취 소";
        ItemOk.text = "확 인";
        RoyalOk.text = "확 인";

        TutorialOk1.text = "확 인";
        TutorialOk2.text = "확 인";
        TutorialOk3.text = "확 인";
        TutorialOk4.text = "확 인";
        Tutorial1.text = "화면을 터치하여\n상자를 발굴하고\n\" 나무조각 \" 을 얻으세요.";
        Tutorial2.text = "메뉴를 클릭하여\n다음 드릴로\n\" 업그레이드 \" 하세요.";
        Tutorial3.text = "노란 열쇠 하나를 사용하여\n상자를 열 수 있습니다.\n\n파란 열쇠는 높은 단계의\n드릴이 발굴하는 희귀상자를\n열 수 있습니다.";
        Tutorial4.text = "중복 수집품은 모아서\n상점에서 열쇠로 교환할 수\n있습니다.";
        Tutorial4_2.text = "그럼, 이제 땅을 파볼까요?!";

        // Only the Korean info panel stays active. The English and Russian coroutines mirror this
        // with their own panel.
        RareDeleteInfoKR.SetActive(true);
        RareDeleteInfoEN.SetActive(false);
        RareDeleteInfoRS.SetActive(false);
        RareDeleteOk.text = "네";
        RareDeleteCancel.text = "아니오";

        // Eighth batch, covering the growth pop-up labels.
        yield return new WaitForEndOfFrame();
        GrowItemOk.text = "확 인";
        GrowItemDrillUpgrade.text = "드릴 업그레이드\n수집품 발견!";
        GrowItemDrillUpgradeSub.text = "드릴을 업그레이드하세요.";
        GrowNewDrillOk.text = "확 인";
        GrowNewDrillDepth.text = "깊이 한계";
        GrowRareItemOk.text = "확 인";
        GrowRareItemGet.text = "희귀 수집품 획득!";
        GrowRareItemFail.text = "획득 실패";
        GrowRareItemNext.text = "다음 획득 확률";
        // Ninth batch, covering the event titles and bodies, followed by one more yield before the
        // purchase labels.
        yield return new WaitForEndOfFrame();
        // 이벤트 타이틀
        Event1Title.text = "도전과제 버그 보상";
        Event1Info.text = "여러가지 버그를 제보해주셔서 감사합니다. 버그로 인한 피해에 대한 보상의 의미로 드립니다.";
        Event2Title.text = "데이터 초기화 보상";
        Event2Info.text = "1.2.10버전에서 데이터가 초기화되는 현상이 있었습니다. 죄송합니다.";
        Event3Title.text = "다운 수 10만 이벤트";
        Event3Info.text = "감사합니다! 유저님들 덕분에 10만 엠블럼을 달았습니다! 앞으로도 잘 부탁드립니다";
        Event4Title.text = "다운 수 30만 이벤트";
        Event4Info.text = "ㅠ^ㅠ 30만 다운로드 감사합니다! 그동안 버그를 알려주신 분들 모두 감사합니다. 항상 노력하겠습니다.";
        Event5Title.text = "컨텐츠 추가 이벤트";
        Event5Info.text = "미니게임과 지하던전을 추가하였습니다. 드릴을 다 모아도 할만한 컨텐츠를 만들고자 했습니다!";
        Event6Title.text = "다운 수 50만 이벤트";
        Event6Info.text = "세상에...! 50만 다운로드라니! 드릴키우기를 플레이해주신 모든 분들께 감사합니다.";
        Event7Title.text = "추석 이벤트";
        Event7Info.text = "드릴 키우기를 플레이 해주셔서 감사합니다! 가족들과 함께 즐거운 추석 보내세요~!";
        Event8Title.text = "설날 이벤트";
        Event8Info.text = "드릴 키우기를 해주시는 유저님들 감사합니다! 새해 복 많이 받으시고 항상 행복하세요~!";
        Event9Title.text = "가정의 달 이벤트";
        Event9Info.text = "가정의 달인 5월을 맞이하여 루비 100개를 이벤트를 준비했어요! 루비 받아가세요~! >.<";
        Event10Title.text = "1주년 이벤트!!";
        Event10Info.text = "드릴 키우기가 출시된지 1년이 지났습니다! 플레이해주신 유저님들 모두 감사합니다! 앞으로도 잘 부탁드려요 +ㅅ+";
        // The final batch. The coroutine ends after these assignments, with nothing else to clean
        // up.
        yield return new WaitForEndOfFrame();
        InAppStore100Title.text = "루비 구매 [100]";
        InAppStore100Info.text = "루비를 100개 구매합니다.";
        InAppStore1000Title.text = "루비 구매 [500(+100)]";
        InAppStore1000Info.text = "루비를 500(+100)개 구매합니다.";
        InAppStore10000Title.text = "루비 구매 [1000(+300)]";
        InAppStore10000Title2.text = "# 배너광고 삭제 #";
        InAppStore10000Info.text = "루비를 1000(+300)개 구매합니다.\n배너광고와 전면광고를 삭제합니다.";

    }

    /// <summary>
    /// Sets all English texts in the same batch layout as TranslationKR. It keeps KoreanFont, which
    /// therefore has to cover Latin glyphs as well.
    /// </summary>
    IEnumerator TranslationEN()
    {
        // FontKorean, not FontRussian, is applied here, so English shares the Korean font on every
        // label that the helper touches.
        FontKorean();

        SettingLanguegeText.text = "[ English ]";

        MainMenu.text = "MENU";
        MainGame.text = "GAME";
        MainAutoDrill.text = "AUTO DRILL";
        MainAutoOpen.text = "AUTO OPEN";
        MainFreeRuby.text = "FREE RUBY";
        MainEvent.text = "EVENT";
        MainNowLocation.text = "NOW";
        MainRoyalZone.text = "RARE BOX\nZONE";
        MainDuplicateItem.text = "EMPTY BOX ";
        MainBuffToLimit1.text = "Until reach the limit";
        MainBuffToLimit2.text = "Until reach the limit";
        MainBuffAutoDrill.text = "Auto Drill";
        MainBuffAutoOpen.text = "Auto Open";
        MainBuffKeyRich.text = "Only key";
        MainBuffDrillOil.text = "Fast drill";
        MainReplay.text = "REPLAY";
        MainCritical.text = "CRITICAL!!\n+10M";

        // From here the batches follow the same order as the Korean coroutine, so a label added to
        // one language belongs in the matching batch of the others.
        yield return new WaitForEndOfFrame();
        MenuDrill.text = "Drill";
        MenuDrillInfo.text = "DRILL";
        MenuDrillName.text = "Name";
        MenuDrillDepthLevel.text = "Depth Limit";
        MenuDrillAbility.text = "LEVEL";
        MenuDrillDigLevel.text = "Dig Lv";
        MenuDrillDigLevelCount.text = "LV";
        MenuDrillDigLevelUp.text = "Dig Ability Up";
        MenuDrillDigLevelUpSub.text = "box excavation up";
        MenuDrillDigLevelMax.text = "(MAX 46Lv)";
        MenuDrillAutoLevel.text = "Auto Lv";
        MenuDrillAutoLevelCount.text = "LV";
        MenuDrillAutoLevelUp.text = "Auto Drill Up";
        MenuDrillAutoLevelUpSub.text = "Auto drill speed up";
        MenuDrillAutoLevelMax.text = "(MAX 21Lv)";
        MenuDrillUpgrade.text = "DRILL UPGRADE";
        MenuDrillUpgradeRuby.text = "Upgrade with Ruby";
        MenuDrillUpgradeItem.text = "Upgrade with Item";
        // This uses the same lookup as the Korean version, but reads DataM's English drill-name
        // array, so that array needs at least as many entries as DrillName.
        MenuDrillNameReal.text = DataM.Instance.DrillNameEN[GM.Instance.DrillType];
        // This uses the same MAX test as the other languages, so the label shows "MAX" exactly
        // when the Korean version would.
        if (GM.Instance.DrillTypeMax >= DataM.Instance.DrillNum - 1)
        {
            MenuDrillNeedItem.text = "MAX";
        }
        else
        {
            // This reads the English item-name array at the same DrillTypeMax * 5 index as the
            // Korean version.
            MenuDrillNeedItem.text = DataM.Instance.ItemNameEN[GM.Instance.DrillTypeMax * 5];
        }

        yield return new WaitForEndOfFrame();
        MenuItem.text = "Item";
        MenuItemNormalItem.text = "Normal Item";
        MenuItemRareItem.text = "Rare Item";
        MenuItemCritical.text = "Critical : ";
        MenuItemCriticalLevel.text = "Lv";

        yield return new WaitForEndOfFrame();
        MenuChallenge.text = "Challenge";
        MenuChallengeFirstItem.text = "First collection found!";
        MenuChallengeFirstDrillUp.text = "Upgrade first drill!";
        MenuChallengeExcavatedBoxCount.text = "Excavated box count";
        MenuChallengeOpenedGiftBoxCount.text = "Opened gift box count";
        MenuChallengeExcavatedRareBoxCound.text = "Excavated rare box count";
        MenuChallengeRefresh.text = "REFRESH";

        yield return new WaitForEndOfFrame();
        MenuStore.text = "Shop";
        MenuStoreAD1.text = "View ads";
        MenuStoreAD2.text = "View ads";
        MenuStoreAD3.text = "View ads";
        MenuStoreFreeKey.text = "Free Key";
        MenuStoreKeyRich1.text = "Only Key";
        MenuStoreDrillOil1.text = "Fast Drill [25%]";
        MenuStoreKeyRich2.text = "Only Key";
        MenuStoreDrillOil2.text = "Fast Drill [20%]";
        MenuStoreChangeKey400.text = "Exchange to Key [400]";
        MenuStoreChangeRuby10.text = "Exchange to Ruby [10]";
        MenuStoreChangeRoyalKey.text = "Exchange to Rare Key";
        MenuStoreChangeRuby.text = "Exchange to Ruby";
        MenuStoreChangeKey1.text = "Exchange to Key [1]";
        MenuStoreChangeKey10.text = "Exchange to Key [10]";
        MenuStoreChangeKey100.text = "Exchange to Key [100]";

        MenuStoreFreeKeySub.text = "Get 30 free keys.\n";
        MenuStoreKeyRich1Sub.text = "Only the key box comes out\nfor 60 seconds.";
        MenuStoreDrillOil1Sub.text = "Increase drill speed to 25%\nfor 60 seconds.";
        MenuStoreKeyRich2Sub.text = "Only the key box comes out\nfor 60 seconds.";
        MenuStoreDrillOil2Sub.text = "Increase drill speed to 20%\nfor 60 seconds.";

        MenuStoreChangeKey400Sub.text = "Exchanging 50 rubies\nto 400 keys.";
        MenuStoreChangeRuby10Sub.text = "Exchanging 200 keys\nto 10 rubies.";
        MenuStoreChangeRoyalKeySub.text = "Exchanging 100 keys\nto 1 rare keys.";
        MenuStoreChangeRubySub.text = "Exchanging 1 ruby\nto 3 rare keys.";
        MenuStoreChangeKey1Sub.text = "Exchanging 10 empth box\nto 1 key.";
        MenuStoreChangeKey10Sub.text = "Exchanging 40 empth boxes\nto 10 keys.";
        MenuStoreChangeKey100Sub.text = "Exchanging 300 empth boxes\nto 100 keys.";

        yield return new WaitForEndOfFrame();
        MenuSettingSound.text = "Sound";
        MenuSettingCommunity.text = "Community";
        MenuSettingBackground.text = "Skin";
        MenuSettingBgm.text = "Music";
        MenuSettingCoupon.text = "Coupon";
        MenuSettingUpdate.text = "Update History";
        MenuSettingPlayMethod.text = "Play Method";
        MenuSettingGameShare.text = "Share Game";
        MenuSettingDeleteGame.text = "Deleting a game will also delete the data..!";
        MenuSettingEmail.text = "Developer mail\ndeveloper@mail.example";

        yield return new WaitForEndOfFrame();
        FreeRubyTitle.text = "Free Ruby";
        FreeRubySub.text = "Give one ruby \u200B\u200Bper 700 seconds~!";
        FreeRubyClose.text = "X";
        EventTitle.text = "EVENT";
        EventClose.text = "X";
        PopOk.text = "OK";
        PopCancel.text = "CANCEL";
        ItemOk.text = "OK";
        RoyalOk.text = "OK";

        TutorialOk1.text = "OK";
        TutorialOk2.text = "OK";
        TutorialOk3.text = "OK";
        TutorialOk4.text = "OK";
        Tutorial1.text = "Touch the screen\nto excavate the box\nand get a \" Wood Piece \".";
        Tutorial2.text = "Click on the menu\nand \" Upgrade \"\nwith the next drill.";
        Tutorial3.text = "You can open the box\nusing one yellow key.\n\nThe blue key can open\na rare box drilling\nhigh-level drill.";
        Tutorial4.text = "Empty boxes can be\ncollected and exchanged\nfor keys in shop.";
        Tutorial4_2.text = "So, let's dig the ground now!";

        // Only the English info panel is left active.
        RareDeleteInfoKR.SetActive(false);
        RareDeleteInfoEN.SetActive(true);
        RareDeleteInfoRS.SetActive(false);
        RareDeleteOk.text = "YES";
        RareDeleteCancel.text = "NO";

        yield return new WaitForEndOfFrame();
        GrowItemOk.text = "OK";
        GrowItemDrillUpgrade.text = "YOU FOUND AN ITEM\nTO UPGRADE THE DRILL!";
        GrowItemDrillUpgradeSub.text = "Upgrade your drill~~!";
        GrowNewDrillOk.text = "OK";
        GrowNewDrillDepth.text = "DEPTH LIMIT";
        GrowRareItemOk.text = "OK";
        GrowRareItemGet.text = "RARE ITEM!!";
        GrowRareItemFail.text = "FAIL";
        GrowRareItemNext.text = "Next probability";
        yield return new WaitForEndOfFrame();
        // 이벤트 타이틀
        Event1Title.text = "Challenge Bug Rewards";
        Event1Info.text = "Thanks for reporting various bugs. It means compensation for damages caused by bugs.";
        Event2Title.text = "Data initialization compensation";
        Event2Info.text = "There was a phenomenon that data was initialized in version 1.2.10. Sorry.";
        Event3Title.text = "10 million events down";
        Event3Info.text = "Thank you! Thanks to the users, it has become 100,000! ^-^!";
        Event4Title.text = "30 million events down";
        Event4Info.text = "Thank you all for reporting bugs. I will always try hard.";
        Event5Title.text = "Content addition event";
        Event5Info.text = "Added mini-games and underground dungeons. i am always ready for new content.";
        Event6Title.text = "50 million events down";
        Event6Info.text = "Oh my gosh...! Download 50 million! Thank you to everyone who played drill.";
        Event7Title.text = "Chuseok Events";
        Event7Info.text = "Thank you for playing Drill! Have a nice Thanksgiving with your family ~!";
        Event8Title.text = "New Year Event";
        Event8Info.text = "Thank you for giving us the drill! Happy New Year and always happy!";
        Event9Title.text = "Family Month Event";
        Event9Info.text = "I will give you 100 rubies for May, the month of your home! >.<";
        Event10Title.text = "1st anniversary event!!";
        Event10Info.text = "It's been over a year since the launch of Drill! Thank you all for playing! Thank you very much +3+";
        yield return new WaitForEndOfFrame();
        InAppStore100Title.text = "Ruby Purchase [100]";
        InAppStore100Info.text = "Purchase of 100 rubies.";
        InAppStore1000Title.text = "Ruby Purchase [500(+100)]";
        InAppStore1000Info.text = "Purchase of 500(+100) rubies.";
        InAppStore10000Title.text = "Ruby Purchase [1000(+300)]";
        InAppStore10000Title2.text = "# Delete banner ads #";
        InAppStore10000Info.text = "Purchase of 1000(+300) rubies.\nDelete banner ads and interstitial ads.";
    }

    /// <summary>
    /// Sets the Russian texts. Many labels keep English wording, and the batches follow the same
    /// order as the other coroutines.
    /// </summary>
    IEnumerator TranslationRS()
    {
        // Switches labels to the built-in Arial font before any Cyrillic text is assigned.
        FontRussian();

        SettingLanguegeText.text = "[ Русский ]";

        MainMenu.text = "MENU";
        MainGame.text = "GAME";
        MainAutoDrill.text = "авто бура";
        MainAutoOpen.text = "авто коробка";
        MainFreeRuby.text = "Бесплатный рубин";
        MainEvent.text = "событие";
        MainNowLocation.text = "NOW";
        MainRoyalZone.text = "RARE BOX\nZONE";
        MainDuplicateItem.text = "пустая коробка";
        MainBuffToLimit1.text = "Пока не будет достигнут предел";
        MainBuffToLimit2.text = "Пока не будет достигнут предел";
        MainBuffAutoDrill.text = "авто бура";
        MainBuffAutoOpen.text = "авто коробка";
        MainBuffKeyRich.text = "только ключ";
        MainBuffDrillOil.text = "быстро сверло";
        MainReplay.text = "переигровка";
        MainCritical.text = "КРИТИЧЕСКИЕ!!\n+10M";

        yield return new WaitForEndOfFrame();
        MenuDrill.text = "Drill";
        MenuDrillInfo.text = "DRILL";
        MenuDrillName.text = "Name";
        MenuDrillDepthLevel.text = "Depth Limit";
        MenuDrillAbility.text = "LEVEL";
        MenuDrillDigLevel.text = "Dig Lv";
        MenuDrillDigLevelCount.text = "LV";
        MenuDrillDigLevelUp.text = "Dig Ability Up";
        MenuDrillDigLevelUpSub.text = "Увеличьте вероятность коробки";
        MenuDrillDigLevelMax.text = "(MAX 46Lv)";
        MenuDrillAutoLevel.text = "Auto Lv";
        MenuDrillAutoLevelCount.text = "LV";
        MenuDrillAutoLevelUp.text = "Auto Drill Up";
        MenuDrillAutoLevelUpSub.text = "Авто увеличение скорости сверления";
        MenuDrillAutoLevelMax.text = "(MAX 21Lv)";
        MenuDrillUpgrade.text = "DRILL UPGRADE";
        MenuDrillUpgradeRuby.text = "Обновление с помощью рубина";
        MenuDrillUpgradeItem.text = "Обновление с помощью элемента";
        // This reads DataM's Russian drill-name array at the current DrillType.
        MenuDrillNameReal.text = DataM.Instance.DrillNameRS[GM.Instance.DrillType];
        // This uses the same last-drill test as the Korean and English versions.
        if (GM.Instance.DrillTypeMax >= DataM.Instance.DrillNum - 1)
        {
            MenuDrillNeedItem.text = "MAX";
        }
        else
        {
            // This reads the Russian item-name array at DrillTypeMax * 5.
            MenuDrillNeedItem.text = DataM.Instance.ItemNameRS[GM.Instance.DrillTypeMax * 5];
        }

        yield return new WaitForEndOfFrame();
        MenuItem.text = "Item";
        MenuItemNormalItem.text = "Normal Item";
        MenuItemRareItem.text = "Rare Item";
        MenuItemCritical.text = "Critical : ";
        MenuItemCriticalLevel.text = "Lv";

        yield return new WaitForEndOfFrame();
        MenuChallenge.text = "Challenge";
        MenuChallengeFirstItem.text = "Найдена первая коллекция!";
        MenuChallengeFirstDrillUp.text = "Перенесите первую бура";
        MenuChallengeExcavatedBoxCount.text = "Количество выкопанных ящиков ";
        MenuChallengeOpenedGiftBoxCount.text = "Открытое количество подарочных коробок";
        MenuChallengeExcavatedRareBoxCound.text = "Коичество выкопаных редких ящиков";
        MenuChallengeRefresh.text = "REFRESH";

        yield return new WaitForEndOfFrame();
        MenuStore.text = "Shop";
        MenuStoreAD1.text = "View ads";
        MenuStoreAD2.text = "View ads";
        MenuStoreAD3.text = "View ads";
        MenuStoreFreeKey.text = "Бесплатный ключ";
        MenuStoreKeyRich1.text = "Только ключ";
        MenuStoreDrillOil1.text = "быстро бура[25%]";
        MenuStoreKeyRich2.text = "Только ключ";
        MenuStoreDrillOil2.text = "быстро бура[20%]";
        MenuStoreChangeKey400.text = "Обмен на ключ[400]";
        MenuStoreChangeRuby10.text = "Обмен на рубин[10]";
        MenuStoreChangeRoyalKey.text = "Обмен на редкий ключ";
        MenuStoreChangeRuby.text = "Обмен на рубин";
        MenuStoreChangeKey1.text = "Обмен на ключ[1]";
        MenuStoreChangeKey10.text = "Обмен на ключ[10]";
        MenuStoreChangeKey100.text = "Обмен на ключ[100]";

        MenuStoreFreeKeySub.text = "Получите 30 бесплатных ключей";
        MenuStoreKeyRich1Sub.text = "В течение 60 секунд выходит только коробка с ключом.";
        MenuStoreDrillOil1Sub.text = "Увеличьте скорость сверления до 25% в течение 60 секунд.";
        MenuStoreKeyRich2Sub.text = "В течение 60 секунд выходит только коробка с ключом.";
        MenuStoreDrillOil2Sub.text = "Увеличьте скорость сверления до 20% в течение 60 секунд.";

        MenuStoreChangeKey400Sub.text = "Обмен 50 рубинов до 400 ключей.";
        MenuStoreChangeRuby10Sub.text = "Обмен 200 клавиш до 10 рубинов.";
        MenuStoreChangeRoyalKeySub.text = "Обмен 100 клавиш до 1 редкие ключи.";
        MenuStoreChangeRubySub.text = "Обмен 1 рубином до 3 редких ключей.";
        MenuStoreChangeKey1Sub.text = "Обмен 10 пустая коробка до 1 ключ.";
        MenuStoreChangeKey10Sub.text = "Обмен 40 пустая коробка до 10 ключ.";
        MenuStoreChangeKey100Sub.text = "Обмен 300 пустая коробка до 100 ключ.";

        yield return new WaitForEndOfFrame();
        MenuSettingSound.text = "звук";
        MenuSettingCommunity.text = "сообщество";
        MenuSettingBackground.text = "фон";
        MenuSettingBgm.text = "Музыка";
        MenuSettingCoupon.text = "Купон";
        MenuSettingUpdate.text = "история обновления";
        MenuSettingPlayMethod.text = "метод игры";
        MenuSettingGameShare.text = "Поделиться игрой";
        MenuSettingDeleteGame.text = "Удаление игры также удалит данные ..!";
        MenuSettingEmail.text = "Почта разработчика developer@mail.example";

        yield return new WaitForEndOfFrame();
        FreeRubyTitle.text = "Бесплатный рубин";
        FreeRubySub.text = "Дайте один рубин за 700 секунд ~!";
        FreeRubyClose.text = "X";
        EventTitle.text = "событие";
        EventClose.text = "X";
        PopOk.text = "OK";
        PopCancel.text = "CANCEL";
        ItemOk.text = "OK";
        RoyalOk.text = "OK";

        TutorialOk1.text = "OK";
        TutorialOk2.text = "OK";
        TutorialOk3.text = "OK";
        TutorialOk4.text = "OK";
        Tutorial1.text = "Коснитесь экрана, чтобы выкопать коробку и получить [деревянную часть].";
        Tutorial2.text = "Нажмите на меню и [Обновление] следующего сверла.";
        Tutorial3.text = "Вы можете открыть коробку с помощью одной желтой клавиши. \n\nСиняя клавиша может открыть редкую коробку";
        Tutorial4.text = "Пустые коробки можно собирать и обменивать на ключи в магазине.";
        Tutorial4_2.text = "Итак, давайте\nтеперь копаем землю!";

        // Only the Russian info panel is left active.
        RareDeleteInfoKR.SetActive(false);
        RareDeleteInfoEN.SetActive(false);
        RareDeleteInfoRS.SetActive(true);
        RareDeleteOk.text = "YES";
        RareDeleteCancel.text = "NO";

        yield return new WaitForEndOfFrame();
        GrowItemOk.text = "OK";
        GrowItemDrillUpgrade.text = "YOU FOUND AN ITEM\nTO UPGRADE THE DRILL!";
        GrowItemDrillUpgradeSub.text = "Обновите сверло ~~!";
        GrowNewDrillOk.text = "OK";
        GrowNewDrillDepth.text = "DEPTH LIMIT";
        GrowRareItemOk.text = "OK";
        GrowRareItemGet.text = "RARE ITEM!!";
        GrowRareItemFail.text = "FAIL";
        GrowRareItemNext.text = "Следующая вероятность";
        // After this yield the coroutine writes the purchase labels and ends.
        yield return new WaitForEndOfFrame();
        InAppStore100Title.text = "Купить Ruby[100]";
        InAppStore100Info.text = "покупка 100 рубинов";
        InAppStore1000Title.text = "Купить Ruby [500(+100)]";
        InAppStore1000Info.text = "покупка 500(+300) рубинов";
        InAppStore10000Title.text = "Купить Ruby [1000(+300)]";
        InAppStore10000Title2.text = "# Удалить баннерную рекламу #";
        InAppStore10000Info.text = "покупка 1000(+300) рубинов\nУдаление баннерной рекламы и межстраничных объявлений.";
    }

    /// <summary>
    /// Assigns KoreanFont to labels owned by MenuM and GM and to a fixed subset of this component's
    /// labels. Labels not listed here keep the font set in the Inspector. It runs synchronously at
    /// the start of the Korean and English coroutines.
    /// </summary>
    void FontKorean()
    {
        // These labels belong to other singletons, so this method throws if MenuM.Instance or
        // GM.Instance is still null.
        MenuM.Instance.ItemRoyalSelectText.font = KoreanFont;
        MenuM.Instance.ItemSelectText.font = KoreanFont;
        GM.Instance.DrillName.font = KoreanFont;
        GM.Instance.warningText.font = KoreanFont;
        GM.Instance.ExitText.font = KoreanFont;
        GM.Instance.NewDrillText.font = KoreanFont;
        GM.Instance.FindText.font = KoreanFont;
        // The language-name label is included so that the Hangul in "[ 한국어 ]" renders in
        // KoreanFont.
        SettingLanguegeText.font = KoreanFont;

        // The main-screen labels follow, starting with the auto-drill button. MainMenu, MainGame,
        // MainNowLocation and MainRoyalZone are not in this list and keep their Inspector font.
        MainAutoDrill.font = KoreanFont;
        MainAutoOpen.font = KoreanFont;
        MainFreeRuby.font = KoreanFont;
        MainEvent.font = KoreanFont;
        MainDuplicateItem.font = KoreanFont;
        MainBuffToLimit1.font = KoreanFont;
        MainBuffToLimit2.font = KoreanFont;
        MainBuffAutoDrill.font = KoreanFont;
        MainBuffAutoOpen.font = KoreanFont;
        MainBuffKeyRich.font = KoreanFont;
        MainBuffDrillOil.font = KoreanFont;
        MainReplay.font = KoreanFont;
        MainCritical.font = KoreanFont;
        // Only the drill-menu labels holding longer localized phrases or data-driven names are
        // switched. The short headings keep their Inspector font.
        MenuDrillDigLevelUpSub.font = KoreanFont;
        MenuDrillAutoLevelUpSub.font = KoreanFont;
        MenuDrillUpgradeRuby.font = KoreanFont;
        MenuDrillUpgradeItem.font = KoreanFont;
        MenuDrillNameReal.font = KoreanFont;
        MenuDrillNeedItem.font = KoreanFont;
        MenuChallengeFirstItem.font = KoreanFont;
        MenuChallengeFirstDrillUp.font = KoreanFont;
        MenuChallengeExcavatedBoxCount.font = KoreanFont;
        MenuChallengeOpenedGiftBoxCount.font = KoreanFont;
        MenuChallengeExcavatedRareBoxCound.font = KoreanFont;
        // All twelve store titles and their twelve descriptions are switched, because every one of
        // them carries localized wording.
        MenuStoreFreeKey.font = KoreanFont;
        MenuStoreKeyRich1.font = KoreanFont;
        MenuStoreDrillOil1.font = KoreanFont;
        MenuStoreKeyRich2.font = KoreanFont;
        MenuStoreDrillOil2.font = KoreanFont;
        MenuStoreChangeKey400.font = KoreanFont;
        MenuStoreChangeRuby10.font = KoreanFont;
        MenuStoreChangeRoyalKey.font = KoreanFont;
        MenuStoreChangeRuby.font = KoreanFont;
        MenuStoreChangeKey1.font = KoreanFont;
        MenuStoreChangeKey10.font = KoreanFont;
        MenuStoreChangeKey100.font = KoreanFont;
        MenuStoreFreeKeySub.font = KoreanFont;
        MenuStoreKeyRich1Sub.font = KoreanFont;
        MenuStoreDrillOil1Sub.font = KoreanFont;
        MenuStoreKeyRich2Sub.font = KoreanFont;
        MenuStoreDrillOil2Sub.font = KoreanFont;
        MenuStoreChangeKey400Sub.font = KoreanFont;
        MenuStoreChangeRuby10Sub.font = KoreanFont;
        MenuStoreChangeRoyalKeySub.font = KoreanFont;
        MenuStoreChangeRubySub.font = KoreanFont;
        MenuStoreChangeKey1Sub.font = KoreanFont;
        MenuStoreChangeKey10Sub.font = KoreanFont;
        MenuStoreChangeKey100Sub.font = KoreanFont;
        MenuSettingSound.font = KoreanFont;
        MenuSettingCommunity.font = KoreanFont;
        MenuSettingBackground.font = KoreanFont;
        MenuSettingBgm.font = KoreanFont;
        MenuSettingCoupon.font = KoreanFont;
        MenuSettingUpdate.font = KoreanFont;
        MenuSettingPlayMethod.font = KoreanFont;
        MenuSettingGameShare.font = KoreanFont;
        MenuSettingDeleteGame.font = KoreanFont;
        MenuSettingEmail.font = KoreanFont;
        FreeRubyTitle.font = KoreanFont;
        FreeRubySub.font = KoreanFont;
        EventTitle.font = KoreanFont;
        // The tutorial texts are switched, but their OK buttons are not.
        Tutorial1.font = KoreanFont;
        Tutorial2.font = KoreanFont;
        Tutorial3.font = KoreanFont;
        Tutorial4.font = KoreanFont;
        Tutorial4_2.font = KoreanFont;
        GrowItemDrillUpgradeSub.font = KoreanFont;
        GrowRareItemNext.font = KoreanFont;
        // All seven purchase labels use the language font.
        InAppStore100Title.font = KoreanFont;
        InAppStore100Info.font = KoreanFont;
        InAppStore1000Title.font = KoreanFont;
        InAppStore1000Info.font = KoreanFont;
        InAppStore10000Title.font = KoreanFont;
        InAppStore10000Title2.font = KoreanFont;
        InAppStore10000Info.font = KoreanFont;
    }
    /// <summary>
    /// Covers the same labels, in the same order, as FontKorean, but assigns Unity's built-in Arial
    /// font. A label added to one helper needs to be added to the other as well, so that switching
    /// languages restores it.
    /// </summary>
    void FontRussian()
    {
        // Resources.GetBuiltinResource loads Unity's bundled Arial, so no font asset has to be
        // assigned in the Inspector for Russian.
        Font FontEnglish = Resources.GetBuiltinResource<Font>("Arial.ttf");
        // As in FontKorean, this reaches into MenuM and GM, so those instances must be set before
        // TranslationRS starts.
        MenuM.Instance.ItemRoyalSelectText.font = FontEnglish;
        MenuM.Instance.ItemSelectText.font = FontEnglish;
        GM.Instance.DrillName.font = FontEnglish;
        GM.Instance.warningText.font = FontEnglish;
        GM.Instance.ExitText.font = FontEnglish;
        GM.Instance.NewDrillText.font = FontEnglish;
        GM.Instance.FindText.font = FontEnglish;
        SettingLanguegeText.font = FontEnglish;

        // This mirrors the main-screen list in FontKorean.
        MainAutoDrill.font = FontEnglish;
        MainAutoOpen.font = FontEnglish;
        MainFreeRuby.font = FontEnglish;
        MainEvent.font = FontEnglish;
        MainDuplicateItem.font = FontEnglish;
        MainBuffToLimit1.font = FontEnglish;
        MainBuffToLimit2.font = FontEnglish;
        MainBuffAutoDrill.font = FontEnglish;
        MainBuffAutoOpen.font = FontEnglish;
        MainBuffKeyRich.font = FontEnglish;
        MainBuffDrillOil.font = FontEnglish;
        MainReplay.font = FontEnglish;
        MainCritical.font = FontEnglish;

        // The drill, challenge, store, settings, tutorial, growth and purchase labels follow, in
        // the same sequence as FontKorean.
        MenuDrillDigLevelUpSub.font = FontEnglish;
        MenuDrillAutoLevelUpSub.font = FontEnglish;
        MenuDrillUpgradeRuby.font = FontEnglish;
        MenuDrillUpgradeItem.font = FontEnglish;
        MenuDrillNameReal.font = FontEnglish;
        MenuDrillNeedItem.font = FontEnglish;
        MenuChallengeFirstItem.font = FontEnglish;
        MenuChallengeFirstDrillUp.font = FontEnglish;
        MenuChallengeExcavatedBoxCount.font = FontEnglish;
        MenuChallengeOpenedGiftBoxCount.font = FontEnglish;
        MenuChallengeExcavatedRareBoxCound.font = FontEnglish;
        MenuStoreFreeKey.font = FontEnglish;
        MenuStoreKeyRich1.font = FontEnglish;
        MenuStoreDrillOil1.font = FontEnglish;
        MenuStoreKeyRich2.font = FontEnglish;
        MenuStoreDrillOil2.font = FontEnglish;
        MenuStoreChangeKey400.font = FontEnglish;
        MenuStoreChangeRuby10.font = FontEnglish;
        MenuStoreChangeRoyalKey.font = FontEnglish;
        MenuStoreChangeRuby.font = FontEnglish;
        MenuStoreChangeKey1.font = FontEnglish;
        MenuStoreChangeKey10.font = FontEnglish;
        MenuStoreChangeKey100.font = FontEnglish;
        MenuStoreFreeKeySub.font = FontEnglish;
        MenuStoreKeyRich1Sub.font = FontEnglish;
        MenuStoreDrillOil1Sub.font = FontEnglish;
        MenuStoreKeyRich2Sub.font = FontEnglish;
        MenuStoreDrillOil2Sub.font = FontEnglish;
        MenuStoreChangeKey400Sub.font = FontEnglish;
        MenuStoreChangeRuby10Sub.font = FontEnglish;
        MenuStoreChangeRoyalKeySub.font = FontEnglish;
        MenuStoreChangeRubySub.font = FontEnglish;
        MenuStoreChangeKey1Sub.font = FontEnglish;
        MenuStoreChangeKey10Sub.font = FontEnglish;
        MenuStoreChangeKey100Sub.font = FontEnglish;
        MenuSettingSound.font = FontEnglish;
        MenuSettingCommunity.font = FontEnglish;
        MenuSettingBackground.font = FontEnglish;
        MenuSettingBgm.font = FontEnglish;
        MenuSettingCoupon.font = FontEnglish;
        MenuSettingUpdate.font = FontEnglish;
        MenuSettingPlayMethod.font = FontEnglish;
        MenuSettingGameShare.font = FontEnglish;
        MenuSettingDeleteGame.font = FontEnglish;
        MenuSettingEmail.font = FontEnglish;
        FreeRubyTitle.font = FontEnglish;
        FreeRubySub.font = FontEnglish;
        EventTitle.font = FontEnglish;
        Tutorial1.font = FontEnglish;
        Tutorial2.font = FontEnglish;
        Tutorial3.font = FontEnglish;
        Tutorial4.font = FontEnglish;
        Tutorial4_2.font = FontEnglish;
        GrowItemDrillUpgradeSub.font = FontEnglish;
        GrowRareItemNext.font = FontEnglish;
        InAppStore100Title.font = FontEnglish;
        InAppStore100Info.font = FontEnglish;
        InAppStore1000Title.font = FontEnglish;
        InAppStore1000Info.font = FontEnglish;
        InAppStore10000Title.font = FontEnglish;
        InAppStore10000Title2.font = FontEnglish;
        InAppStore10000Info.font = FontEnglish;
    }

}
