/*
 * Plays a short piece burst around MGM.Instance.EnemyObj each time this object is enabled. The
 * piece takes the sprite indexed by MGM.Instance.EnemyDrill and starts 2 units below the enemy. It
 * grows from zero scale, moves and rotates to a random point above, then fades and deactivates
 * itself. Because all setup runs in OnEnable, the same object can be enabled again for another
 * burst.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class MiniEnemyPiece : MonoBehaviour
{
    SpriteRenderer spriteRenderer;
    float BoxX;
    float BoxY;
    float R;
    GameObject EnemyTemp;

    void Awake()
    {
        spriteRenderer = GetComponent<SpriteRenderer>();     
    }

    void OnEnable()
    {
        EnemyTemp = MGM.Instance.EnemyObj;

        // Offsets for the end point. For example, BoxX 0.4 and BoxY 2.5 carry the piece from 2
        // below the enemy to 0.5 above it and 0.4 to the right.
        BoxX = Random.Range(-1.0f, 1.0f);
        BoxY = Random.Range(2.0f, 3.0f);
        R = Random.Range(-90.00f, 90.00f);

        spriteRenderer.sprite = DataM.Instance.PieceSprite[MGM.Instance.EnemyDrill];
        transform.position = new Vector3(EnemyTemp.transform.position.x, EnemyTemp.transform.position.y -2, 0);
        spriteRenderer.color = Color.white;
        SizeUp();
        StartCoroutine(PieceDestroy());
    }

    void SizeUp()
    {
        transform.localScale = new Vector3(0, 0, 0);
        transform.DOScale(1f, 0.3f);
        transform.DOMove(new Vector3(EnemyTemp.transform.position.x + BoxX, EnemyTemp.transform.position.y + BoxY -2, 0), 0.5f);
        transform.DORotate(new Vector3(0, 0, R), 0.5f, RotateMode.WorldAxisAdd);
    }

    IEnumerator PieceDestroy()
    {
        // The fade starts at 0.3 s while the 0.5 s move and rotation still run, and the object
        // goes inactive at 0.5 s, as they end.
        yield return new WaitForSeconds(0.3f);
        spriteRenderer.DOColor(new Color(1, 1, 1, 0), 0.2f);
        yield return new WaitForSeconds(0.2f);
        gameObject.SetActive(false);
    }
}
