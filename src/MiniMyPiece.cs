/*
 * Plays a short piece burst around MGM.Instance.MyObj whenever this object is enabled. It picks a
 * sprite from the current main drill and starts 2 units below the anchor. It scales up, moves and
 * rotates to a random point above, then fades and deactivates itself. This leaves it ready to be
 * enabled again.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class MiniMyPiece : MonoBehaviour
{
    SpriteRenderer spriteRenderer;
    float BoxX;
    float BoxY;
    float R;
    GameObject MyTemp;

    void Awake()
    {
        spriteRenderer = GetComponent<SpriteRenderer>();     
    }

    void OnEnable()
    {
        MyTemp = MGM.Instance.MyObj;
        
        BoxX = Random.Range(-1.0f, 1.0f);
        BoxY = Random.Range(2.0f, 3.0f);
        R = Random.Range(-90.00f, 90.00f);
        
        // MainDrill values below DataM.Instance.DrillNum index PieceSprite directly, and larger
        // values are shifted into HiddenPieceSprite. With DrillNum 10, a MainDrill of 12 uses
        // HiddenPieceSprite[2].
        if(MGM.Instance.MainDrill < DataM.Instance.DrillNum)
        {  
            spriteRenderer.sprite = DataM.Instance.PieceSprite[MGM.Instance.MainDrill];
        }
        else
        {
            spriteRenderer.sprite = MGM.Instance.HiddenPieceSprite[MGM.Instance.MainDrill - DataM.Instance.DrillNum];
        }
        
        transform.position = new Vector3(MyTemp.transform.position.x, MyTemp.transform.position.y -2, 0);
        // Resetting to opaque white undoes the alpha fade left by the previous run, so a reused
        // piece is visible again.
        spriteRenderer.color = Color.white;
        SizeUp();
        StartCoroutine(PieceDestroy());
    }

    void SizeUp()
    {
        transform.localScale = new Vector3(0, 0, 0);
        transform.DOScale(1f, 0.3f);
        transform.DOMove(new Vector3(MyTemp.transform.position.x + BoxX, MyTemp.transform.position.y + BoxY -2, 0), 0.5f);
        transform.DORotate(new Vector3(0, 0, R), 0.5f, RotateMode.WorldAxisAdd);
    }

    IEnumerator PieceDestroy()
    {
        yield return new WaitForSeconds(0.3f);
        spriteRenderer.DOColor(new Color(1, 1, 1, 0), 0.2f);
        yield return new WaitForSeconds(0.2f);
        gameObject.SetActive(false);
    }
}
