/*
 * Mutes or unmutes all game audio by setting the global AudioListener volume to 0 or 1. Instance
 * returns the SoundM that woke last, and logs when none has.
 */
using UnityEngine;

public class SoundM : MonoBehaviour
{
    private static SoundM _instance = null;

    public static SoundM Instance
    {
        get
        {
            if (_instance == null)
            {
                Debug.Log("SoundM == null");
            }
            return _instance;
        }
    }

    private void Awake()
    {
        _instance = this;
    }

    public void SoundON()
    {
        AudioListener.volume = 1;
    }

    public void SoundOFF()
    {
        AudioListener.volume = 0;
    }
}
