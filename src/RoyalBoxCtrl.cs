/*
 * Drives a rare box that pops out with a random impulse and opens on click by spending one rare
 * key. The reward index is fixed at Start as GM.NowDrillType minus 17, so drill type 19 opens
 * index 2. Without keys, the box warns in the player's language and shows
 * GM.Instance.RoyalBoxDeleteImage, and the box stays. With a key, it plays the open sound, shows
 * the open sprite, asks GM to open that index and destroys itself 0.5 s later.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class RoyalBoxCtrl : MonoBehaviour
{
    public Sprite BoxClose;
    public Sprite BoxOpen;
    SpriteRenderer spriteRenderer;
    Rigidbody2D rb2D;
    AudioSource OpenSound;
    public AudioClip FirstSoundClip;
    public AudioClip OpenSoundClip;
    bool isClick;

    int thisItemRoyalIdx;
    float BoxX;
    float BoxY;

    void Start()
    {
        rb2D = GetComponent<Rigidbody2D>();
        spriteRenderer = GetComponent<SpriteRenderer>();
        OpenSound = GetComponent<AudioSource>();
        // The index is captured once, so a later change of GM.NowDrillType does not change what
        // this box opens.
        thisItemRoyalIdx = GM.NowDrillType - 17;
        rb2D.gravityScale = 1;
        SizeUp();
        OpenSound.clip = FirstSoundClip;
        OpenSound.Play();
        }

    void SizeUp()
    {
        BoxX = Random.Range(-1.0f, 1.0f);
        BoxY = Random.Range(1.0f, 1.5f);
        transform.localScale = new Vector3(0, 0, 0);
        transform.DOScale(0.6f, 0.3f);
        rb2D.AddForce(new Vector3 (BoxX, BoxY, 0) * 5.0f, ForceMode2D.Impulse); 
    }

    public void ClickBox()
    {
        // isClick blocks repeat clicks during the 0.5 s before destruction, so each box spends
        // only one key.
        if(!isClick)
        {
            if(GM.Instance.RoyalKeyNumAnti <= 0)
            {
                // isKorean selects the message: 1 Korean, 0 English, 2 Russian. Any other value
                // skips the message but still shows the image.
                if(LanguageM.Instance.isKorean == 1)
                {
                    GM.Instance.WarningText("희귀 열쇠가 부족합니다.");
                }
                else if(LanguageM.Instance.isKorean == 0)
                {
                    GM.Instance.WarningText("No enough Rare keys.");
                }
                else if(LanguageM.Instance.isKorean == 2)
                {
                    GM.Instance.WarningText("Недостаточно редких ключей.");
                }
                GM.Instance.RoyalBoxDeleteImage.SetActive(true);

                return;
            }
            isClick = true;
            OpenSound.clip = OpenSoundClip;
            OpenSound.Play();
            GM.Instance.RoyalKeyUpdata(-1);
            spriteRenderer.sprite = BoxOpen;
            GM.Instance.RoyalBoxOpen(thisItemRoyalIdx);
            StartCoroutine(BoxDestroy());
        }

    }

    IEnumerator BoxDestroy()
    {
        yield return new WaitForSeconds(0.5f);
        isClick = false;
        Destroy(this.gameObject);
    }
}
