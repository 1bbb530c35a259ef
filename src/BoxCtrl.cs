/*
 * A pooled treasure box. Each time it is enabled it counts a dug box, pops up with a random
 * impulse and scale-in, and may open itself after 1 s. ClickBox opens it only when GM.ItemOpen
 * returns true, then deducts one key. It then either drops three pooled Key objects or rolls an
 * item within the current drill type's range. A new item shows the found-item panel, and an owned
 * item adds a box piece instead. BoxDestroy hides the item and deactivates the box 0.5 s later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class BoxCtrl : MonoBehaviour {
    
    public Sprite BoxClose;
    public Sprite BoxOpen;

    private Rigidbody2D rb2D;
    private Image thisImage;
    public GameObject item;
    public GameObject KeyObj;
    private float BoxX;
    private float BoxY;

    private bool isClick;
    private int NowDrillType;

    private AudioSource OpenSound;

    private WaitForSeconds WS1 = new WaitForSeconds(1);
    private WaitForSeconds WS05 = new WaitForSeconds(0.5f);


    private int itemRange;

    private int RandomKey;
    /// <summary>
    /// Static, so it holds the last box's outcome for other code to read; -1 marks a key drop.
    /// </summary>
    public static int RandomItem;
    private int RandomKeyReturn;
    private GameObject KeyTemp;
    private string KeyName = "Key";

    void Awake()
    {
        thisImage = GetComponent<Image>();
        rb2D = GetComponent<Rigidbody2D>();
        OpenSound = GetComponent<AudioSource>();
    }

    void OnEnable(){

        // Every activation counts as a dug box and is saved at once under "BDN".
        GM.Instance.BoxDigNum++;
        PlayerPrefs.SetInt("BDN", GM.Instance.BoxDigNum);
        PlayerPrefs.Save();

        // BoxX is both the spawn x and the horizontal part of the launch impulse; SizeUp scales
        // the impulse by 5.
        BoxX = Random.Range(-1f, 1f);
        BoxY = Random.Range(1f, 1.5f);
        transform.position = new Vector3(BoxX, 0, 0);
        rb2D.gravityScale = 1;
        SizeUp();

        // The drill type is captured at spawn, so a later change does not alter this box's item
        // range.
        NowDrillType = GM.NowDrillType;

        if (GM.isAutoBox)
        {
            StartCoroutine(AutoBoxC());
        }

        // The integer Random.Range excludes its max, so RandomKey is 0 with chance 1/KeyRate; with
        // KeyRate 10 that is 10%.
        RandomKey = Random.Range(0, GM.Instance.KeyRate);
    }

    private void SizeUp()
    {
        thisImage.sprite = BoxClose;
        transform.localScale = new Vector3(0, 0, 0);
        transform.DOScale(1, 0.3f);
        rb2D.AddForce(new Vector3(BoxX, BoxY, 0) * 5, ForceMode2D.Impulse);
    }

    void ItemRangeInit()
    {
        // Each drill type adds five items: type 0 rolls 0–4 and type 2 rolls 0–14. For the last
        // type (DrillNum - 1) the range stays NowDrillType * 5; with DrillNum 4 and type 3 it is
        // 15, not 20.
        itemRange = (NowDrillType + 1) * 5;

        if(NowDrillType == DataM.Instance.DrillNum - 1)
        {
            itemRange = NowDrillType * 5;
        }
    }

    public void ClickBox(){
        // isClick is set before anything else, so repeated taps and the auto-open coroutine open
        // the box only once. It is cleared when no key is available or in BoxDestroy.
        if (isClick == false)                         
        {   
            isClick = true;

            if (GM.Instance.ItemOpen()==true)
            {


                GM.Instance.KeyUpdata(-1);
                OpenSound.Play();
                thisImage.sprite = BoxOpen;
                StopCoroutine("BoxDestroy");
                StartCoroutine(BoxDestroy());

                // On a first game, RandomKey is forced to 1 so the first box always yields an
                // item.
                if(DataM.Instance.isGameFirst == 0)
                {
                    RandomKey = 1;
                }

                if (RandomKey == 0)
                {
                    RandomItem = -1;
                    // Three keys are popped from the pool at the box position.
                    KeyTemp = ObjectPool.Instance.PopFromPool(KeyName, null);
                    KeyTemp.transform.position = new Vector3(this.transform.position.x, this.transform.position.y, 0);
                    KeyTemp.SetActive(true);
                    KeyTemp = ObjectPool.Instance.PopFromPool(KeyName, null);
                    KeyTemp.transform.position = new Vector3(this.transform.position.x, this.transform.position.y, 0);
                    KeyTemp.SetActive(true);
                    KeyTemp = ObjectPool.Instance.PopFromPool(KeyName, null);
                    KeyTemp.transform.position = new Vector3(this.transform.position.x, this.transform.position.y, 0);
                    KeyTemp.SetActive(true);
                }
                else
                {
                    ItemRangeInit();
                    RandomItem = Random.Range(0, itemRange);

                    // This runs after the roll, so it overrides it with item 0. It sets the
                    // first-game flag in memory and saves it as "FS", then runs the quest and
                    // first-drill hooks.
                    if(DataM.Instance.isGameFirst == 0)
                    {
                        RandomItem = 0;
                        DataM.Instance.isGameFirst = 1;
                        GM.Instance.FindNeedText.gameObject.SetActive(true);
                        EncryptedPlayerPrefs.SetInt("FS", 1);
                        QuestM.Instance.FirstItemQuestSuccess();
                        GM.Instance.FirstDrillFun();
                    }

                    //아이템 획득 패널설정 
                    if (DataM.Instance.isItem[RandomItem] == false)
                    {
                        GM.Instance.FindNeedText.gameObject.SetActive(false);
                        DataM.Instance.GetItem(RandomItem);
                        GM.Instance.FindImage.sprite = DataM.Instance.ItemSprite[RandomItem];
                        // isKorean values 0, 1 and 2 pick the English, Korean and ItemNameRS name
                        // arrays. Any other value leaves FindText unchanged.
                        if(LanguageM.Instance.isKorean == 1)
                            GM.Instance.FindText.text = DataM.Instance.ItemName[RandomItem];
                        else if (LanguageM.Instance.isKorean == 0)
                            GM.Instance.FindText.text = DataM.Instance.ItemNameEN[RandomItem];
                        else if (LanguageM.Instance.isKorean == 2)
                            GM.Instance.FindText.text = DataM.Instance.ItemNameRS[RandomItem];
                        // FindNeedText is shown again when the item index equals DrillTypeMax * 5.
                        if (RandomItem == GM.Instance.DrillTypeMax * 5)
                            GM.Instance.FindNeedText.gameObject.SetActive(true);
                        GM.Instance.ItemCanvas.SetActive(true);
                        GM.Instance.ItemCanvasTR.localScale = new Vector3(0.01f, 0.01f, 0f);
                        GM.Instance.ItemCanvasTR.DOScale(0.1f, 0.3f).SetEase(Ease.OutBounce);                  
                        
                    }
                    else
                    {
                        GM.Instance.HasBoxPieceUpdate(1);
                    }

                    // The item sprite pops up for both new and owned items.
                    item.GetComponent<SpriteRenderer>().sprite = DataM.Instance.ItemSpriteNoLine[RandomItem];
                    item.transform.position = new Vector3(transform.position.x,transform.position.y,0);
                    item.SetActive(true);
                    item.transform.DOScale(60f, 0.3f);
                    item.transform.DOMove(new Vector3(transform.position.x,transform.position.y+0.5f,0),0.5f).SetEase(Ease.InQuad);
                }
            }
            else
            {
                isClick = false;
                return;
            }

        }
    }

    IEnumerator AutoBoxC()
    {
        yield return WS1;
        ClickBox();
    }
    
    IEnumerator BoxDestroy(){
        yield return WS05;

        // isClick is cleared before deactivation, so the pooled box is clickable when it is
        // reused.
        GM.Instance.boxTrueNum--;
        item.SetActive(false);
        isClick = false;
        gameObject.SetActive(false);
    }

}
