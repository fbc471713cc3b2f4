/*
 * Holds persistent settings and progress. A single instance survives scene loads and wraps
 * PlayerPrefs keys for coins, gems, sound, music, meters, one-ups, bonus, checkpoint and free-spin
 * state in get and set pairs. On first launch, detected by a missing marker key, it wipes all
 * PlayerPrefs, writes defaults and the marker, and schedules a transition to build index 3.
 * IsRestarted, IsFromMenu and PlayerSaveMePoint live only in memory and are not saved.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Prime31.TransitionKit;

public class TheGameController : MonoBehaviour
{

    /// <summary>
    /// Points at the surviving instance, and duplicates created when a scene reloads destroy
    /// themselves in Awake.
    /// </summary>
    public static TheGameController instance;


    /// <summary>
    /// PlayerPrefs key strings, where changing one leaves the value saved under the old key unread.
    /// </summary>
    const string SELECTED_CHARACTER = "Selected Character";
    const string TOTAL_COINS = "Total Coins";
    const string SOUND = "Sound";
    const string MUSIC = "Music";
    const string TOTAL_METERS = "Total Meters";
    const string ONE_UP = "OneUp";
    const string TOTAL_GEMS = "Total Gems";
    const string BONUS = "Bonus";
    const string CHECKPOINT_KEY = "CheckPoint_Key";
    const string FREE_SPIN = "Free Spin Used";

    const string HOUR = "Hour";
    const string MINUTE = "Minute";
    const string SECONDS = "Second";

    public Vector3 PlayerSaveMePoint;

    public bool IsRestarted;

    public bool IsFromMenu; //jst for back key handling

    void Awake()
    {
        MakeSingleton();
        IsTheGameStartedForTheFirstTime();
    }


    void MakeSingleton()
    {
        if (instance != null)
        {
            // Destroy is deferred until later in the frame, so this Awake still reaches the
            // first-run check, which by then finds the marker key set.
            Destroy(gameObject);
        }
        else
        {
            instance = this;
            // Keeps this object and the values in its fields across scene loads.
            DontDestroyOnLoad(gameObject);
        }
    }

    //to by default set sounds and saved values for the first time game

    void IsTheGameStartedForTheFirstTime()
    {
        // A missing marker means first run. DeleteAll clears every saved value, including keys
        // written by other scripts, before the defaults below are set.
        if (!PlayerPrefs.HasKey("ThisGame157"))
        {
            PlayerPrefs.DeleteAll();
            PlayerPrefs.SetInt("Ad", 3);
            PlayerPrefs.SetInt(MUSIC, 1);     //Music ON
            PlayerPrefs.SetInt(SOUND, 1);    //Sound On

            PlayerPrefs.SetInt(TOTAL_COINS, 0);

            PlayerPrefs.SetInt(TOTAL_GEMS, 0);
            PlayerPrefs.SetInt(SELECTED_CHARACTER, 0);
            PlayerPrefs.SetInt(TOTAL_METERS, 0);
            PlayerPrefs.SetInt(ONE_UP, 0);
            PlayerPrefs.SetInt(CHECKPOINT_KEY, 0);
            PlayerPrefs.SetInt(BONUS, 15);
            PlayerPrefs.SetInt(FREE_SPIN, 0);
            PlayerPrefs.SetInt("TotalStars", 0);

            // The coroutine waits 0.3 seconds, so the marker key below is already written when the
            // transition starts.
            StartCoroutine(WaitToLoadSpinWindow());

            PlayerPrefs.SetInt("ThisGame157", 0);
        }
    }

    #region FOR_FREE_SPIN

    public void SetSpinStatus(int spin_status)
    {
        PlayerPrefs.SetInt(FREE_SPIN, spin_status);                         //1=Spinned 0 for not spinned
    }

    /// <summary>
    /// GetInt returns 0 for a missing key, so these getters read 0 until a value is saved.
    /// </summary>
    public int GetSpinStatus()
    {
        return PlayerPrefs.GetInt(FREE_SPIN);
    }
    #endregion


    #region FOR_MUSIC_AND_SOUND
    public void SetMusic(int music)
    {
        PlayerPrefs.SetInt(MUSIC, music);
    }

    public int GetMusic()
    {
        return PlayerPrefs.GetInt(MUSIC);
    }

    public void SetSound(int sound)
    {
        PlayerPrefs.SetInt(SOUND, sound);
    }

    public int GetSound()
    {
        return PlayerPrefs.GetInt(SOUND);
    }

    #endregion

    #region FOR_GAMEPALY_SCOREBOARD
    public void SetMeters(int meters)
    {
        PlayerPrefs.SetInt(TOTAL_METERS, meters);
    }

    public int GetMeters()
    {
        return PlayerPrefs.GetInt(TOTAL_METERS);
    }

    public void SetTotalCoins(int coins)
    {
        PlayerPrefs.SetInt(TOTAL_COINS, coins);
    }
    public int GetTotalCoins()
    {
        return PlayerPrefs.GetInt(TOTAL_COINS);
    }

    public void SetTotalGems(int gems)
    {
        PlayerPrefs.SetInt(TOTAL_GEMS, gems);
    }

    public int GetTotalGems()
    {
        return PlayerPrefs.GetInt(TOTAL_GEMS);
    }

    public void SetBonus(int bonus)
    {
        PlayerPrefs.SetInt(BONUS, bonus);
    }

    public int GetBonus()
    {
        return PlayerPrefs.GetInt(BONUS);
    }

    #endregion

    #region FOR_HERO_CHARACTER

    public void SetSelectedCharacter(int SelectedCharacter)
    {
        PlayerPrefs.SetInt(SELECTED_CHARACTER, SelectedCharacter);
    }
    public int GetSelectedCharacter()
    {
        return PlayerPrefs.GetInt(SELECTED_CHARACTER);
    }

    public void SetOneUp(int OneUp)
    {
        PlayerPrefs.SetInt(ONE_UP, OneUp);
    }
    public int GetOneUps()
    {
        return PlayerPrefs.GetInt(ONE_UP);
    }

    #endregion

    public void SetCheckPointKey(int chk_pnt_key)
    {
        PlayerPrefs.SetInt(CHECKPOINT_KEY, chk_pnt_key);
    }
    public int GetCheckPointKey()
    {
        return PlayerPrefs.GetInt(CHECKPOINT_KEY);
    }

    #region FOR_RESTART

    /// <summary>
    /// IsGameRestarted reads the same field, which can also be set directly because it is public.
    /// </summary>
    public void SetIsRestarted(bool restarted)
    {
        IsRestarted = restarted;
    }
    #endregion

    public bool IsGameRestarted()
    {
        return IsRestarted;
    }


    IEnumerator WaitToLoadSpinWindow()
    {
        yield return new WaitForSeconds(.3f);

        // Targets build index 3, the same scene that MenuController.OpenSpinPanel loads.
        var TriangleTransition = new TriangleSlicesTransition()
        {
            nextScene = 3,
            divisions = 12,
            duration = 1f

        };
        TransitionKit.instance.transitionWithDelegate(TriangleTransition);
    }



}
