/*
 * Moves the player's progress between local prefs and a Google Play Games saved-game slot, and
 * shows sign-in status. On a save, GetData joins local values with "~~~" into saveData. Save then
 * retries sign-in, and OpenSavedGame, OnSavedGameOpenedToSave, SaveGame and OnSavedGameWritten
 * commit that string as UTF-8 bytes. A load runs Load, OpenSavedGame, OnSavedGameOpenedToRead,
 * LoadGameData and OnSavedGameDataRead, after which SetData writes every field back to prefs and
 * quits the app. saveData is shared by both paths, and each outcome is reported through
 * MenuM.Instance callbacks.
 */
using System;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using CodeStage.AntiCheat.ObscuredTypes;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.SavedGame;
using UnityEngine;
using UnityEngine.UI;

public class GPGSLOGO : MonoBehaviour
{
    public Text deviceT;
    
    public Text GPGStest;
    public Text dataText;
    public bool onSaving;
    public bool onLoading;
    public string saveData;

    /// <summary>
    /// Awake sets this to the newest instance; the Instance getter only logs when it is still null
    /// and returns it anyway.
    /// </summary>
    static GPGSLOGO _instance = null;
    
    public static GPGSLOGO Instance
    {
        get
        {
            if (_instance == null)
            {
                Debug.Log("GPGSLOGO == null");
            }
            return _instance;
        }
    }

    /// <summary>
    /// Registers this object as the singleton and keeps it across scene loads; EasyMobile's runtime
    /// is initialized only if it is not already initialized.
    /// </summary>
    void Awake()
    {
        _instance = this;
        DontDestroyOnLoad(Instance.gameObject);
        if (!EasyMobile.RuntimeManager.IsInitialized())
        {
            EasyMobile.RuntimeManager.Init();
        }
    }

    void Start()
    {
        deviceT.text = SystemInfo.deviceModel;
        // Activates Play Games and starts sign-in as soon as the object runs.
        Init();
    }

    public void Init()
    {
        PlayGamesPlatform.Activate();
        Login();
    }

    public void Login()
    {
        // Authentication finishes asynchronously. On success the display name goes into GPGStest;
        // on failure nothing changes, so callers poll CheckLogin instead of relying on this call.
        Social.localUser.Authenticate((bool _login) =>
        {
            if (_login)
            {
                GPGStest.text = Social.localUser.userName;
            }
        });
    }

    public bool CheckLogin()
    {
        return Social.localUser.authenticated;
    }

    public void SaveToCloud(string _savedata)
    {
        StartCoroutine(Save(_savedata));
    }

    IEnumerator Save(string _savedata)
    {
        MenuM.Instance.CloudLogin();
        // Polls up to five times, two seconds apart, so a save waits about ten seconds at most for
        // sign-in. Each pass rebuilds the client configuration with saved games enabled and
        // activates the platform before logging in again.
        var c = 0;
        while (!CheckLogin() && c < 5)
        {
            PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.Builder().EnableSavedGames().Build();
            PlayGamesPlatform.InitializeInstance(config);
            PlayGamesPlatform.DebugLogEnabled = false;
            PlayGamesPlatform.Activate();
            Login();
            c++;
            print(c);
            yield return new WaitForSeconds(2);
        }

        // Sign-in is judged only after the loop. If the player is still signed out, a save failure
        // is reported. Otherwise the slot "<user id>_ITEMDATA" is opened for writing; for example,
        // id 12345 gives "12345_ITEMDATA".
        if (!CheckLogin())
        {
            MenuM.Instance.CloudSaveFail();
        }
        else
        {
            onSaving = true;
            var _id = Social.localUser.id;
            var fileName_item = string.Format("{0}_ITEMDATA", _id);
            // saveData must be set before the slot opens, because the open callback reads it.
            saveData = _savedata;
            OpenSavedGame(fileName_item, true);
        }
    }

    /// <summary>
    /// Both directions open the same named slot from cache or network. If versions conflict, the
    /// one with the longest recorded playtime is kept. _saved picks the write or read callback and
    /// the menu message shown first.
    /// </summary>
    void OpenSavedGame(string _fileName, bool _saved)
    {
        ISavedGameClient saveclient = PlayGamesPlatform.Instance.SavedGame;
        if (_saved)
        {
            MenuM.Instance.CloudSave();
            saveclient.OpenWithAutomaticConflictResolution(
                _fileName, DataSource.ReadCacheOrNetwork,
                ConflictResolutionStrategy.UseLongestPlaytime, OnSavedGameOpenedToSave);
        }
        else
        {
            MenuM.Instance.CloudLoad();
            saveclient.OpenWithAutomaticConflictResolution(
                _fileName, DataSource.ReadCacheOrNetwork,
                ConflictResolutionStrategy.UseLongestPlaytime, OnSavedGameOpenedToRead);
        }
    }

    private void OnSavedGameOpenedToSave(SavedGameRequestStatus _status, ISavedGameMetadata _data)
    {
        if (_status == SavedGameRequestStatus.Success)
        {
            // The stored bytes are UTF-8 of saveData. The time of day at this moment is passed on
            // as the played time that the longest-playtime rule compares.
            byte[] _savedata = Encoding.UTF8.GetBytes(saveData);
            SaveGame(_data, _savedata, DateTime.Now.TimeOfDay);
        }
        else
        {
            MenuM.Instance.CloudSaveFail();
        }
    }

    private void SaveGame(ISavedGameMetadata _data, byte[] _byte, TimeSpan _playTime)
    {
        ISavedGameClient saveclient = PlayGamesPlatform.Instance.SavedGame;
        var updateForMetadata = new SavedGameMetadataUpdate.Builder();
        // The description records the local save time, and the metadata and bytes are committed
        // together in one call.
        updateForMetadata = updateForMetadata.WithUpdatedPlayedTime(_playTime).WithUpdatedDescription("Saved at " + DateTime.Now);
        SavedGameMetadataUpdate metadataUpdate = updateForMetadata.Build();
        saveclient.CommitUpdate(_data, metadataUpdate, _byte, OnSavedGameWritten);
    }
    private void OnSavedGameWritten(SavedGameRequestStatus _status, ISavedGameMetadata _data)
    {

        // Cleared whether the commit succeeded or failed, so onSaving covers only the span from
        // opening the slot to the commit result.
        onSaving = false;
        if (_status == SavedGameRequestStatus.Success)
        {
            MenuM.Instance.CloudSaveDone();
        }
        else
        {
            MenuM.Instance.CloudSaveFail();
        }
    }


    public void LoadFromCloud()
    {
        StartCoroutine(Load());
    }
    IEnumerator Load()
    {
        onLoading = true;
        MenuM.Instance.CloudLogin();
        var c = 0;
        // Unlike Save, each retry only calls Login, up to five times with two-second waits,
        // without reconfiguring the client.
        while (!CheckLogin() && c < 5)
        {
            Login();
            c++;
            yield return new WaitForSeconds(2);
        }

        // A failed sign-in clears onLoading and is reported as no data, not as an error.
        if (!CheckLogin())
        {
            onLoading = false;
            MenuM.Instance.CloudNoData();
            yield break;
        }

        var _id = Social.localUser.id;
        var fileName_item = string.Format("{0}_ITEMDATA", _id);
        OpenSavedGame(fileName_item, false);
    }

    private void OnSavedGameOpenedToRead(SavedGameRequestStatus _status, ISavedGameMetadata _data)
    {
        if (_status == SavedGameRequestStatus.Success)
        {
            LoadGameData(_data);
        }
        else
        {
            MenuM.Instance.CloudNoData();
        }
    }


    void LoadGameData(ISavedGameMetadata _data)
    {
        ISavedGameClient saveclient = PlayGamesPlatform.Instance.SavedGame;
        saveclient.ReadBinaryData(_data, OnSavedGameDataRead);
    }
    private void OnSavedGameDataRead(SavedGameRequestStatus _status, byte[] _byte)
    {
        if (_status == SavedGameRequestStatus.Success)
        {
            // Bytes are decoded with Encoding.Default before SetData splits them.
            saveData = Encoding.Default.GetString(_byte);
            SetData();
        }
        else
        {
            MenuM.Instance.CloudNoData();
        }
    }

    public void BtnGPGSCloudGetData()
    {
        // Fills saveData from current local state first, because SaveToCloud uploads whatever
        // saveData holds.
        GetData();
        SaveToCloud(saveData);
    }

    public void BtnGPGSCloudSetData()
    {
        LoadFromCloud();
    }

    void GetData()
    {
        // Field order defines the format: positions 0 to 13 come from live game values and the
        // RNSAT counter, and 14 to 40 come from prefs, 41 fields in all. SetData reads by the same
        // indexes, so any added, removed or reordered field needs the matching change there.
        // Missing prefs are written as their defaults, such as 10 for IGNQ, BGNQ, GGNQ and IRGNQ.
        saveData = string.Empty;
        saveData += DataM.Instance.isGameFirst + "~~~";
        saveData += ObscuredPrefs.GetInt("RNSAT", 0) + "~~~";
        saveData += DataM.Instance.DrillTypeMaxAnti + "~~~";
        saveData += GM.Instance.KeyNumAnti + "~~~";
        saveData += GM.Instance.RoyalKeyNumAnti + "~~~";
        saveData += GM.Instance.DrillType + "~~~";
        saveData += GM.Instance.RandomBoxRate + "~~~";
        saveData += GM.Instance.DigValueStep + "~~~";
        saveData += GM.Instance.isReview + "~~~";
        saveData += GM.Instance.GiftOpenNum + "~~~";
        saveData += GM.Instance.ItemRoyalOpenNum + "~~~";
        // The invariant culture makes the decimal separator a point whatever the device locale.
        saveData += GM.Instance.AutoDrillSpeed.ToString(CultureInfo.InvariantCulture) + "~~~";
        saveData += GM.Instance.HasBoxPiece + "~~~";
        saveData += GM.Instance.BoxDigNum;
        // The item strings are stored raw; if either contained "~~~", every later index would
        // shift and SetData would read the wrong fields.
        saveData += "~~~" + PlayerPrefs.GetString("ITEMSAVE");
        saveData += "~~~" + PlayerPrefs.GetString("ITEMROYALSAVE");
        saveData += "~~~" + PlayerPrefs.GetInt("ED1", 0);
        saveData += "~~~" + PlayerPrefs.GetInt("ED2", 0);
        saveData += "~~~" + PlayerPrefs.GetInt("ED3", 0);
        saveData += "~~~" + PlayerPrefs.GetInt("ED4", 0);
        saveData += "~~~" + PlayerPrefs.GetInt("ED5", 0);
        saveData += "~~~" + PlayerPrefs.GetInt("ED6", 0);
        saveData += "~~~" + PlayerPrefs.GetInt("ED7", 0);
        saveData += "~~~" + PlayerPrefs.GetInt("ED8", 0);
        saveData += "~~~" + PlayerPrefs.GetInt("ED9", 0);
        saveData += "~~~" + PlayerPrefs.GetInt("ED10", 0);
        saveData += "~~~" + PlayerPrefs.GetInt("FIQ", 0);
        saveData += "~~~" + PlayerPrefs.GetInt("FDQ", 0);
        saveData += "~~~" + PlayerPrefs.GetInt("IGNQ", 10);
        saveData += "~~~" + PlayerPrefs.GetInt("BGNQ", 10);
        saveData += "~~~" + PlayerPrefs.GetInt("GGNQ", 10);
        saveData += "~~~" + PlayerPrefs.GetInt("IRGNQ", 10);
        saveData += "~~~" + PlayerPrefs.GetInt("LG", 1);
        saveData += "~~~" + PlayerPrefs.GetInt("STAGE", 1);
        saveData += "~~~" + PlayerPrefs.GetFloat("MYPOWER", 0.5f).ToString(CultureInfo.InvariantCulture);
        saveData += "~~~" + PlayerPrefs.GetInt("HDTM", -1);
        saveData += "~~~" + PlayerPrefs.GetInt("MD", 0);
        saveData += "~~~" + PlayerPrefs.GetInt("MNBS1", 0);
        saveData += "~~~" + PlayerPrefs.GetInt("MNBS3", 0);
        saveData += "~~~" + PlayerPrefs.GetString("DATATIME");
        saveData += "~~~" + DataM.Instance.isAdmob;
    }

    void SetData()
    {
        // StringSplitOptions.None keeps empty fields, so an empty item string still holds its
        // index. Fewer than 41 pieces, or a non-numeric number field, throws partway through the
        // writes below.
        var data = saveData.Split(new[] { "~~~" }, StringSplitOptions.None);
        // Indexes 0 to 13 restore in-memory values first, and the same values are then persisted
        // under their pref keys.
        DataM.Instance.isGameFirst = int.Parse(data[0]);
        DataM.Instance.RubyNumAnti = int.Parse(data[1]);
        DataM.Instance.DrillTypeMaxAnti = int.Parse(data[2]);
        GM.Instance.KeyNumAnti = int.Parse(data[3]);
        GM.Instance.RoyalKeyNumAnti = int.Parse(data[4]);
        GM.Instance.DrillType = int.Parse(data[5]);
        GM.Instance.RandomBoxRate = int.Parse(data[6]);
        GM.Instance.DigValueStep = int.Parse(data[7]);
        GM.Instance.isReview = int.Parse(data[8]);
        GM.Instance.GiftOpenNum = int.Parse(data[9]);
        GM.Instance.ItemRoyalOpenNum = int.Parse(data[10]);
        // Commas become points, so a value written with either separator parses under the
        // invariant culture; for example, "1,5" becomes 1.5.
        GM.Instance.AutoDrillSpeed = float.Parse(data[11].Replace(',', '.'), CultureInfo.InvariantCulture);
        GM.Instance.HasBoxPiece = int.Parse(data[12]);
        GM.Instance.BoxDigNum = int.Parse(data[13]);
        // FS is set to 1 on every restore.
        EncryptedPlayerPrefs.SetInt("FS", 1);
        // Each ObscuredPrefs write is saved right away, while no Save call follows the
        // EncryptedPlayerPrefs writes here.
        ObscuredPrefs.SetInt("RNSAT", DataM.Instance.RubyNumAnti);
        ObscuredPrefs.Save();
        ObscuredPrefs.SetInt("DTMSAT", DataM.Instance.DrillTypeMaxAnti);
        ObscuredPrefs.Save();
        ObscuredPrefs.SetInt("KNAT", GM.Instance.KeyNumAnti);
        ObscuredPrefs.Save();
        ObscuredPrefs.SetInt("RKNAT", GM.Instance.RoyalKeyNumAnti);
        ObscuredPrefs.Save();
        EncryptedPlayerPrefs.SetInt("DT", GM.Instance.DrillType);
        EncryptedPlayerPrefs.SetInt("RBR", GM.Instance.RandomBoxRate);
        EncryptedPlayerPrefs.SetInt("DVS", GM.Instance.DigValueStep);
        EncryptedPlayerPrefs.SetInt("REVIEW", GM.Instance.isReview);
        EncryptedPlayerPrefs.SetInt("GON", GM.Instance.GiftOpenNum);
        EncryptedPlayerPrefs.SetInt("IRON", GM.Instance.ItemRoyalOpenNum);
        EncryptedPlayerPrefs.SetFloat("ADS", GM.Instance.AutoDrillSpeed);
        PlayerPrefs.SetInt("HI", GM.Instance.HasBoxPiece);
        PlayerPrefs.SetInt("BDN", GM.Instance.BoxDigNum);
        PlayerPrefs.Save();
        // Item strings are restored verbatim. Each later numeric pref is parsed and saved one at a
        // time, so a parse failure leaves the earlier keys already written.
        PlayerPrefs.SetString("ITEMSAVE", data[14]);
        PlayerPrefs.SetString("ITEMROYALSAVE", data[15]);
        PlayerPrefs.SetInt("ED1", int.Parse(data[16]));
        PlayerPrefs.Save();
        PlayerPrefs.SetInt("ED2", int.Parse(data[17]));
        PlayerPrefs.Save();
        PlayerPrefs.SetInt("ED3", int.Parse(data[18]));
        PlayerPrefs.Save();
        PlayerPrefs.SetInt("ED4", int.Parse(data[19]));
        PlayerPrefs.Save();
        PlayerPrefs.SetInt("ED5", int.Parse(data[20]));
        PlayerPrefs.Save();
        PlayerPrefs.SetInt("ED6", int.Parse(data[21]));
        PlayerPrefs.Save();
        PlayerPrefs.SetInt("ED7", int.Parse(data[22]));
        PlayerPrefs.Save();
        PlayerPrefs.SetInt("ED8", int.Parse(data[23]));
        PlayerPrefs.Save();
        PlayerPrefs.SetInt("ED9", int.Parse(data[24]));
        PlayerPrefs.Save();
        PlayerPrefs.SetInt("ED10", int.Parse(data[25]));
        PlayerPrefs.Save();
        PlayerPrefs.SetInt("FIQ", int.Parse(data[26]));
        PlayerPrefs.Save();
        PlayerPrefs.SetInt("FDQ", int.Parse(data[27]));
        PlayerPrefs.Save();

        PlayerPrefs.SetInt("IGNQ", int.Parse(data[28]));
        PlayerPrefs.Save();
        PlayerPrefs.SetInt("BGNQ", int.Parse(data[29]));
        PlayerPrefs.Save();
        PlayerPrefs.SetInt("GGNQ", int.Parse(data[30]));
        PlayerPrefs.Save();
        PlayerPrefs.SetInt("IRGNQ", int.Parse(data[31]));
        PlayerPrefs.Save();
        PlayerPrefs.SetInt("LG", int.Parse(data[32]));
        PlayerPrefs.Save();
        PlayerPrefs.SetInt("STAGE", int.Parse(data[33]));
        PlayerPrefs.Save();
        PlayerPrefs.SetFloat("MYPOWER", float.Parse(data[34].Replace(',', '.'), CultureInfo.InvariantCulture));
        PlayerPrefs.Save();
        PlayerPrefs.SetInt("HDTM", int.Parse(data[35]));
        PlayerPrefs.Save();
        PlayerPrefs.SetInt("MD", int.Parse(data[36]));
        PlayerPrefs.Save();
        PlayerPrefs.SetInt("MNBS1", int.Parse(data[37]));
        PlayerPrefs.Save();
        PlayerPrefs.SetInt("MNBS3", int.Parse(data[38]));
        PlayerPrefs.Save();
        PlayerPrefs.SetString("DATATIME", data[39]);
        PlayerPrefs.Save();
        // The last field goes to ObscuredPrefs under ADAT rather than back into DataM, so it must
        // serialize as an integer.
        ObscuredPrefs.SetInt("ADAT", int.Parse(data[40]));
        ObscuredPrefs.Save();
        // After a restore the app quits one second later. Stopping by name first keeps only one
        // string-started QuitC timer running.
        StopCoroutine("QuitC");
        StartCoroutine("QuitC");
    }

    IEnumerator QuitC()
    {
        yield return new WaitForSeconds(1);
        Debug.Log("quit");
        Application.Quit();
    }
}
