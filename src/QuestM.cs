/*
 * Runs the quest panel: two one-time quests and four repeatable count quests, all saved in
 * PlayerPrefs. One-time quests store 0 (not reached), 1 (reached, unclaimed) or 2 (claimed), and
 * their buttons turn gray, white or yellow to match. Count quests show a counter from DataM or GM
 * against a stored target through a slider; claiming one pays rubies, raises the target and
 * re-checks. Each payout goes through QuestRuby, which spawns a ruby effect and credits GM 1.2 s
 * later. Start loads saved state, and QuestInit refreshes the count quests.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class QuestM : MonoBehaviour
{
    public GameObject RubyObj;
    GameObject ruby;

    public Button FirstItemQuestButton;
    public Button FirstDrillQuestButton;

    public Slider ItemGetNumSlider;
    public Text ItemGetNumText;
    public Button ItemGetNumButton;
    public Slider BoxGetNumSlider;
    public Text BoxGetNumText;
    public Button BoxGetNumButton;
    public Slider GiftGetNumSlider;
    public Text GiftGetNumText;
    public Button GiftGetNumButton;
    public Slider ItemRoyalGetNumSlider;
    public Text ItemRoyalGetNumText;
    public Button ItemRoyalGetNumButton;
    
    int FirstItemQuest;
    int FirstDrillQuest;

    int ItemGetNumQuest;
    int BoxGetNumQuest;
    int GiftGetNumQuest;
    int ItemRoyalGetNumQuest;

    /// <summary>
    /// Set in Awake; the Instance getter logs a message when no instance has woken yet and returns
    /// null.
    /// </summary>
    static QuestM _instance = null;

    public static QuestM Instance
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


    void Awake()
    {
        _instance = this;
    }

    void Start()
    {
        FirstItemQuest = PlayerPrefs.GetInt("FIQ", 0);
        FirstDrillQuest = PlayerPrefs.GetInt("FDQ", 0);
        // Count targets default to 10 on first run; after claims, the raised target saved by the
        // claim handlers is read back.
        ItemGetNumQuest = PlayerPrefs.GetInt("IGNQ", 10);
        BoxGetNumQuest = PlayerPrefs.GetInt("BGNQ", 10);
        GiftGetNumQuest = PlayerPrefs.GetInt("GGNQ", 10);
        ItemRoyalGetNumQuest = PlayerPrefs.GetInt("IRGNQ", 10);
        FirstQuestInit();
    }

    public void QuestInit()
    {
        ItemGetNumQuestInit();
        BoxGetNumQuestInit();
        GiftGetNumQuestInit();
        ItemRoyalGetNumQuestInit();
    }

    /// <summary>
    /// Applies the saved states to the two buttons, then promotes a quest from 0 to 1 when its
    /// condition already holds. The item quest needs DataM.Instance.isGameFirst equal to 1, and the
    /// drill quest needs GM.Instance.DrillTypeMax of at least 1. The promotion writes PlayerPrefs
    /// and the button colour, not the cached fields.
    /// </summary>
    void FirstQuestInit()
    {
        if (FirstItemQuest == 0)
        {
            FirstItemQuestButton.GetComponent<Image>().color = Color.gray;
        }
        else if (FirstItemQuest == 1)
        {
            FirstItemQuestButton.GetComponent<Image>().color = Color.white;
        }
        else if (FirstItemQuest == 2)
        {
            FirstItemQuestButton.GetComponent<Image>().color = Color.yellow;
            // Disabling the Button component stops clicks but leaves the image showing in yellow.
            FirstItemQuestButton.enabled = false;
        }

        if (FirstDrillQuest == 0)
        {
            FirstDrillQuestButton.GetComponent<Image>().color = Color.gray;
        }
        else if (FirstDrillQuest == 1)
        {
            FirstDrillQuestButton.GetComponent<Image>().color = Color.white;
        }
        else if (FirstDrillQuest == 2)
        {
            FirstDrillQuestButton.GetComponent<Image>().color = Color.yellow;
            FirstDrillQuestButton.enabled = false;
        }

        if(FirstItemQuest == 0 && DataM.Instance.isGameFirst == 1)
        {
            PlayerPrefs.SetInt ("FIQ", 1); PlayerPrefs.Save(); 
            FirstItemQuestButton.GetComponent<Image>().color = Color.white;
        }

        if(FirstDrillQuest == 0 && GM.Instance.DrillTypeMax >= 1)
        {
            PlayerPrefs.SetInt ("FDQ", 1); PlayerPrefs.Save(); 
            FirstDrillQuestButton.GetComponent<Image>().color = Color.white;
        }
    }

    public void Btn_FirstItemQuest()
    {
        if (PlayerPrefs.GetInt("FIQ", 0) != 1) return; // only a reached, unclaimed quest pays
        QuestRuby(5);
        // Writing 2 right after the payout keeps the quest from paying again. The guard above
        // reads PlayerPrefs rather than the cached field, so it sees promotions made by
        // FirstQuestInit and FirstItemQuestSuccess.
        PlayerPrefs.SetInt ("FIQ", 2); PlayerPrefs.Save(); 

        FirstItemQuestButton.GetComponent<Image>().color = Color.yellow;
        FirstItemQuestButton.enabled = false;
    }

    public void Btn_FirstDrillQuest()
    {
        if (PlayerPrefs.GetInt("FDQ", 0) != 1) return;
        QuestRuby(5);
        PlayerPrefs.SetInt ("FDQ", 2); PlayerPrefs.Save(); 

        FirstDrillQuestButton.GetComponent<Image>().color = Color.yellow;
        FirstDrillQuestButton.enabled = false;
    }

    /// <summary>
    /// Moves the item quest to the reached state and turns its button white, which lets
    /// Btn_FirstItemQuest pay once.
    /// </summary>
    public void FirstItemQuestSuccess()
    {
        PlayerPrefs.SetInt ("FIQ", 1); PlayerPrefs.Save(); 
        FirstItemQuestButton.GetComponent<Image>().color = Color.white;
    }

    public void FirstDrillQuestSuccess()
    {
        PlayerPrefs.SetInt ("FDQ", 1); PlayerPrefs.Save(); 
        FirstDrillQuestButton.GetComponent<Image>().color = Color.white;
    }

    void ItemGetNumQuestInit()
    {
        ItemGetNumText.text = string.Format("{0} / {1}", DataM.Instance.HasItem, ItemGetNumQuest);
        // Progress is a fraction; for example, 7 items against a target of 10 gives 0.7.
        // Slider.value is clamped to the slider's min and max.
        ItemGetNumSlider.value = (float)DataM.Instance.HasItem / (float)ItemGetNumQuest;
        // This only turns the button on; a claim is what turns it off.
        if(ItemGetNumSlider.value >= 1)
        {
            ItemGetNumButton.GetComponent<Image>().color = Color.white;
            ItemGetNumButton.enabled = true;
        }
    }

    public void Btn_ItemGetNumQuest()
    {
        // On a claim, the button is disabled and turned yellow, the reward is paid and the target
        // rises by 10. A target of 10 becomes 20, and 12 items then reads 12 / 20.
        if(ItemGetNumSlider.value >= 1)
        {
            ItemGetNumButton.enabled = false;
            ItemGetNumButton.GetComponent<Image>().color = Color.yellow;
            QuestRuby(5);
            ItemGetNumQuest += 10;
            PlayerPrefs.SetInt ("IGNQ", ItemGetNumQuest); PlayerPrefs.Save(); 

            ItemGetNumText.text = string.Format("{0} / {1}", DataM.Instance.HasItem, ItemGetNumQuest);
            ItemGetNumSlider.value = (float)DataM.Instance.HasItem / (float)ItemGetNumQuest;
        }
        // Re-checks against the new target. If the counter already covers it, for example 25 items
        // against 20, the button is enabled again at once for the next claim.
        if(ItemGetNumSlider.value >= 1)
        {
            ItemGetNumButton.GetComponent<Image>().color = Color.white;
            ItemGetNumButton.enabled = true;
        }

    }

    void BoxGetNumQuestInit()
    {
        BoxGetNumText.text = string.Format("{0} / {1}", GM.Instance.BoxDigNum, BoxGetNumQuest);
        // Same fraction scheme as the item quest, using GM.Instance.BoxDigNum as the counter.
        BoxGetNumSlider.value = (float)GM.Instance.BoxDigNum / (float)BoxGetNumQuest;
        if(BoxGetNumSlider.value >= 1)
        {
            BoxGetNumButton.GetComponent<Image>().color = Color.white;
            BoxGetNumButton.enabled = true;
        }
    }

    public void Btn_BoxGetNumQuest()
    {
        if(BoxGetNumSlider.value >= 1)
        {
            BoxGetNumButton.enabled = false;
            BoxGetNumButton.GetComponent<Image>().color = Color.yellow;
            QuestRuby(10);
            // The box target grows by 1.7 and is truncated: 10 becomes 17, then 28 (from 28.9),
            // then 47 (from 47.6).
            BoxGetNumQuest = (int)(BoxGetNumQuest * 1.7f);
            PlayerPrefs.SetInt ("BGNQ", BoxGetNumQuest); PlayerPrefs.Save(); 

            BoxGetNumText.text = string.Format("{0} / {1}", GM.Instance.BoxDigNum, BoxGetNumQuest);
            BoxGetNumSlider.value = (float)GM.Instance.BoxDigNum / (float)BoxGetNumQuest;
        }
            if(BoxGetNumSlider.value >= 1)
            {
                BoxGetNumButton.GetComponent<Image>().color = Color.white;
                BoxGetNumButton.enabled = true;
            }

    }

    void GiftGetNumQuestInit()
    {
        GiftGetNumText.text = string.Format("{0} / {1}", GM.Instance.GiftOpenNum, GiftGetNumQuest);
        GiftGetNumSlider.value = (float)GM.Instance.GiftOpenNum / (float)GiftGetNumQuest;
        if(GiftGetNumSlider.value >= 1)
        {
            GiftGetNumButton.GetComponent<Image>().color = Color.white;
            GiftGetNumButton.enabled = true;
        }
    }

    public void Btn_GiftGetNumQuest()
    {
        if(GiftGetNumSlider.value >= 1)
        {
            GiftGetNumButton.enabled = false;
            GiftGetNumButton.GetComponent<Image>().color = Color.yellow;
            QuestRuby(10);
            // The gift target is multiplied by 1.8 and truncated toward zero by the int cast.
            GiftGetNumQuest = (int)(GiftGetNumQuest * 1.8f);
            PlayerPrefs.SetInt ("GGNQ", GiftGetNumQuest); PlayerPrefs.Save(); 
            GiftGetNumText.text = string.Format("{0} / {1}", GM.Instance.GiftOpenNum, GiftGetNumQuest);
            GiftGetNumSlider.value = (float)GM.Instance.GiftOpenNum / (float)GiftGetNumQuest;
        }
            if(GiftGetNumSlider.value >= 1)
            {
                GiftGetNumButton.GetComponent<Image>().color = Color.white;
                GiftGetNumButton.enabled = true;
            }
    }

    void ItemRoyalGetNumQuestInit()
    {
        ItemRoyalGetNumText.text = string.Format("{0} / {1}", GM.Instance.ItemRoyalOpenNum, ItemRoyalGetNumQuest);
        ItemRoyalGetNumSlider.value = (float)GM.Instance.ItemRoyalOpenNum / (float)ItemRoyalGetNumQuest;
        if(ItemRoyalGetNumSlider.value >= 1)
        {
            ItemRoyalGetNumButton.GetComponent<Image>().color = Color.white;
            ItemRoyalGetNumButton.enabled = true;
        }
    }

    public void Btn_ItemRoyalGetNumQuest()
    {
        if(ItemRoyalGetNumSlider.value >= 1)
        {
            ItemRoyalGetNumButton.enabled = false;
            ItemRoyalGetNumButton.GetComponent<Image>().color = Color.yellow;
            QuestRuby(10);
            // Same growth rule as the gift quest, applied to the royal item target.
            ItemRoyalGetNumQuest = (int)(ItemRoyalGetNumQuest * 1.8f);
            PlayerPrefs.SetInt ("IRGNQ", ItemRoyalGetNumQuest); PlayerPrefs.Save(); 

            ItemRoyalGetNumText.text = string.Format("{0} / {1}", GM.Instance.ItemRoyalOpenNum, ItemRoyalGetNumQuest);
            ItemRoyalGetNumSlider.value = (float)GM.Instance.ItemRoyalOpenNum / (float)ItemRoyalGetNumQuest;
        }
        if(ItemRoyalGetNumSlider.value >= 1)
        {
            ItemRoyalGetNumButton.GetComponent<Image>().color = Color.white;
            ItemRoyalGetNumButton.enabled = true;
        }

    }


    /// <summary>
    /// Spawns the ruby effect at the origin at 1.3 scale and defers the credit to rubyC. The ruby
    /// field holds only the most recent instance.
    /// </summary>
    void QuestRuby(int n)
    {
        ruby = Instantiate(RubyObj, new Vector3(0, 0, 0),Quaternion.identity);
        ruby.transform.localScale = new Vector3(1.3f, 1.3f, 1.3f);
        StartCoroutine(rubyC(n));
        
    }

    IEnumerator rubyC(int n) 
    {
        yield return new WaitForSeconds(1.2f);
        // Coroutines stop when this object is disabled or destroyed, so the credit arrives only if
        // the object stays active through the 1.2 s wait.
        GM.Instance.RubyUpdata(n);
    }

}
