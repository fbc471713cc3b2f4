/*
 * Drives the level-select screen. On enable it resets LevelManager's per-play coin and gem
 * counters, reloads totals from TheGameController and asks LevelManager to fill the list. Each
 * frame it moves the ScrollRect toward a target and toggles the Previous and Next buttons.
 * SetUpWorld sums the stored per-level stars, shows the sum, and then unlocks the level after each
 * boss level whose world star requirement is met. GoBack and GoForward only set flags, and the
 * scrolling itself happens in Update at 0.01 of normalized position per frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class FillLevelList : MonoBehaviour
{

    /// <summary>
    /// Set in Awake with no duplicate check, so the most recently awakened instance is the one
    /// referenced.
    /// </summary>
    public static FillLevelList instance;

    public GameObject PreviousButton;
    public GameObject NextButton;

    public ScrollRect scrollRect;

    [SerializeField]
    GameObject FrontPanel;

    public RectTransform contentPanel;

    [SerializeField]
    Text TotalStar;


    [SerializeField]
    Animator StarHolderAnimator;

    /// <summary>
    /// False means the next DisplayTotalStars call plays StarHolderIn. It is reset to false on
    /// every enable.
    /// </summary>
    bool IsStarHolderToggled;

    bool ShouldScrollBack;

    bool ShouldScrollForward;

    [SerializeField]
    int[] RequiredStar;

    int TempCount;

    int TotalStars;

    void Awake()
    {
        instance = this;

    }

    void OnEnable()
    {
        IsStarHolderToggled = false;

        // Coming from the menu, FrontPanel covers the screen for 1.5 seconds before
        // WaitToDeactivateFrontPanel hides it.
        if (TheGameController.instance.IsFromMenu == true)
        {
            FrontPanel.SetActive(true);
            StartCoroutine(WaitToDeactivateFrontPanel());
        }
        else
            FrontPanel.SetActive(false);



        LevelManager.instance.PlayCoins = 0;
        LevelManager.instance.CoinDeductionValue = 0;

        LevelManager.instance.TotalCoins = TheGameController.instance.GetTotalCoins();

        LevelManager.instance.CoinForSave = 100;


        LevelManager.instance.PlayGems = 0;
        LevelManager.instance.GemsDeductionValue = 0;
        LevelManager.instance.TotalGems = TheGameController.instance.GetTotalGems();

        LevelManager.instance.FillList();

    }

    void Update()
    {

        // Scrolling runs before the button checks so both buttons reflect this frame's scroll
        // position.
        ScrollingBack();

        ScrollingForward();

        ActivatePreviousButton();

        ActivateNextButton();

    }



    public void SetUpWorld()
    {
        // Levels 1 to 45 are summed, and a LevelStars key that was never saved reads as 0.
        for (int i = 1; i <= 45; i++)
        {
            TotalStars = TotalStars + PlayerPrefs.GetInt("LevelStars" + i);

        }

        // The sum is stored before display so UnlockNextWorld compares against the same saved
        // TotalStars value.
        PlayerPrefs.SetInt("TotalStars", TotalStars);
        TotalStar.text = string.Empty + PlayerPrefs.GetInt("TotalStars");

        UnlockNextWorld();

    }

    void UnlockNextWorld()
    {

        TempCount = 0;

        // i runs 15, 30, ..., 135, giving nine world boundaries. TempCount counts the passes
        // (15→0, 30→1, 135→8), so RequiredStar needs nine entries.
        for (int i = 15; i < 150; i = i + 15)
        {
            // Boss level i can open i+1 only if it is unlocked itself and its BossLevel flag is 1.
            // For example, with RequiredStar[0] = 30, level 16 opens once level 15's flag is set
            // and at least 30 stars are saved.
            if (PlayerPrefs.GetInt("Level" + i) == 1)
            {

                if (PlayerPrefs.GetInt("TotalStars") >= RequiredStar[TempCount] && PlayerPrefs.GetInt("BossLevel" + i) == 1)
                {
                    PlayerPrefs.SetInt("Level" + (i + 1), 1);

                    PlayerPrefs.SetInt("LevelLock" + (i + 1), 1);

                    PlayerPrefs.SetInt("LevelInteractable" + (i + 1), 1);

                    // The button is refreshed immediately only when the newest unlocked level is
                    // exactly this boss level. Otherwise only the saved keys change.
                    if (LevelManager.instance.LastUnlockedLevel == i)
                    {
                        LevelManager.instance.UnlockButton(i + 1);
                    }
                }
            }
            TempCount++;

        }
    }

    void ActivatePreviousButton()
    {
        if (SceneManager.GetActiveScene().name == "Levels")
        {
            // The 0.05 margin hides Previous once the view is essentially at the left edge.
            if (scrollRect.horizontalNormalizedPosition > 0.05f)
            {
                PreviousButton.SetActive(true);
            }
            else
            {
                PreviousButton.SetActive(false);
            }
        }
    }

    void ActivateNextButton()
    {
        if (SceneManager.GetActiveScene().name == "Levels")
        {
            // Next shows only while the view is left of LevelManager's currentHorizontalPosition,
            // and never when that target is 0.1 or less.
            if (LevelManager.instance.currentHorizontalPosition > 0.1f && scrollRect.horizontalNormalizedPosition < LevelManager.instance.currentHorizontalPosition)
            {
                NextButton.SetActive(true);
            }
            else
            {
                NextButton.SetActive(false);
            }
        }

    }

    public void DisplayTotalStars()
    {
        if (!IsStarHolderToggled)
        {
            IsStarHolderToggled = true;
            // Animator.Play switches state at once, so quick taps alternate in and out without
            // waiting for a clip to end.
            StarHolderAnimator.Play("StarHolderIn");
        }
        else
        {
            IsStarHolderToggled = false;
            StarHolderAnimator.Play("StarHolderOut");
        }
    }




    public void ScrollingBack()
    {
        if (ShouldScrollBack)
        {
            // Moves 0.01 per frame until the position reaches 0, so a sweep from 1 takes about 100
            // frames and its speed depends on frame rate.
            if (scrollRect.horizontalNormalizedPosition > 0f)
                scrollRect.horizontalNormalizedPosition -= 0.01f;
            else
                ShouldScrollBack = false;
        }
    }

    public void ScrollingForward()
    {
        if (ShouldScrollForward)
        {
            // The comparison uses <=, so a final step can end up to 0.01 past the target before
            // the flag clears.
            if (scrollRect.horizontalNormalizedPosition <= LevelManager.instance.currentHorizontalPosition)
                scrollRect.horizontalNormalizedPosition += 0.01f;

            else
                ShouldScrollForward = false;
        }
    }

    public void GoBack()
    {
        // Both sounds play on every press, even during a running scroll, where the flag simply
        // stays true.
        AdjustVolumeLevelMap.instance.ClickSource.Play();
        AdjustVolumeLevelMap.instance.LevelScrollAudio.Play();
        ShouldScrollBack = true;
    }

    public void GoForward()
    {
        AdjustVolumeLevelMap.instance.ClickSource.Play();
        AdjustVolumeLevelMap.instance.LevelScrollAudio.Play();
        ShouldScrollForward = true;
    }

    IEnumerator WaitToDeactivateFrontPanel()
    {
        yield return new WaitForSeconds(1.5f);

        FrontPanel.SetActive(false);
    }
}
