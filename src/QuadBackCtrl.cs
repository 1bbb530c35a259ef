/*
 * Scrolls a background material's texture offset downward in steps. Each call lowers a stored y
 * offset and tweens the material there over 0.1 s, first killing any tween still running on it so
 * steps do not overlap. BackgroundInit resets only the stored offset; the material keeps showing
 * its current offset until the next move.
 */
using DG.Tweening;
using UnityEngine;

public class QuadBackCtrl : MonoBehaviour
{
    static QuadBackCtrl _instance = null;
    public static QuadBackCtrl Instance
    {
        get
        {
            if (_instance == null)
            {
                Debug.Log("BackCtrl == null");
            }
            return _instance;
        }
    }

    Material material;
    float offsety;

    void Awake()
    {
        // The last instance to wake becomes the singleton. Instance only logs a message when none
        // exists and then returns null.
        _instance = this;
    }

    void Start()
    {
        material = GetComponent<Renderer>().material;
    }
    
    public void BackgroundMove()
    {
        offsety -= 0.022f;

        material.DOKill();
        material.DOOffset(new Vector2(0, offsety), 0.1f).SetEase(Ease.InQuad);
    }

    public void BackgroundMove10()
    {
        offsety -= 0.22f;

        material.DOKill();
        material.DOOffset(new Vector2(0, offsety), 0.1f).SetEase(Ease.InQuad);
    }

    public void BackgroundInit()
    {
        offsety = 0;
    }
}
