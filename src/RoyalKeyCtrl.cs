/*
 * Animates a rare key pickup. On Start it gets a random upward impulse and a spin and plays its
 * sound. After 0.5 s it tweens to the fixed point (-2.45, 4.5) while shrinking to 0.3. When that
 * 0.7 s tween ends, it credits one key to GM and destroys itself.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class RoyalKeyCtrl : MonoBehaviour
{
    float X;
    float Y;
    float R;
    AudioSource OpenSound;

    void Start()
    {
        X = Random.Range(-1.0f, 1.0f);
        Y = Random.Range(1.0f, 2.0f);
        R = Random.Range(-5.0f, 5.0f);
        GetComponent<Rigidbody2D>().AddForce(new Vector3 (X, Y, 0) * 4.0f, ForceMode2D.Impulse); 
        GetComponent<Rigidbody2D>().AddTorque(R, ForceMode2D.Impulse);

        OpenSound = GetComponent<AudioSource>();
        StartCoroutine(Move());
        OpenSound.Play();
    }

    IEnumerator Move()
    {
        yield return new WaitForSeconds(0.5f);
        transform.DOMove(new Vector3(-2.45f, 4.5f, 0), 0.7f).SetEase(Ease.InOutBack);
        transform.DOScale(0.3f, 0.7f).SetEase(Ease.InBack);
        yield return new WaitForSeconds(0.7f);
        // The key is credited only after the flight finishes, so the count changes as the key
        // arrives.
        GM.Instance.RoyalKeyUpdata(1);
        Destroy(this.gameObject);
    }
}
