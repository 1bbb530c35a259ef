/*
 * Launches a physics-driven piece each time it is enabled. It spawns at y -2 with a small random
 * x, scales up to 0.8 and gets an upward impulse and a spin. It then fades and deactivates after
 * 0.6 s. PieceChange cancels that timed fade by name, which works because the coroutine is started
 * by its string name.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class PieceCtrl : MonoBehaviour
{
    SpriteRenderer spriteRenderer;
    Rigidbody2D rb;
    float BoxX;
    float BoxY;
    float R;
    WaitForSeconds WS04 = new WaitForSeconds(0.4f);
    WaitForSeconds WS02 = new WaitForSeconds(0.2f);


    void Awake()
    {
        spriteRenderer = GetComponent<SpriteRenderer>();    
        rb = GetComponent<Rigidbody2D>(); 
    }

    void OnEnable()
    {
        // BoxX serves as both the spawn x and the horizontal impulse, so a piece spawned right of
        // centre also flies right. The impulse is 7 times (BoxX, BoxY), for example (2.1, 8.4) for
        // BoxX 0.3 and BoxY 1.2.
        BoxX = Random.Range(-0.5f, 0.5f);
        BoxY = Random.Range(1.0f, 1.5f);
        R = Random.Range(-5.00f, 5.00f);

        transform.position = new Vector3(BoxX, -2f, 0);
        spriteRenderer.color = Color.white;
        SizeUp();
        StartCoroutine("PieceDestroy");
    }

    void SizeUp()
    {
        transform.localScale = new Vector3(0, 0, 0);
        transform.DOScale(0.8f, 0.3f);
        // Velocity and spin are cleared first so a reused piece does not keep speed or spin from its
        // previous flight before the new impulse.
        rb.velocity = Vector3.zero;
        rb.angularVelocity = 0;
        rb.AddForce(new Vector3 (BoxX, BoxY, 0) * 7.0f, ForceMode2D.Impulse); 
        rb.AddTorque(R, ForceMode2D.Impulse);

    }

    public void PieceChange()
    {
        // Stops only the pending fade and deactivation. A colour tween already started keeps
        // running, and the piece stays active until something else disables it.
        StopCoroutine("PieceDestroy");
    }

    IEnumerator PieceDestroy()
    {
        yield return WS04;
        spriteRenderer.DOColor(new Color(1, 1, 1, 0), 0.2f);
        yield return WS02;
        gameObject.SetActive(false);
    }
}
