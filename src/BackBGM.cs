/*
 * Plays one of two background music clips picked by an index saved in PlayerPrefs under "BGM", and
 * shows that clip's label in BgmText. Start reads the saved index and applies it, and BgmChange
 * steps to the other clip, saves the choice and applies it again.
 */
using UnityEngine;
using UnityEngine.UI;

public class BackBGM : MonoBehaviour
{
    private AudioSource SoundBgm;
    public AudioClip bgm1;
    public AudioClip bgm2;
    private int BgmIdx;
    public Text BgmText;

    static BackBGM _instance = null;

    static public BackBGM Instance
    {
        get     
        {
            if (_instance == null)
            {
                Debug.Log("BackBGM == null");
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
        // The AudioSource is fetched here, before BgmUpdate, because BgmUpdate uses SoundBgm.
        BgmIdx = PlayerPrefs.GetInt("BGM", 0);
        SoundBgm = GetComponent<AudioSource>();
        BgmUpdate();
    }

    public void BgmChange()
    {
        // Wraps at 2, so the index alternates 0, 1, 0. It is saved at once, so a restart keeps the
        // choice.
        BgmIdx++; if (BgmIdx >= 2) BgmIdx = 0;
        PlayerPrefs.SetInt("BGM", BgmIdx);
        PlayerPrefs.Save();
        BgmUpdate();
    }

    private void BgmUpdate()
    {
        // Any index other than 0 selects bgm2, including an unexpected saved value.
        if (BgmIdx == 0)
        {
            SoundBgm.Stop();
            SoundBgm.clip = bgm1;
            BgmText.text = "[bgm1]";
            SoundBgm.Play();
        }
        else
        {
            SoundBgm.Stop();
            SoundBgm.clip = bgm2;
            BgmText.text = "[bgm2]";
            SoundBgm.Play();
        }
    }
}
