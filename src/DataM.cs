/*
 * Keeps the game's collection and purchase state in one object that survives scene loads and is
 * reached through a static instance. Start fills fixed numeric tables and drill, item and royal
 * item name lists in Korean, English and Russian. It then sizes the ownership arrays from the
 * Inspector counts, loads saved ownership and timestamps, and recolors the collection images white
 * for owned and black for missing. Item, royal item and timestamp state are serialized with
 * BinaryFormatter into Base64 strings in PlayerPrefs, and read back through a binder that admits
 * only the save classes and their field types. Selected counters are kept in the anti-cheat
 * library's ObscuredPrefs, and detected tampering quits the application.
 */
using System;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using DG.Tweening;



using CodeStage.AntiCheat.Detectors;
using CodeStage.AntiCheat.ObscuredTypes;

public class DataM : MonoBehaviour
{
  /// <summary>
  /// Assigned in Awake with no check for an existing value, so the last DataM to run Awake becomes
  /// the instance.
  /// </summary>
  private static DataM _instance = null;
    
    /// <summary>
    /// Serializable wrapper so the item ownership flags can be written as one object. isItemSave
    /// matches isItem only right after Set_ItemSave copies it.
    /// </summary>
    [Serializable]
    public class ISITEMSAVE
    {
        public bool[] isItemSave;
    }

    /// <summary>
    /// Royal item save with a flag and a range value per index. Get_ItemRoyalSave reads
    /// ItemRoyalRange at every index of isItemRoyalSave, and Set_ItemRoyalSave always writes both
    /// arrays at the same length.
    /// </summary>
    [Serializable]
    public class ISITEMROYALSAVE
    {
        public bool[] isItemRoyalSave;
        public int[] ItemRoyalRange;
    }

    /// <summary>
    /// Four timestamps that Set_GMTimeData saves together. A field that was never set keeps
    /// default(DateTime), which is DateTime.MinValue.
    /// </summary>
    [Serializable]
    public class GMTIMEDATA
    {
        public System.DateTime  ADTimeFreeKey; 
        public System.DateTime  ADTimeKeyBox;  
        public System.DateTime  ADTimeDigUp;  
        public System.DateTime  CloudTime; 
    }

    /// <summary>
    /// Limits which types BinaryFormatter may create while reading a save. Only the Get_ methods
    /// attach it; writing does not consult a binder.
    /// </summary>
    private sealed class SaveDataBinder : SerializationBinder
    {
        /// <summary>
        /// Nested classes carry full names of the form DataM+ISITEMSAVE in the stream, and
        /// BindToType compares against these names.
        /// </summary>
        private static readonly Type[] allowedTypes = new Type[]
        {
            typeof(ISITEMSAVE), typeof(ISITEMROYALSAVE), typeof(GMTIMEDATA),
            typeof(bool[]), typeof(int[]), typeof(DateTime)
        };

        /// <summary>
        /// Matches on the full type name only and ignores assemblyName, so a listed type name from
        /// any assembly maps to the local type.
        /// </summary>
        public override Type BindToType(string assemblyName, string typeName)
        {
            foreach (Type t in allowedTypes)
            {
                if (t.FullName == typeName)
                {
                    return t;
                }
            }
            // Any other type name stops deserialization here. None of the Get_ methods catch this
            // exception, so it reaches the caller; in Start, the rest of the method is then
            // skipped.
            throw new SerializationException("Unexpected type in save data: " + typeName);
        }
    }

    /// <summary>
    /// Live save buffers. Start sizes their arrays before loading, and the Get_ methods may replace
    /// these objects with newly deserialized ones.
    /// </summary>
    public ISITEMSAVE IS = new ISITEMSAVE();
    public ISITEMROYALSAVE IRS = new ISITEMROYALSAVE();

    /// <summary>
    /// Replaced as a whole by Get_GMTimeData when a saved string exists; otherwise every timestamp
    /// keeps its default.
    /// </summary>
    public GMTIMEDATA GTD = new GMTIMEDATA();

    [Header("Drill")]
    public Sprite[] DrillSprite; 
    /// <summary>
    /// Drill count set in the Inspector. Start uses it to size isDrill, and it bounds the loops
    /// over DrillImage and DrillSprite, which need at least this many entries.
    /// </summary>
    public int DrillNum;
    public bool[] isDrill; 
    public Image[] DrillImage;
    /// <summary>
    /// Start overwrites this with a fixed ascending table, so any Inspector value is discarded.
    /// This class never reads it.
    /// </summary>
    public int[] DrillRange; 
    public string[] DrillName; 

    [Header("Item")]
    
    public Sprite[] ItemSprite;
    /// <summary>
    /// Item count set in the Inspector. It sizes isItem and IS.isItemSave and bounds every item
    /// loop, including the ones over ItemImage and ItemSprite.
    /// </summary>
    public int ItemNum;
    public bool[] isItem;
    public Image[] ItemImage; 

    public string[] ItemName; 

    /// <summary>
    /// Owned-item count. HasItemInit builds it and GetItem raises it.
    /// </summary>
    public int HasItem; 

    [Header("Other")]
    public Sprite[] ItemSpriteNoLine;
    public Sprite Key;
    public Sprite Dia;
    public Sprite[] ItemRoyalSprite;
    /// <summary>
    /// Royal item count set in the Inspector. It sizes isItemRoyal, ItemRoyalRange and both IRS
    /// arrays in Start.
    /// </summary>
    public int ItemRoyalNum;
    public bool[] isItemRoyal;
    public string[] ItemRoyalName; 
    /// <summary>
    /// Per-index royal value. It starts at 10 in ItemRoyalInit and for new indices on load,
    /// GetItemRoyalRange raises it by 4, and every royal save copies it into IRS.
    /// </summary>
    public int[] ItemRoyalRange;
    public Image[] ItemRoyalImage;
    /// <summary>
    /// Recomputed from zero by HasItemRoyalInit each time it runs.
    /// </summary>
    public int HasItemRoyal;

    public Sprite[] PieceSprite;
    
    /// <summary>
    /// Replaced in Start by a fixed table whose first and last entries are 0.
    /// </summary>
    public int[] DigUpKey;


    /// <summary>
    /// Both tables are replaced in Start with fixed values, and neither is read inside this class.
    /// </summary>
    public int[] DrillUpRuby;
    public int[] AutoDigUpRuby;

    /// <summary>
    /// Loop index shared by UIinit, HasItemInit, DrillInit, ItemInit, the color methods and the
    /// royal loops. The save and load methods use a local j instead.
    /// </summary>
    int i;

    /// <summary>
    /// Logs when no DataM has run Awake yet but still returns null, so code that runs earlier gets
    /// null.
    /// </summary>
    public static DataM Instance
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
    /// Unity runs Awake before any Start, so the instance and the EncryptedPlayerPrefs keys are
    /// ready before Start reads preferences.
    /// </summary>
    void Awake ()
    {
        _instance = this;
        // Keeps this object and all its loaded state alive when scenes are loaded.
        DontDestroyOnLoad(DataM.Instance.gameObject);



        // The key list has to be set before the first EncryptedPlayerPrefs.GetInt call, which
        // happens in Start.
        EncryptedPlayerPrefs.keys = new string[] {"KEY_PLACEHOLDER_1","KEY_PLACEHOLDER_2","KEY_PLACEHOLDER_3" }; 
    
    }

    /// <summary>
    /// Loaded in Start from EncryptedPlayerPrefs key FS, defaulting to 0. This class reads it but
    /// never writes it.
    /// </summary>
    public int isGameFirst;

    /// <summary>
    /// Coupon flags loaded in Start. CP1 and CP2 come through EncryptedPlayerPrefs, and CP3 through
    /// plain PlayerPrefs. All default to 0.
    /// </summary>
    public int isCoupon_drilldrill;
    public int isCoupon_indies777;
    public int isCoupon_newSchool;

    /// <summary>
    /// English and Russian name tables, filled in Start in the same order as DrillName, ItemName
    /// and ItemRoyalName.
    /// </summary>
    public  string[] DrillNameEN;
    public string[] ItemNameEN;
    public string[] ItemRoyalNameEN;

    public string[] DrillNameRS;
    public string[] ItemNameRS;
    public string[] ItemRoyalNameRS;


    /// <summary>
    /// Holds the one-time copy flag read from the Antti key in Start.
    /// </summary>
    private int isAntti;

    /// <summary>
    /// ObscuredInt keeps the value scrambled in memory and converts implicitly to and from int,
    /// which is how Start and the get and save methods assign it.
    /// </summary>
    public ObscuredInt RubyNumAnti;
    public ObscuredInt DrillTypeMaxAnti;
    
     /// <summary>
     /// 0 until IsAdmobRemove sets it to 1. It is loaded from ObscuredPrefs key ADAT at the end of
     /// Start.
     /// </summary>
     public ObscuredInt isAdmob;

    /// <summary>
    /// The order matters: fixed tables first, then array sizing, then sprite setup, then each load
    /// followed by recoloring and counting, so colors and counts reflect loaded data.
    /// </summary>
    void Start()
    {

        // Both anti-cheat hooks are registered before any ObscuredPrefs access below, and both
        // route to handlers that log and quit.
        ObscuredCheatingDetector.StartDetection(OnCheaterDetected);
        ObscuredPrefs.onAlterationDetected = OnCheatingDetected;



        // Fixed ascending table from 10 up to 9900; it replaces whatever the Inspector held.
        DrillRange = new int[] {10, 50, 100, 200, 300, 400, 500, 600, 700, 800, 900, 1000, 1200,
         1400,1600,1800, 2000,2200,2400,2600,2800, 3000, 3200, 3400, 3600, 3800, 4000, 4200, 4400, 4600, 4800,
         5000,5200,5400,5600,5800, 6000 ,6100, 6200 ,6300 ,6400 ,6500 ,6700 ,6800, 6900, 7000 ,7100 ,7200 ,7300,
         7400,7500 ,7600 ,7700 ,7800 ,7900 ,8000 ,8100 ,8200 ,8300 ,8400 ,8500 ,8600 ,8700 ,8800 ,8900 ,9000,
         9100,9200 ,9300 ,9400 ,9500 ,9600 ,9700 ,9800 ,9900};


         // First and last entries are 0. The values in between rise from 10 to 460.
         DigUpKey = new int[]{0,10,15,20,25,30,35,40,45,50,55,60, 65,70,
         75,80,90,100,110,120,130 ,140 ,150, 160 ,170 ,180,190,200,210 
         ,220,230,240,250,260,270 ,280,290,300 ,320 ,340 ,360 ,380 ,400 ,
         420 ,440 ,460,0};

        // Also starts and ends with 0. The values in between run from 5 to 250.
        AutoDigUpRuby = new int[]{0,5,10,15,20,25,30,35,40,50,55,60,70,80,
        90,100,110,130,150,170,190,210,230,250,0};

      // Korean drill names. DrillNameEN and DrillNameRS below list the same drills in the same
      // order.
      DrillName = new string[]{"기본 드릴","나무 드릴","돌 드릴","유리 드릴","뼈 드릴","인형 드릴","슬라임 드릴",
    "불꽃 드릴","천사 드릴","열매 드릴","물 드릴","악마 드릴","고블린 드릴",

        "솜 드릴","부엉이 드릴","보석 드릴","여신 드릴","방패 드릴","꽃잎 드릴",
        "태양 드릴","드래곤 드릴","가면 드릴","케이크 드릴", "전구 드릴",
        "영혼 드릴","버섯 드릴","방울 드릴","얼음 드릴","인어 드릴",
        "벌집 드릴","큐브 드릴","바나나 드릴","장갑 드릴","하트 드릴",

        "도마뱀 드릴","무지개 드릴","골렘 드릴",
        "황금 드릴","마법사 드릴","황룡 드릴","번개 드릴",
        "흡혈귀 드릴","우주 드릴","주작 드릴","아이스크림 드릴","개구리 드릴","문어 드릴",
        "사신 드릴","체크 드릴","구미호 드릴","삐에로 드릴","호박 드릴",
        "눈사람 드릴","힐러 드릴","뿔 드릴","시계 드릴","항아리 드릴",

        "주사위 드릴","하피 드릴","주문서 드릴",
        "학생 드릴","달 드릴","고래 드릴","알 드릴",
        "선인장 드릴","졸린 드릴","바다 드릴","포션 드릴","가죽 드릴",

        "투구 드릴","우산 드릴","게 드릴","로봇 드릴", "팝콘 드릴"
  
        ,"외계인 드릴"
        
        };

    
      // Korean item names. The star comment lines inside the initializer only separate groups and
      // do not shift any index.
      ItemName = new string[]{"나무 조각","종이 비행기", "나뭇잎" , "시든 꽃","곤충 호박", "돌맹이","부서진 석상","돌 도끼",
                "조약돌", "구멍난 바위", "투명한 구슬", "빈 병","작은 거울", "유리 조각","반쪽 구슬" ,

                "동물 뼈","동물 이빨" ,"동물 가죽","동물 뿔" ,"동물 발자국" ,
        "마법사 인형" ,"동물 인형" ,"고블린 인형","슬라임 인형","고급 인형",
        "슬라임 흔적","변신 비약","끈적이는 액체", "넘치는 액체괴물","왕슬라임 왕관",
        "불에 탄 책","잘 익은 고기","화염 수정","끓는 비약","녹아내린 검",
        "천사의 숨결","천사의 날개","천사 석상","천국의 하프","대천사의 창",
        "만드레이크 열매","먹다 남은 과일","만드레이크 씨앗","미라 만드레이크","만드레이크 꽃",
       "빛나는 물병","사랑의 묘약", "체력 포션","얼어붙은 비약","불사의 비약",
        "악마의 숨결", "악마의 뿔장식", "마왕의 검","지옥의 문고리","마왕의 초상화","고블린 주머니","고블린 칼",
        "고블린 주술봉","고블린 부적","고블린 곡괭이","구름새 깃털","구름새 알",
        "벽화 조각","구름새 둥지","솜 방망이","부엉이 석상",   
        "올빼미 석상","소라카 평타","밤의 오카리나","늑대의 울음소리",    
        "보석 반지","보석 귀걸이",  "보석 목걸이","보석 팔찌","보석 왕관",
        "여신의 눈물","여신의 축복","부서진 여신의 동상","여신의 검","여신의 저울",
        "기사의 장검","기사의 투구","기사의 신발" ,"기사의 갑옷", "기사의 장갑" ,   
        "꽃 장식 핀" ,"무언가의 씨앗", "화분" , "꽃무늬 슬라임"   , "색종이 장미"  ,
    "태양 마차 바퀴",  "해바라기"     ,"태양의 신" , "태양 열쇠" , "하늘의 빛" ,
    "드래곤 비늘" , "새끼 드래곤"  , "드래곤 알"  , "드래곤 뿔"  , "드래곤 투구"  ,
    "고양이 가면" ,  "탈"     ,  "나비 가면"        , "부서진 가면" , "방독면" ,
    "달콤한 케이크" , "두근두근 포춘쿠기" , "달콤한 사탕"  , "달콤한 도넛"  , "따뜻한 커피",
    "반짝이는 전구" , "빛을 담은 수정" , "빛을 담은 병"  , "빛을 담은 구슬" ,"태양의 눈물" ,
    "영혼이 깃든 책" , "사신의 낫"   , "영혼의 해방"  , "종이학" , "영혼의 시계" ,  
    "독버섯"    ,"달걀 버섯"   , "무당 버섯" , "독개구리"  , "독약"  ,
    "고양이 방울" ,"신전의 종" ,  "트리 장식"    , "주술사의 방울", "방울뱀" ,
    "얼어붙은 반지",  "얼어붙은 체리",  "얼어붙은 검"  , "얼음 수정" , "얼어붙은 꽃"  ,
    "인어의 리라"  ,"조개 속의 진주" , "산호 귀걸이" , "바다의 창" , "소라 껍데기"  ,
   
    "꿀이 넘치는 벌집", "천연 밀랍 초", "꿀을 담은 그릇", "벌침", "꿀 꽃",
    "큐브 조각"  ,   "아이스 큐브" , "피라미드 큐브" , "저주의 큐브" , "네모난 지구본" ,
    "말린 바나나" ,  "키위 바나나" , "초코 바나나"   , "바나나 껍질"  ,"체리" ,
    "누군가의 장갑"  , "궁수의 장갑"  ,   "전사의 장갑" , "마법사의 장갑"  ,"블리츠크랭크 그랩"  ,  
    "사랑의 증표",  "사랑의 자물쇠",   "사랑의 쿠키",  "마음의 조각", "사랑의 열쇠" ,
    "도마뱀 꼬리", "도마뱀 알", "도마뱀 가죽", "리자드맨의 창" ,  "리자드맨의 갑옷",
    "무지개 귀걸이", "무지개 사탕", "헤카림 꼬리",  "무지개 칼" , "비눗방울",
    "골렘의 조각",  "마력이 깃든 룬", "골렘의 심장",   "이끼 낀 돌", "골렘의 영혼",
    "금괴" ,    "금광석" ,    "금반지"  ,    "금검"   ,    "금갑옷"   ,

    "마법사 지팡이",  "불의 마법 두루마리",  "물의 마법 비약"  , "땅의 마법서" ,   "어둠의 마법 수정",
    "황룡의 발톱" ,   "주작의 깃털"  ,   "백호의 털뭉치" ,    "청룡의 비늘"  , "현무의 이빨",
    "찌릿 건전지" ,   "불탄 나뭇가지" ,    "제우스의 번개"  , "힘이 담긴 보주" , "피뢰침" ,
    "음침한 관"    ,  "은으로 만든 잔"  , "박쥐 팬던트"  ,   "핏빛 웅덩이" , "뾰족한 틀니" ,
    "비확인 물질"  ,  "유성 조각"  ,    "영롱한 구슬" , "우주의 기운" ,   "외계 자전거" ,
    "불의 꽃"  ,"주작의 알" ,  "불의 칼",  "불의 지팡이" , "주작의 방패",
    "하드"  ,   "녹아내린 눈사람" ,  "각설탕" , "얼음 딸기"  ,  "빙수 얼음" ,
    "땡땡이 우산" , "개구리 알"  ,  "연꽃 잎"   , "종이 개구리" , "달팽이 집",
    "문어 선장 모자" , "크라켄 다리" , "부서진 뱃머리"  , "바다의 보물"  , "해적 깃발"  ,
    "사신의 낫"   , "누군가의 해골" , "죽은자의 온기" ,  "사신의 습격" ,   "저승사자의 갓" ,
    "체크 목도리" ,  "체크 시리얼" , "체크 바지"  ,  "체크 가방"  , "체크 탱탱볼" ,
    "싱싱한 간" ,  "여우 꼬리"  , "여우 문양"  ,   "영혼의 구슬" ,   "하얀 저고리"  ,
    "삐에로 신발" , "삐에로 가면"  , "삐에로 공"  , "삐에로 인형"  , "삐에로 모자" ,
    "호박 귀신 머리" , "호박 파이" , "호박맛 사탕" , "부서진 호박" , "길 잃은 유령"  ,
    "스노우 볼"  , "산타 인형"   , "입체 편지"  ,   "단단한 눈뭉치"  , "한쪽 양말"       ,

    //★★★★★★★★★★★ 10/09 신규 추가 ★★★★★★★★★★★ 
    "대용량 회복 물약",  "메르시 부활" ,  "즉시 회복제" , "소나 더블유",
    
    "프리스트의 십자가",  "녹용", "기아스의 투구" , "뿔 장식" , "뿔 나팔",
    "장수풍뎅이" , "태엽 장치" , "씨끄러운 알람 시계"  ,  "흐물흐물한 시계" , "시계추",
    
    "앙부일구" , "밑 빠진 항아리" , "망치와 항아리" , "오리엔탈 도자기" , "욕심의 항아리" , 
    "항아리 뚜껑",              "별 주사위"  , "금 체스말" , "할리갈리 종"  , "12면체 주사위" ,
    "부루마블 황금열쇠" ,        "하피의 깃털" , "하피 조각상" , "하피의 알" , "하피의 발톱" ,

    "하피의 인장" , "텔레포트 주문서" ,  "낡은 주문서" , "불마법 주문서" ,  "물마법 주문서" ,

    "묶여있는 주문서" ,         "마법학교 망토" , "마법학교 모자" , "마법학교 도서" ,"마법사의 빗자루" ,
    
    "촛대", "초승달 마법봉" , "반월의 기운" , "드림캐쳐", "운명의 카드:달",
    
    "달을 담은 수프", "돌고래 동상" , "고래 고기" , "라분 닮은 고래" , "고래 영양제",
    
    "고래 인형" , "정체불명 알" , "동그란 알" , 
     "깨진 알",  "달걀 프라이" ,
    
     "작은 알" ,  "길죽한 선인장" , "동그란 선인장" , "선인장 꽃" , 
     
     
    "납작한 다육이" ,  "선인장 가시" ,
    
    //★★★★★★★★★★★ 10/17 신규 추가 ★★★★★★★★★★★
  
    "폭신폭신 베개" , "곰돌이 인형" , "수면 안대" , "야광 스티커", "아메리카노", 
    
    "바다 조개" , "해마" , "뼈만 남은 물고기" , "진주 귀걸이" , "산호" ,
    
    //★★★★★★★★★★★ 10/29 신규 추가 ★★★★★★★★★★★ 

    "속도의 포션" , "회복 알약" , "대용량 포션" , "공격력 포션" , "반창고" ,

    "호랑이 가죽" , "악어 가죽" , "부드러운 비단" , "인조 가죽" , "가죽 자켓" ,

    "기사 투구" , "악당 투구" , "정신지배 투구" , "장군 투구" , "역병의사 가면" ,

    "찢어진 우산" , "장화" , "우비" , "뒤집힌 우산" , "하늘색 물고기" ,

    "집게발" , "새우" , "문어" , "가재" , "소라게" ,

    //★★★★★★★★★★★ 10/30 신규 추가 ★★★★★★★★★★★ 

    "모듈" , "바퀴" , "케이블" , "렌즈" , "나사" ,

    "옥수수 알갱이" , "시원한 콜라" , "영화관 안경" , "영화 티켓" , "슬레이트" ,

    "미확인비행물체" , "우주 혜성" , "외계 통신 장치" , "히치하이커 안내서" , "외계인 총"

    };
  


     // Nine entries from 10 to 90, then a long run of 100, then a run of 150.
     DrillUpRuby = new int[]{10,20,30,40,50,60,70,80,90,
     100,100,100,100,100,100,100,100,100,100,100,100,100,100,
     100,100,100,100,100,100,100,100,100,100,100,100,100,100,
     100,100,100,100,100,100,100,100,100,100,100,100,100,100,
     100,100,100,100,100,100,100,100,100,100,100,100,100,100,
     150,150,150,150,150,150,150,150,150,150};


      // Korean royal item names. ItemRoyalNameEN and ItemRoyalNameRS follow the same order.
      ItemRoyalName = new string[]{"기사단장의 방패", "무지개 꽃", "태양의 문양", "뾰족한 드래곤", "어느 부족의 가면", "천상의 맛",
        "요정의 불빛", "저주의 영혼", "버섯 마을", "하늘의 소리", "얼음 새", "인어의 왕관", "벌집의 수정체", "압축된 힘의 큐브",
        "원숭이의 바나나왕관", "영웅의 장갑", "사랑의 백조", "잠복중인 리자드맨", "알쏭달쏭 보물상자", "잠에서 깨어난 골렘",
        "황금 매듭", "마법사의 모자", "전설의 황룡", "전기 고양이", "드라큘라의 아침", "우주 원석", "주작이여",
        "딸기 파르페", "개구리와 달팽이", "별무늬 문어", "외로운 사신", "줄무늬 리본", "염원의 구미호", "난쟁이 삐에로",
        "호박 마차", "눈사람 요정", "신비로운 구슬", "유니콘 동상", "우주 전용 시계", "항아리 정령",
        "최강의 검과 방패 카드","하피의 목걸이" , "봉인된 드래곤 소환서",
        "마법학교 학용품세트" ,
        "아르테미스의 활" , "순수한 고래 영혼",
        "부화하는 봉황" , "인사하는 선인장",  
        
        "잠든 요정"  , "바다의 보석", "부활의 포션" ,
        "거인의 가죽신발"
        , "발키리의 투구" , "꽃무늬 양산" , "잘생긴 대왕 게",
        
        "심심한 로봇" , "손 안의 작은 극장"
        , "영상 보다 잠든 외계인"
        }; 




 
      // English drill names in the DrillName order.
      DrillNameEN = new string[]{"Basic Drill","Wood Drill","Stone Drill","Glass Drill","Bone Drill","Doll Drill","Slime Drill",
    "Fire Drill","Angel Drill","Fruit Drill","Water Drill","Devil Drill","Goblin Drill",

        "Cotton Drill","Owl Drill","Jewel Drill","Goddess Drill","Shield Drill","Petal Drill",
        "Sun Drill","Dragon Drill","Mask Drill","Cake Drill", "Light Drill",
        "Spirit Drill","Mushroom Drill","Bell Drill","Ice Drill","Mermaid Drill",
        "Honeycomb Drill","Cube Drill","Banana Drill","Glove Drill","Heart Drill",

        "Lizard Drill","Rainbow Drill","Golem Drill",
        "Golden Drill","Wizard Drill","YellowDragon Drill","Lightning Drill",
        "Vampire Drill","Space Drill","Phoenix Drill","Icecream Drill","Frog drill","Octopus Drill",
        "Death Drill","Checky Drill","Goomeeho Drill",
        "Pierrot Drill","Pumpkin Drill",
        "Snowman Drill","Healer Drill","Horn Drill","Watch Drill","Pot Drill",

        "Dice Drill","Harpy Drill","Scroll Drill",
        "Student Drill","Moon Drill","Whale Drill","Egg Drill",
        "Cactus Drill","Sleepy Drill","Sea Drill","Potion Drill","Leather Drill",

        "Helmet Drill","Umbrella Drill","Crab Drill","Robot Drill", "Popcorn Drill",

        "Alien Drill"
        };

    
      // English item names in the ItemName order, grouped by the same star comment markers.
      ItemNameEN = new string[]{"Wood Piece","Paper Plane", "Leaf" , "Dead Flower","Insect Pumpkin", "Rock","Broken Statue","Stone Ax" ,
              "Cobblestone", "Hole Rock", "Clear Bead", "Empty Bottle","Small Mirrors", "Glass Pieces","Half Beads",

                "Animal Bone","Animal Teeth" ,"Animal Skin","Animal Horn" ,"Animal Footprint" ,
        "Wizard Doll" ,"Animal Doll" ,"Goblin Doll","Slime Doll","Human Doll",
        "Slime Trail","Change Potion","Sticky Liquid ", "Liquid Monster","King Slime Crown",
        "Burned Book","Ripe Meat","Flame Crystal","Boiling Potion","Melted Sword",
        "Breath of Angel","Wings of Angel","Angel Statue","harp of Heaven","Archangel's Spear",
        "Mandrake Fruit","Eat Leftover Fruit","Mandrake Seed","Mandrake Mummy","Mandrake Flower",
       "Shining Bottle","Love Potion", "HP Potion","Frozen Potion","Immortal Potion",
        "Breath of Devil", "Devil's Horn", "Devil's Sword","Hell's Handle","Portrait of Devil","Goblin Pocket","Goblin Knife",
        "Goblin Wand","Goblin Charm","Goblin Pickax","Cloud Bird Feather","Cloud Bird Egg",
        "Mural Sculpture","Cloud Bird Nest","Cotton Bat","Owl Statue",   
        "Owl Statue","Soraka Attack","Night Ocarina","Wolf's cry",    
        "Jewelry Ring","Jewelry Earring",  "Jewelry Necklace","Jewelry Bracelet","Jewelry Crown",
        "Tears of Goddess","Blessings of Goddess","Broken Statue of Goddess", "Goddess's Sword", "Goddess's Scale",
        "Knight's Sword","Knight's Helmet","Knight's Shoes" ,"Knight's Armor", "Knight's Gloves" ,   
        "Flower Pin" ,"Seed of Something", "Flowerpot" , "Floral Slime"   , "Paper Rose"  ,
        "Sun Carriage Wheel",  "Sunflower"     ,"God of Sun" , "Sun Key" , "Light of Sky" ,
        "Dragon Scales" , "Little Dragon"  , "Dragon Egg"  , "Dragon Horn"  , "Dragon Helmet"  ,
        "Cat Mask" ,  "Tal"     ,  "Butterfly Mask"        , "Shattered Mask" , "Gas Mask" ,
        "Sweet Cake" , "Fortune Cookie", "Sweet Candy"  , "Sweet Donut"  , "Warm Coffee",
        "Glittering Light Bulb" , "Light Crystal", "Bottle with Light"  , "Bead with Light" ,"Tears of Sun" ,
        "Book of Souls" , "Death's Scythe"   , "Liberation of Soul"  , "Paper Bird" , "Soul Watch" ,  
        "Poisonous Mushroom"    ,"Yellow Mushroom"   , "Red Mushroom" , "Poison Frog"  , "Poison"  ,
        "Cat Bell" ,"Temple Bell" ,  "Tree Decorations"    , "Bell of Shaman", "Rattlesnake" ,
        "Frozen Ring",  "Frozen Cherry",  "Frozen Sword"  , "Ice Crystal" , "Frozen Flower"  ,
        "Lyre of Mermaid"  ,"Shell Pearl" , "Coral Earring" , "Spear of Sea" , "Conch"  ,
   
        "Honeycomb", "Beeswax Candles", "Honey bowl", "Bee Sting", "Honey Flower",
        "Cube Piece"  ,   "Ice Cube" , "Pyramid Cube" , "Curse of Cube" , "Square Globe" ,

        "Dried Banana" ,  "Kiwi Banana" , "Chocolate Banana"   , "Banana Peel"  ,"Cherry" ,
     "Someone's Gloves"  , "Archer's Gloves"  ,   "Warrior's Gloves" , "Wizard's Gloves"  ,"Blitzcrank Grab"  ,  
        "Ring of Love",  "Lock of Love",   "Cookie of love",  "piece of heart", "Key of Love" ,
        "Lizard Tail", "Lizard Egg", "Lizard Skin", "Lizardman's Spear" ,  "Lizardman's Armor",
        "Rainbow Earrings", "Rainbow Candy", "Hecarim Tail",  "Rainbow Knife" , "Bobble",
        "Piece of Golems",  "Enchanted Rune", "Heart of Golem",   "Mossy Stone", "Spirit of Golem",
        "Gold bullion" ,    "Gold Ore" ,    "Gold Ring"  ,    "Gold Sword"   ,    "Gold Armor"   ,

        "Magic Wand",  "Magic Scroll of Fire",  "Magic Potion of Water"  , "Spell of Earth" ,   "Magic Crystal of Darkness",
        "Yellow Dragon's Claw" ,   "Red Phoenix's Feather"  ,   "White Tiger's Feathers" ,    "Blue Dragon's Scale"  , "Black Tortoise's teeth",
        "Batterie" ,   "Burning Branches" ,    "Zeus Lightning"  , "Orb" , "Lightning Rod" ,
        "Coffin"    ,  "Silver Cup"  , "Bat Pendant"  ,   "Blood Puddle" , "Artificial Tooth" ,
        "Unidentified Material"  ,  "Piece of Meteor"  ,    "Bright beads" , "Cosmic Energy" ,   "ET bicycle" ,
        "Flower of Fire"  ,"Red Phoenix's Egg" ,  "Sword of Fire",  "Wand of Fire" , "Red Phoenix's Shield",
        

        
        "Hard Icecream"  ,   "Melted Snowman" ,  "Sugar" , "Ice Strawberry"  ,  "Sherbet" ,
        "Dotty Umbrella" , "Frog Egg"  ,  "Lotus Leaf"   , "Paper Frog" , "Snail House",
        "Octopus Cap" , "Kraken Leg" , "Broken Prow"  , "Treasure of Sea"  , "Pirate Flag"  ,
        "Death's Scythe"   , "Someone's Skull" , "Warmth of Dead" ,  "Death's Soul" ,   "Death's Hat" ,
        "Checky Shawl" ,  "Checky Serial" , "Checky Pants"  ,  "Checky bag"  , "Checked Ball" ,
        "Fresh Liver" ,  "Fox Tail"  , "Fox Pattern"  ,   "Bead of Soul" ,   "White Clothes"  ,
        "Pierrot Shoes" , "Pierrot Mask"  , "Pierrot ball"  , "Pierrot Doll"  , "Pierrot Hat" ,
        "Pumpkin Ghost Head" , "Pumpkin Pie" , "Pumpkin Candy" , "Shattered Pumpkin" , "Stray Ghost"  ,
        "Snowball"  , "Santa doll"   , "Letter"  ,   "Solid snowball"  , "One sock"       ,

    //★★★★★★★★★★★ 10/09 신규 추가 ★★★★★★★★★★★ 
    "Mass HP Potion",  "Mercy Revival" ,  "Instantly Recovery" , "Sona W",
    
    "The Cross of the Priest",  "Deer antlers", "Gia's helmet" , "Horn decoration" , "Horn trumpet",
    "Beetle" , "Clock spring" , "Alarm Clock"  ,  "Soft Clock" , "Clock pendulum",
    
    "Angbuilgu" , "Hollow Pot" , "Hammer and Pot" , "Oriental Pottery" , "Greedy Pot" , 
    "Pot Lid",              "Star Dice"  , "Gold Chess" , "Harigali Bell"  , "Dodecahedron" ,
    "Marble Golden Key" ,        "Harpy's Feather" , "Harpy Sculpture" , "Harpy's Egg" , "Harpy's Claw" ,

    "Harpy's Seal" , "Teleport Scroll" ,  "Old Scroll" , "Fire Magic Scroll" ,  "Water Magic Scroll" ,

    "Tied Scroll" ,         "Magic School Robe" , "Magic School Hat" , "Magic School Book" ,"Wizard's Broom" ,
    
    "Candlestick", "Crescent Wand" , "Half Moon's Aura" , "Dream Catcher", "Cards: Moon",
    
    "Moon Soup", "Dolphin Statue" , "Whale Meat" , "Whale resembling Laboon" , "Whale Nutrition",
    
    "Whale Doll" , "Unidentified Egg" , "Round Eggs" , 
     "Broken Egg",  "Egg fries" ,
    
     "Small Egg" ,  "Long Cactus" , "Round Cactus" , "Cactus Flower" , 
     
     
    "Flat Cactus" ,  "Cactus Thorn" ,
    
    //★★★★★★★★★★★ 10/17 신규 추가 ★★★★★★★★★★★
  
    
    "Minky pillow" , "Bear doll" , "Sleeping eye" , "Luminous sticker", "Americano", 
    
    "Seashells" , "Seahorses" , "Fish bones" , "Pearl earring" , "Coral" ,
    
    //★★★★★★★★★★★ 10/29 신규 추가 ★★★★★★★★★★★ 

    "Potion of Speed" , "Recovery Pill" , "Large Potion" , "Attack Potion" , "Bandage" ,

    "Tiger leather" , "Crocodile leather" , "Soft silk" , "Artificial leather" , "Leather jacket" ,

    "Knight Helmet" , "Vicious Helmet" , "Mental Domination Helmet" , "Korean Helmet" , "Plague Doctor Mask" ,

    "Torn umbrellas" , "boots" , "rainwear" , "inverted umbrellas" , "blue fish" ,

    "claw" , "shrimp" , "octopus" , "crayfish" , "hermit crab" ,

    //★★★★★★★★★★★ 10/30 신규 추가 ★★★★★★★★★★★ 

    "Module" , "wheel" , "cable" , "lens" , "screw" ,

    "Corn" , "cool coke" , "cinema glasses" , "movie tickets" , "slate" ,

    "Unidentified flying objects" , "space comets" , "extraterrestrial communication devices" , "hitchhiker guides" , "alien guns"

    };
  


    

      // English royal item names in the ItemRoyalName order.
      ItemRoyalNameEN = new string[]{"Shield of the Knight", "Rainbow Flower", "Pattern of the Sun", "Sharp Dragon", "A Tribal Mask", "Heavenly Taste",
        "The Light of the Fairy", "The Curse of the Soul", "Mushroom Village", "Sound of the Sky", "Ice Bird", "Crown of Mermaid", "Honeycomb Crystal", "Cube of Power",
        "Banana Crown", "Gloves of Heroes", "Swans of Love", "Undercover Lizardmen", "Moon Treasure Box", "Awake Golem",
        "Golden Knot", "Witch's Hat", "Legendary Yellow Dragon", "Electric Cat", "Dracula's Morning", "Universe Ore", "Red Phoenix",
        "Strawberry Parfait", "Frog and snail", "Star design Octopus", "Lonely Death", "Striped Ribbon", "Wishful Goomeeho", "Dwarf Pierrot",
        "Pumpkin Wagon", "Snowman Fairy", "Mysterious Bead", "Unicorn Statue", "Space Watch", "Pot fairy",
        "Strongest Sword and Shield Card","Harpy's Necklace", "Sealed Dragon Scroll",
      
      
        "Magic School Set",
        "Artemis Bow" , "Pure Whale Soul",
        "Phoenix Hatching" , "Greeting Cactus" , 
        
        
        "Sleeping Fairy"  , "Jewel of the Sea" , "Potion of Resurrection" ,
        
        "Giant Leather Shoes" , "Valkyrie Helm" , "Flower pattern sunshade" , "handsome Great King crab" , 
        
        
        "Bored robot" ,"A small theater in your hand"  , "An alien who goes to sleep"
    
    };





         // Russian drill names in the DrillName order.
         DrillNameRS = new string[]{"основной бура","Дерево бура","Камень бура","Стакан бура","кость бура","Кукла бура","тина бура",
    "Огонь бура","ангел бура","Фрукты бура","вода бура","дьявол бура","гоблин бура",

        "Хлопок бура","Сова бура","Ювелирное бура","богиня бура","Щит бура","Лепесток бура",
        "солнце бура","Дракон бура","маскировать бура","Кекс бура","Легкий бура",
        "Дух бура","Гриб бура","колокол бура","лед бура","Русалка бура",
        "ячеистый бура","куб бура","Банан бура","Перчатка бура","Сердце бура",

        "ящерица бура","радуга бура","Голем бура",
        "золотой бура","колдун бура","Желтый дракон бура","Лампочка бура",
        "молниеносный бура","Космос бура","Феникс бура","Мороженое бура","Лягушка бура","Осьминог бура",
        "Смерть бура","Проверить бура","Goomeeho бура",
        "Пьеро бура","тыква бура",
        "Снеговик бура","целитель бура","рожок бура","Смотреть бура","яс бура",

        "игра в кости бура","гарпия бура","манускрипт бура",
        "Студент бура","Луна бура","Whale бура","Яйцо бура",
        "Кактус бура","Сонный бура","море бура","Зелье бура","Кожаный  бура",

        "Шлемовой бура","Зонтик бура","крабов бура","роботизированное  бура", "Попкорн бура",

        "Чужой бура"
        };
    
    
  
      // Russian royal item names in the ItemRoyalName order.
      ItemRoyalNameRS = new string[]{ 
        "Щит рыцаря", "цветок радуги", "узор Солнца", "остроконечный дракон", "Племенная Маска", "Небесный Вкус",
        "Свет Феи", "Проклятие Души", "Деревня грибов", "Звук неба", "Ледяная птица", "Корона Русалки", 
        "Сотовый Кристалл", "Куб силы",
        "Корона бананов", "Перчатки Героев", "Лебеди Любви", "Тайные Ящерицы", 
        "Луна сокровищница", "Голый голема",
        "Золотой узел", "Шляпа ведьмы", "Легендарный желтый дракон", "Электрический кот", "утро Дракулы", "Руда Вселенной", "Красный Феникс",
        "Клубничный парфе", "Лягушка и улитка", "Звездный дизайн Осьминог", "Одинокая смерть", "Полосатая лента", "Фокс желания", "Карлик Пьеро",
        "тыквенный вагон", "фея снеговика", "таинственная бусина", "статуя единорога", "Космический дозор", "Пот фея",
        "Сильнейший меч и карта щита","Ожерелье Гарпии", "Запечатанный свиток Дракона",
        "Комплект магической школы",
        "Лук Артемиды" , "Душа чистого кита",
        "Вылупление Феникса" , "Приветствие кактуса",
        
        "Спящая фея" , "Драгоценный камень моря", "Зелье воскрешения",
        "Гигантская кожаная обувь"
        , 
        "Валькирийский шлем" , "Зонтик цветочного узора" , 
        "красивый краб Великого короля",
        
        "Скучающий робот" , "Маленький театр в ваших руках" 
        ,
        "Иностранец, который ложится спать"
        
        }; 



     // Russian item names in the ItemName order.
     ItemNameRS = new string[]{"Деревянный кусок",
      "Бумажная плоскость", "Лист" , "Мертвый цветок",
                "Тыквенная тыква", "Скала",
      "Сломанная статуя",
        "Каменный топор",
              
              "Булыжник", "Отверстие", "Чистая бусина", "Пустая бутылка",
      "Маленькие зеркала", "Стеклянные кусочки",
      "Полу-бисер",
     
                "животная кость",  
      "Зубы животных" , 
      "Кожа животных",
      "Рог животных",
      "След животных",
      
    "Кукла Волшебная",
    "Кукла животных",
    "Кукла гоблинов",
    "Кукла слизняков", 
    "Кукла человека",
    
    "слизь тропинка",
    "Зелье изменения",
    "Липкая жидкость ",
    "Жидкий монстр",
    "король слизь коронка",
    
    "Горящая книга",
    "Спелое мясо",
    "Кристалл пламени",
     "Кипящее зелье",
    "Мелкий меч",
    
    "Дыхание ангела",
    "Крылья ангела",
    "Статуя ангела",
    "Арфа неба", 
     "Копье Архангела",
    
    "Мандраговая фрукт",
    "Ешьте оставшиеся фрукты",
    "Мандраговая Семя", 
    "Мандраговая мумия",
    "Мандраговая цветок",
    
    "Сияющая бутылка",
    "Зелье любви",
    "Зелье HP",
    "Замерзшее зелье",
    "Бессмертное зелье",
    
    "Дыхание дьявола", 
    "Дьявольский рог",
    "Меч дьявола", 
    "Адская ручка",
    "Портрет дьявола",
    
    "Гоблинский карман",
    "Гоблинский нож",
    "Гоблинская палочка",
    "Очарование гоблинов", 
    "Гоблин Пикакс",
    
    "Пепел облачной птицы", 
    "Яйцо облачной птицей",
    "Скульптура Mural",
    "Облако птицы гнездо", 
    "Хлопок Бат",
    
    "Статуя совы",  
     "Статуя совы", 
     "Атака Сорака", 
      "Ночная Окарина", 
        "Волк волка",
 

    "Ювелирное кольцо", 
    "Ювелирная серьга",
    "Ювелирное ожерелье", 
    "Браслет ювелирных изделий", 
    "Ювелирная корона",
    
    "Слезы богини",
    "Благословения Богини",
    "Сломанная статуя Богини",
    "Меч Богини",
    "Шкала Богини",
    
    "Рыцарский меч" ,
    "Рыцарский шлем",
    "Рыцарская обувь" , 
    "Рыцарская доспеха",
    "Рыцарские перчатки",
    
    "Цветочный штифт", 
    "Семя чего-то",
    "Цветочный горшок" , 
    "Цветочный слизь",
    "Бумажная роза",
    
    "Колесо обозрения Солнца",
    "Подсолнух",
    "Бог солнца" , 
    "Ключ солнца" , 
    "Свет небес",
    
    "Для клешней", 
    "Маленький дракон",
    "Драконье яйцо",
    "Дракон-Хорн" , 
     "Дракон-шлем",
    
    "Маска кошек",
    "Tal" , 
    "Маска бабочек",
    "Разрушенная маска", 
    "Газовая маска",
    
          "сладкий пирог",
      "печенье счастья",
      "сладкая конфета",
      "сладкий пончик",
      "теплый кофе",
      
      "Блестящая лампочка",
      "Кристалл света",
      "Бутылка со светом",
      "Бусина со светом",
      "Слезы солнца",
  
      "Книга душ",
    "Коса Смерти",
    "Освобождение души",
    "Бумажная птица" , 
    "Наблюдение за душой",
    
    "Ядовитый гриб",
    "Желтый гриб",
    "Красный гриб",
    "Ядовитая лягушка",
    "Яд",
    
    "Колокольчик кошек",
    "Колокол колокола", 
    "Украшения деревьев",
    "Колокол шаманов",
    "Гремучая змея", 
    
    "Замороженное кольцо" ,
    "Замороженная вишня",
    "Замороженный меч",
    "Кристалл льда", 
    "Замороженный цветок",
    
    "Лира Русалки",
    "жемчужный" , 
    "Коралловая серьга",
    "Копье моря" , 
    "Конч",
    
          
      "Сотовые", "Свечи пчелиного воска", "Медовая чаша", "Пчела Стинг", "Медовый цветок",
      
       "Кубический кусок", "Кубик льда",
        "Пирамида куб", "Проклятие куба",
      "Квадратный глобус",
    "Сушеный банан",
    "Киви банан" , 
    "Шоколадный банан", 
     "Банановая пила",
    "Черри", 

    "Перчатки чьего-то",
    "Перчатки стрелка",
    "Перчатки воина" , 
     "Перчатки волшебника", 
      "Захват Блицкранка",
      
    "Кольцо любви", 
    "Замок любви",
    "Печенье любви" , 
    "кусочек сердца", 
    "Ключ любви", 
    
    "Ящерица Хвост",
    "Ящерица Яйцо",
    "Ящерица Кожа" , 
     "Копье ящерицы", 
    "Броня ящерицы",
    
    "Радужные серьги", 
    "Радужная конфета",
    "Хекарим хвост" , 
    "Радужный нож", "Боббл", 
    
    "Кусочек големов",
    "Зачарованная руна",
    "Сердце Голема", 
    "Моссовый камень",
    "Дух Голема",
    
    "Золотой слиток", 
    "Золотая руда" , 
     "Золотое кольцо",
    "Золотой меч", 
    "Золотая броня",
    
    "Волшебная палочка",
    "Волшебный свиток огня",
    "Волшебное зелье воды", 
    "Заклинание Земли",
     "Волшебный кристалл тьмы",
      
    "Коготь желтого дракона",
    "Перо красного феникса",
    "Перья белого тигра", 
     "Масштаб голубого дракона",
    "Черные зубы Черепахи",  
    
    "батареи", 
    "Пылающие ветви",
    "Зевс молния", 
    "Орб",
    "Молниеотвод",
    
    "Гроб",
    "Серебряный кубок",
    "Бат кулон", 
    "Кровавая лужа",
    "Искусственный зуб",
     
      "Неопознанный материал",
      "Кусок метеор", 
      "Яркие бусины",
    "Космическая энергия",
    "ET велосипед", 
     
      "Цветок огня",
      "Яйцо красного Феникса",
      "Меч Огня" , 
     "Жезл Огня", 
      "Щит Красного Феникса",
      
      "мороженое",
       "Расплавленный снеговик",
       "Сахар", 
        "Клубника льда",
    "Шербет", 
    
      "Точечный зонтик",
      "Яйцо лягушки",
      "Лист лотоса", 
     "Бумажная лягушка",
     "Дом улиток",
    "Осьминог Кап",
     
      
      "Кракская нога", 
      "Сломанная игра",
    "Сокровище моря",
    "Пиратский флаг", 
     
    "Коса Смерти",
    "Череп чья-то",
    "Тепло мертвых",
    "Душа смерти",
    "Шляпа смерти",
    
    "проверенный шаль",
    "проверенный сериал",
    "проверенные штаны",
    "чек-чемодан",
    "проверенный мяч",
    
    
      "Свежая печень",
      "Фокс Хвост", 
      "Фокс паттерн",
     "Бусина души",
      "Белая одежда",
      
      "Пьеро обувь",
      "Пьеро маска",
      "Пьеро шар", 
      "Пьеро кукла", 
    "Пьеро шляпа",
    
    "Тыквенный призрак", 
    "Тыквенный пирог",
    "Конфета тыквы",
    "Разрушенная тыква",
    "Бродячий Призрак",
    
      "Снежок",
      "Санта кукла", 
      "Письмо",
      "Солидный снежок", 
      "Один носок" ,
      
    //★★★★★★★★★★★ 10/09 신규 추가 ★★★★★★★★★★★ 
      "массовое зелье HP", 
      "возрождение милосердия", 
      "мгновенное восстановление",
      "Sona W",
      
      "Крест священника",
      "рога оленя",
      "шлем Гии",
      "украшение рога",
      "роговая труба",
      
      "жук",
      "часы устройство",
      "будильник",
      "мягкие часы", 
      "маятник часов",
      
      "Angbuilgu",
      "Полый горшок",
      "Молот и горшок",
      "Восточная керамика",
      "Жадный горшок",
      "Горшок с крышкой",

      "Звездные кости",
      "Золотые шахматы",
      "Харигали Белл",
      "Додекаэдр",
      "Мраморный золотой ключик",
      
      "Перо гарпии", 
      "Скульптура Гарпии",
      "Яйцо Гарпии",
      "Коготь Гарпии", 
      "Печать Гарпии", 
      
      "Свиток телепорта", 
      "Старый прокрутки",
      "Свиток огня магии", 
      "Волшебный свиток",
      "Связанный свиток", 
      
      "Волшебная школьная одежда", 
      "Волшебная школьная шляпа",
      "Волшебная школьная книга", 
      "Мастерская волшебника", 
      "Подсвечник",  
      
      "Полумесячная палочка",
      "Аура полумесяца", 
      "Захват мечты", 
      "Карты: Луна",
      
      "Лунный суп",
      "Статуя дельфина", 
      "Китовое мясо", 
      "Laboon", 
      "Китовое Дополнения", 
      
      "Кукла китов", 
      "Неопознанное яйцо", 
      "круглые яйца", 
      "сломанное яйцо",
      "яичный картофель",
    
      "маленькое яйцо" ,
      "Кактус" , 
     "Круглый кактус",
     "Цветок кактуса", 
       
     "Плоский кактус" , 
      "Кактус Торн" ,
      
      "Minky pillow",
      "Медвежья кукла", 
     "Спящий глаз",
     "Световая стикер", 
     "Americano" ,
      
     "Морские ракушки" , 
      "Морские коньки" , 
      "Рыбные кости",
     "Жемчужная серьга",
     "Коралл" ,
     
      "Зелье скорости" , 
      "Восстанавливающая пилюля" , 
      "Большое зелье" , 
      "Зелье атаки" , 
      "Бинт" ,
    
      "Кожа для тигров" , 
      "Крокодиловая кожа" , 
      "Мягкий шелк" , 
      "Искусственная кожа" , 
      "Кожаная куртка" ,
    
      "Рыцарский шлем" , 
      "Порочный шлем" , 
      "Шлем умственного господства",
      "Корейский шлем" , 
      "Маска чумы" ,
    
      "Раздираемые зонтики" , 
      "сапоги" , 
      "непромокаемая одежда" , 
      "перевернутые зонтики" , 
      "голубая рыба" ,
    
      "когти" ,
      "креветки" ,
      "осьминоги" , 
      "раки" , 
      "раки-отшельники" ,
      
      "Модуль" ,
      "колесо" , 
      "кабель" , 
      "объектив" , 
      "винт" ,
      
      
      
      "Кукуруза" ,
      "прохладный кокс" , 
      "кино-очки" , 
      "билеты в кино" , 
      "сланец" ,

      "Неопознанные летающие объекты" ,
      "космические кометы" ,
      "внеземные устройства связи" ,
      "путеводители автостопом" ,
      "чужеземные пушки"

      };

        // The arrays are sized here from the Inspector counts, so those counts must be set before
        // play, and every later loop uses them as bounds. New arrays start all false or all 0,
        // which is what the load methods fall back on when nothing is saved.
        isDrill = new bool[DrillNum];
        isItem = new bool[ItemNum];
        IS.isItemSave = new bool[ItemNum];
        isItemRoyal = new bool[ItemRoyalNum];
        IRS.isItemRoyalSave = new bool[ItemRoyalNum];
        ItemRoyalRange = new int[ItemRoyalNum];
        IRS.ItemRoyalRange = new int[ItemRoyalNum];

        // Read through EncryptedPlayerPrefs with the keys set in Awake. A missing key gives 0.
        isGameFirst = EncryptedPlayerPrefs.GetInt("FS", 0);
        isCoupon_drilldrill = EncryptedPlayerPrefs.GetInt("CP1", 0);
        isCoupon_indies777 = EncryptedPlayerPrefs.GetInt("CP2", 0);
        // Read with plain PlayerPrefs rather than EncryptedPlayerPrefs like CP1 and CP2.
        isCoupon_newSchool = PlayerPrefs.GetInt("CP3", 0);

        // The first ItemColor paints every item black because isItem is still all false here. The
        // second, after loading and counting, shows the saved ownership.
        UIinit();
        ItemColor();

        Get_ItemSave();
        HasItemInit();
        ItemColor();

        // One-time reset guarded by the 2_3_30 flag. On a launch where the flag is 0,
        // ItemRoyalInit clears royal ownership, sets every range to 10 and saves, replacing any
        // royal save already stored. The flag is then set and flushed, so later launches skip this
        // step.
        int royalInitDone = PlayerPrefs.GetInt("2_3_30", 0);
        if (royalInitDone == 0)
        {
            ItemRoyalInit();
            PlayerPrefs.SetInt("2_3_30", 1);
            PlayerPrefs.Save();
        }
        // Load, then recolor, then count, so HasItemRoyal matches the loaded flags.
        Get_ItemRoyalSave();
        ItemRoyalColor();
        HasItemRoyalInit();

        // Restores the four timestamps if a save exists.
        Get_GMTimeData();

        // One-time copy. When Antti is 0, the plain PlayerPrefs values under RNS and DTMS are
        // copied into ObscuredPrefs under RNSAT and DTMSAT, and Antti is set to 1 so later
        // launches use only the obscured copies. Missing old keys copy as 0.
        isAntti = PlayerPrefs.GetInt("Antti", 0);
        if (isAntti == 0)
        {
            RubyNumAnti = PlayerPrefs.GetInt("RNS", 0);
            ObscuredPrefs.SetInt("RNSAT", RubyNumAnti);
            ObscuredPrefs.Save();

            DrillTypeMaxAnti = PlayerPrefs.GetInt("DTMS", 0);
            ObscuredPrefs.SetInt("DTMSAT", DrillTypeMaxAnti);
            ObscuredPrefs.Save();

            PlayerPrefs.SetInt("Antti", 1);
            PlayerPrefs.Save();
        }

        // Read last, after the one-time copy, from ObscuredPrefs with a default of 0.
        isAdmob = ObscuredPrefs.GetInt("ADAT", 0);
    }


    
    /// <summary>
    /// Callback for ObscuredCheatingDetector, registered in Start. It logs and quits the
    /// application.
    /// </summary>
    void OnCheaterDetected()
    {
        Debug.Log("Gotcha!");

        Application.Quit();
    }

      /// <summary>
      /// Callback for ObscuredPrefs.onAlterationDetected. It responds the same way as
      /// OnCheaterDetected.
      /// </summary>
      void OnCheatingDetected()
    {
        Debug.Log("Gotcha!");

        Application.Quit();
    }
    /// <summary>
    /// Writes only to ObscuredPrefs and flushes. RubyNumAnti keeps its old value until RubyGet
    /// reloads it.
    /// </summary>
    public void RubySave(int n)
    {
       ObscuredPrefs.SetInt("RNSAT", n);
       ObscuredPrefs.Save();
    }
    /// <summary>
    /// Reloads from ObscuredPrefs on every call and caches the result in RubyNumAnti. It returns 0
    /// when nothing is stored.
    /// </summary>
    public int RubyGet()
    {
     RubyNumAnti = ObscuredPrefs.GetInt("RNSAT", 0) ; 
     return RubyNumAnti;
    }

   
    /// <summary>
    /// Unlike RubySave, this updates the cached field as well as the stored value.
    /// </summary>
    public void DrillTypeMax_Save(int n)
    {
       DrillTypeMaxAnti = n;
       ObscuredPrefs.SetInt("DTMSAT", n);
       ObscuredPrefs.Save();
    }
    /// <summary>
    /// Reloads from ObscuredPrefs on every call. It returns 0 when nothing is stored.
    /// </summary>
    public int DrillTypeMaxGet()
    {
     DrillTypeMaxAnti = ObscuredPrefs.GetInt("DTMSAT", 0) ; 
     return DrillTypeMaxAnti;
    }
    /// <summary>
    /// Stores 1 under ADAT, flushes, and then hides the banner at once through ADM.Instance.
    /// Nothing in this class sets the flag back to 0.
    /// </summary>
    public void IsAdmobRemove()
    {
        isAdmob = 1;
      ObscuredPrefs.SetInt("ADAT", isAdmob) ; //광고제거!!
      ObscuredPrefs.Save();

        ADM.Instance.bannerViewHide();
    }

    /// <summary>
    /// Assigns sprites by index. Each Image and Sprite array needs at least DrillNum, ItemNum or
    /// ItemRoyalNum entries, or the loop throws IndexOutOfRangeException.
    /// </summary>
    void UIinit()
    {
        
        for(i = 0; i < DrillNum; i++)
        {
            DrillImage[i].sprite = DrillSprite[i];
        }
        for(i = 0; i < ItemNum; i++)
        {
            ItemImage[i].sprite = ItemSprite[i];
        }
        for(i = 0; i < ItemRoyalNum; i++)
        {
            ItemRoyalImage[i].sprite = ItemRoyalSprite[i];
        }

    }
    /// <summary>
    /// Adds one per true flag to HasItem's current value and, unlike HasItemRoyalInit, does not
    /// zero it first. Example: with HasItem at 0 and isItem true at indices 2 and 5, the result is
    /// 2. Start calls it once, after loading.
    /// </summary>
    void HasItemInit()
    {
        for(i=0; i<ItemNum;i++)
        {
            if(isItem[i])
            {
                HasItem++;
            }
        }
        
    }
    
    /// <summary>
    /// Clears every drill, unlocks indices 0 through DrillTypeMax inclusive, then recolors.
    /// Example: DrillTypeMax 3 turns 0, 1, 2 and 3 white and leaves the rest black. DrillTypeMax
    /// must be below DrillNum, or the second loop indexes past isDrill.
    /// </summary>
    public void DrillInit(int DrillTypeMax) //초기 Drill 설정 
    {
        for(i = 0; i < DrillNum; i++)
        {
            isDrill[i] = false;
        }

        for(i = 0; i <= DrillTypeMax; i++)
        {
            isDrill[i] = true;
        }
        // Keeps the first drill unlocked even when DrillTypeMax is negative and the loop above
        // does not run.
        isDrill[0] = true;
         
        DrillColor();
    }
    /// <summary>
    /// Clears ownership and saves it. HasItem and the item image colors are left as they were.
    /// </summary>
    public void ItemInit()
    {
        for(i = 0; i < ItemNum; i++)
        {
            isItem[i] = false;
        }
        Set_ItemSave();
    }
    
    /// <summary>
    /// Shows unlocked drills in their own colors (white tint) and locked ones as black silhouettes.
    /// Needs DrillImage to have at least DrillNum entries.
    /// </summary>
    public void DrillColor()
    {
        for(i = 0; i < DrillNum; i++)
        {
            if(isDrill[i])
            {
                DrillImage[i].color = Color.white;
            }
            else
            {
                DrillImage[i].color = Color.black;    
            }
           
        }
    }
    /// <summary>
    /// Same white-or-black scheme for items. Start calls it before and after loading, and GetItem
    /// calls it after each save.
    /// </summary>
    void ItemColor()
    {
       
        for(i = 0; i < ItemNum; i++)
        {
            if(isItem[i])
            {
                ItemImage[i].color = Color.white;
            }
            else
            {
                ItemImage[i].color = Color.black;    
            }
           
        }
    }
    /// <summary>
    /// HasItem rises by one on every call, whether or not isItem[n] was already true. The flags are
    /// saved before the images are recolored.
    /// </summary>
    public void GetItem(int n)//아이템 획득
    {
        HasItem++;//보유아이템 뽑기용 

        isItem[n] = true; //아이템 지정
        
        Set_ItemSave();
        
        ItemColor();
    }
    /// <summary>
    /// Clears and saves the flag only. HasItem and the image colors stay unchanged.
    /// </summary>
    public void ItemFalse(int n)
    {
      
        isItem[n] = false;
        
        Set_ItemSave();
    }

    /// <summary>
    /// Clears ownership and sets every range to 10, the same value Get_ItemRoyalSave gives indices
    /// missing from a shorter save, then saves. Start calls it only while the 2_3_30 flag is 0.
    /// </summary>
    public void ItemRoyalInit()
    {
        for(i = 0; i < ItemRoyalNum; i++)
        {
            isItemRoyal[i] = false;
            ItemRoyalRange[i] = 10;
        }
        Set_ItemRoyalSave();
    }

    /// <summary>
    /// White for owned royal items and black for the rest, in the same way as ItemColor.
    /// </summary>
    void ItemRoyalColor()
    {
       
        for(i = 0; i < ItemRoyalNum; i++)
        {
            if(isItemRoyal[i])
            {
                ItemRoyalImage[i].color = Color.white;
            }
            else
            {
                ItemRoyalImage[i].color = Color.black;    
            }
           
        }
    }
        /// <summary>
        /// Sets the flag, saves, recolors, then recounts HasItemRoyal from zero, so repeated calls
        /// for the same n do not inflate the count.
        /// </summary>
        public void GetItemRoyal(int n)//아이템 획득
    {
       
       
        isItemRoyal[n] = true;
        
        Set_ItemRoyalSave();
        ItemRoyalColor();
       HasItemRoyalInit();
    }

    /// <summary>
    /// Adds 4 per call without changing ownership; starting from 10, three calls give 22. The new
    /// value is saved at once.
    /// </summary>
    public void GetItemRoyalRange(int n)
    {
       
        ItemRoyalRange[n] += 4;
        
        Set_ItemRoyalSave();
        ItemRoyalColor();
    }



        /// <summary>
        /// Zeros the count before counting, so calling it any number of times gives the same result
        /// for the same flags.
        /// </summary>
        public void HasItemRoyalInit()
        {
            
            HasItemRoyal = 0;
            for(i=0; i< ItemRoyalNum;i++)
            {
                    if(isItemRoyal[i])
                    {
                        HasItemRoyal ++;
                    }
            }
        }


    /// <summary>
    /// Copies isItem into IS, serializes IS with BinaryFormatter into memory, and stores the bytes
    /// as Base64 under ITEMSAVE. IS.isItemSave needs at least ItemNum entries, which the resizing
    /// in Start and Get_ItemSave provides.
    /// </summary>
    public void Set_ItemSave()
    {
           for (int j = 0; j < ItemNum; j++)
            {   
                IS.isItemSave[j] = isItem[j];
            }


          BinaryFormatter bf2 = new BinaryFormatter();
          MemoryStream ms2 = new MemoryStream();
          bf2.Serialize(ms2, IS);
          // GetBuffer returns the stream's whole internal buffer, which can be longer than the
          // bytes written. Reading back still works because Deserialize stops at the end of the
          // serialized object.
          PlayerPrefs.SetString("ITEMSAVE", Convert.ToBase64String(ms2.GetBuffer()));
         

    }
    
    /// <summary>
    /// Loads the saved flags, or keeps the current IS when nothing is stored, then fits them to the
    /// current ItemNum. Saved entries beyond ItemNum are dropped, and new indices start false.
    /// Example: 300 saved flags with ItemNum 310 fill isItem[0..299] from the save and set 300..309
    /// to false.
    /// </summary>
    public void Get_ItemSave()
    {
          string s = PlayerPrefs.GetString("ITEMSAVE");
        if (!string.IsNullOrEmpty(s))
        {
               BinaryFormatter bf2 = new BinaryFormatter();
               // The binder is attached on this read path only, so nothing outside the listed save
               // types can be created from the stored string.
               bf2.Binder = new SaveDataBinder();
                    MemoryStream ms2 = new MemoryStream(Convert.FromBase64String(s));

                    IS =(ISITEMSAVE)bf2.Deserialize(ms2);
        }
        // The loaded array is copied out first, because IS.isItemSave is replaced by a new
        // ItemNum-sized array just below.
        bool[] DataTemp = new bool[IS.isItemSave.Length];
            for (int j = 0; j < IS.isItemSave.Length; j++)
            {   
               DataTemp[j] = IS.isItemSave[j];//Temp에 저장
            }
            // From here on, IS.isItemSave holds only false values. isItem carries the loaded
            // state, and the next Set_ItemSave copies it back into IS.
            IS.isItemSave = new bool[ItemNum]; //초기화

            for (int j = 0; j < ItemNum; j++)
            {   
                    if(j < DataTemp.Length)
                    {
                         isItem[j] = DataTemp[j];
                    }
                    else
                    {
                         isItem[j] = false;
                          IS.isItemSave[j] = false;
                    }
            }
    }
    /// <summary>
    /// Copies both royal arrays into IRS and stores the serialized object as Base64 under
    /// ITEMROYALSAVE. Both IRS arrays need at least ItemRoyalNum entries.
    /// </summary>
    public void Set_ItemRoyalSave()
    {
           for (int j = 0; j < ItemRoyalNum; j++)
            {   
                IRS.isItemRoyalSave[j] = isItemRoyal[j];
                IRS.ItemRoyalRange[j] = ItemRoyalRange[j];
            }


          BinaryFormatter bf2 = new BinaryFormatter();
          MemoryStream ms2 = new MemoryStream();
          bf2.Serialize(ms2, IRS);
          PlayerPrefs.SetString("ITEMROYALSAVE", Convert.ToBase64String(ms2.GetBuffer()));
         

    }
    
    /// <summary>
    /// Works like Get_ItemSave for royal items and also restores ItemRoyalRange. Indices missing
    /// from the save get flag false and range 10. Example: 50 saved entries with ItemRoyalNum 58
    /// restore 0..49, and 50..57 become false with range 10.
    /// </summary>
    public void Get_ItemRoyalSave()
    {
          string s = PlayerPrefs.GetString("ITEMROYALSAVE");
        if (!string.IsNullOrEmpty(s))
        {
               BinaryFormatter bf2 = new BinaryFormatter();
               bf2.Binder = new SaveDataBinder();
                    MemoryStream ms2 = new MemoryStream(Convert.FromBase64String(s));
                 
                    IRS =(ISITEMROYALSAVE)bf2.Deserialize(ms2);
        }
        bool[] DataTemp = new bool[IRS.isItemRoyalSave.Length];
        // Sized by the flag array's length, so the saved ItemRoyalRange is read at every index
        // where a flag exists.
        int[] DataTemp2 = new int[IRS.isItemRoyalSave.Length];
        for (int j = 0; j < IRS.isItemRoyalSave.Length; j++)
        {   
            DataTemp[j] = IRS.isItemRoyalSave[j];//Temp에 저장
            DataTemp2[j] = IRS.ItemRoyalRange[j];//Temp에 저장
        }

            IRS.isItemRoyalSave = new bool[ItemRoyalNum]; //초기화
            IRS.ItemRoyalRange = new int[ItemRoyalNum]; //초기화

            for (int j = 0; j < ItemRoyalNum; j++)
            {   
                    if(j < DataTemp.Length)
                    {
                         isItemRoyal[j] = DataTemp[j];
                         ItemRoyalRange[j] = DataTemp2[j];
                    }
                    else
                    {
                         isItemRoyal[j] = false;
                          IRS.isItemRoyalSave[j] = false;
                          ItemRoyalRange[j] = 10;
                    }
            }


    }

    /// <summary>
    /// Serializes the whole GTD each time and stores it as Base64 under GMTIMEDATA.
    /// </summary>
    public void  Set_GMTimeData()
    {
          BinaryFormatter bf2 = new BinaryFormatter();
          MemoryStream ms2 = new MemoryStream();

          bf2.Serialize(ms2, GTD);
          PlayerPrefs.SetString("GMTIMEDATA", Convert.ToBase64String(ms2.GetBuffer()));

    }
    
    /// <summary>
    /// Replaces GTD only when a saved string exists. No resizing is needed because the class has a
    /// fixed set of fields.
    /// </summary>
    public void Get_GMTimeData()
    {
          string s = PlayerPrefs.GetString("GMTIMEDATA");
        if (!string.IsNullOrEmpty(s))
        {
               BinaryFormatter bf2 = new BinaryFormatter();
               bf2.Binder = new SaveDataBinder();
                    MemoryStream ms2 = new MemoryStream(Convert.FromBase64String(s));

                    GTD =(GMTIMEDATA)bf2.Deserialize(ms2);
        }
    }


    


    /// <summary>
    /// Each setter changes one timestamp and then re-serializes all of GTD, so the other three are
    /// written again unchanged.
    /// </summary>
    public void SetCloudTime(System.DateTime t)
    {
        GTD.CloudTime = t;
        Set_GMTimeData();
    }
    public void SetADTimeFreeKey(System.DateTime t)
    {
        GTD.ADTimeFreeKey = t;//광고시간 
        Set_GMTimeData();
    }
    public void SetADTimeKeyBox(System.DateTime t)
    {
        GTD.ADTimeKeyBox = t;//광고시간 
        Set_GMTimeData();
    }
    public void SetADTimeDigUp(System.DateTime t)
    {
        GTD.ADTimeDigUp = t;//광고시간 
        Set_GMTimeData();
    }
}
