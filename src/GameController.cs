using UnityEngine;

/// <summary>
/// Keeps the rewarded-ad cooldown in PlayerPrefs for RewardAdsManager.
/// </summary>
public class GameController : MonoBehaviour
{
    public static GameController instance;

    /// <summary>
    /// PlayerPrefs key of the cooldown flag, 1 while the cooldown runs.
    /// </summary>
    public string CHECKRETURNLIFEDIALOGMANAGE = "CHECKRETURNLIFEDIALOGMANAGE";

    /// <summary>
    /// PlayerPrefs key of the cooldown seconds still left.
    /// </summary>
    public string TIME = "TIME";

    /// <summary>
    /// The cooldown's length in seconds: "Try After 10 Minutes".
    /// </summary>
    public float timerDialogTime = 600;

    void Awake()
    {
        MakeSingleton();
    }

    /// <summary>
    /// The first instance is kept across scenes, and later copies are destroyed.
    /// </summary>
    void MakeSingleton()
    {
        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject);
        }
    }

    public int GetIntValue(string key)
    {
        return PlayerPrefs.GetInt(key);
    }

    public void SetIntValue(string key, int value)
    {
        PlayerPrefs.SetInt(key, value);
    }

    public string GetStringValue(string key)
    {
        return PlayerPrefs.GetString(key);
    }

    public void SetFloatValue(string key, float value)
    {
        PlayerPrefs.SetFloat(key, value);
    }
}
