/*
 * Animates a pooled key pickup. Each time it is activated it is thrown upward with random force
 * and spin, flies to a fixed point while shrinking, adds one key and returns itself to the "Key"
 * pool.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;

public class KeyCtrl : MonoBehaviour
{
    float X, Y, R;
    AudioSource OpenSound;
    string poolItemName = "Key";
    /// <summary>
    /// Cached waits are reused on every activation instead of being allocated each time.
    /// </summary>
    private WaitForSeconds WS05 = new WaitForSeconds(0.5f);
    private WaitForSeconds WS07 = new WaitForSeconds(0.7f);

    void Start()
    {
        X = Random.Range(-1f, 1f); Y = Random.Range(1f, 2f); R = Random.Range(-5f, 5f);
        OpenSound = GetComponent<AudioSource>();
    }

    void OnEnable()
    {
        X = Random.Range(-1f, 1f); Y = Random.Range(1f, 2f); R = Random.Range(-5f, 5f);
        // X from -1 to 1 and Y from 1 to 2, scaled by 4, give a sideways push of up to 4 and an
        // upward push of 4 to 8.
        GetComponent<Rigidbody2D>().AddForce(new Vector3(X, Y, 0) * 4, ForceMode2D.Impulse);
        GetComponent<Rigidbody2D>().AddTorque(R, ForceMode2D.Impulse);
        StartCoroutine(Move());
        StartCoroutine(Sound());
    }

    IEnumerator Move()
    {
        transform.localScale = Vector3.one;
        yield return WS05;
        transform.DOMove(new Vector3(-2.45f, 4.7f, 0f), 0.7f).SetEase(Ease.InOutBack);
        transform.DOScale(0.3f, 0.7f).SetEase(Ease.InBack);
        yield return WS07;
        // The key counts only after the 0.5 s pause plus the 0.7 s tween, 1.2 s after activation.
        GM.Instance.KeyUpdata(1);
        ObjectPool.Instance.PushToPool(poolItemName, gameObject);
    }

    IEnumerator Sound()
    {
        yield return new WaitForSeconds(Random.Range(0f, 0.3f));
        OpenSound.Play();
    }
}
