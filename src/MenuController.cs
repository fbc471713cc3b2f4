/*
 * Runs the main menu: it keeps the screen awake, handles the back key and exit dialog, starts
 * scene transitions through TransitionKit, and opens links and the extra-games panel.
 * ExitPanelOpened is shared by CheckBack, Exit and CancelQuit. Opening the dialog plays the quit
 * and back panel animations, and closing it plays their reverse and hides both panels a second
 * later. PlayGame only asks the interstitial ad script to show, while PlayGameAfterAd performs the
 * transition to build index 2.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Prime31.TransitionKit;

public class MenuController : MonoBehaviour
{

    /// <summary>
    /// Only the first instance to wake is stored, and later ones leave instance unchanged.
    /// </summary>
    public static MenuController instance;

    [SerializeField]
    GameObject QuitPanel, YesButton, NoButton, GameTitle;

    [SerializeField]
    public GameObject BackPanel;

    [SerializeField]
    Animator QuitPanelAnimator, BackPanelAnimator, MainPanelAnimator;

    public bool ExitPanelOpened;

    public Texture2D mask;

    public GameObject MoreGamePanel;

    /// <summary>
    /// False from the moment a transition obscures the screen until that transition completes.
    /// </summary>
    private bool _isUiVisible = true;

    void MakeInstance()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

    void Awake()
    {
        MakeInstance();
    }

    void Start()
    {
        ExitPanelOpened = false;
        Time.timeScale = 1;
    }

    void Update()
    {
        // Set every frame so the device does not dim or sleep while the menu is open.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        CheckBack();
    }

    /// <summary>
    /// Subscribing here and unsubscribing in OnDisable keeps the static TransitionKit events from
    /// calling into a disabled menu.
    /// </summary>
    void OnEnable()
    {
        // these are optional. they just tell you when the transition has fired and completed
        TransitionKit.onScreenObscured += onScreenObscured;
        TransitionKit.onTransitionComplete += onTransitionComplete;
    }

    void OnDisable()
    {
        TransitionKit.onScreenObscured -= onScreenObscured;
        TransitionKit.onTransitionComplete -= onTransitionComplete;
    }

    void onScreenObscured()
    {
        _isUiVisible = false;
    }

    void onTransitionComplete()
    {
        _isUiVisible = true;
    }

    void CheckBack()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {

            // While the extra-games panel is open, the back key does nothing.
            if (MoreGamePanel.activeSelf)
            {
                return;
            }
            else
            {
                if (ExitPanelOpened == false)
                {
                    ExitPanelOpened = true;
                    QuitPanel.SetActive(true);
                    QuitPanelAnimator.Play("QuitPanelAnimation");
                    BackPanel.SetActive(true);
                    BackPanelAnimator.Play("BackPanelAnimation");

                }
                else if (ExitPanelOpened == true)
                {
                    // The flag clears at once, but QuitPanel and BackPanel stay active for one
                    // second so the reverse animations can play.
                    ExitPanelOpened = false;
                    QuitPanelAnimator.Play("QuitPanelAnimationReverse");
                    BackPanelAnimator.Play("BackPanelAnimationReturn");

                    StartCoroutine(WaitToDeactivateBackPanel(QuitPanel));
                }
            }
        }
    }


    public void Exit()
    {
        AdjustVolumeMenu.instance.ClickSource.Play();
        // Sets the same state as the back key's open branch, so a later back press closes the
        // dialog.
        ExitPanelOpened = true;
        QuitPanel.SetActive(true);
        QuitPanelAnimator.Play("QuitPanelAnimation");
        BackPanel.SetActive(true);
        BackPanelAnimator.Play("BackPanelAnimation");
    }

    public void QuitGame()
    {
        AdjustVolumeMenu.instance.ClickSource.Play();

        Application.Quit();
    }

    public void CancelQuit()
    {
        ExitPanelOpened = false;
        AdjustVolumeMenu.instance.ClickSource.Play();
        QuitPanelAnimator.Play("QuitPanelAnimationReverse");
        BackPanelAnimator.Play("BackPanelAnimationReturn");

        StartCoroutine(WaitToDeactivateBackPanel(QuitPanel));
    }

    public void PlayGame()
    {

        // Only requests the interstitial, and this method starts no transition itself.
        InterstitialAdForLevelScript.instance.ShowInterstitial();

    }

    public void PlayGameAfterAd()
    {
        AdjustVolumeMenu.instance.ClickSource.Play();
        // FillLevelList reads this flag on enable to show its front panel for 1.5 seconds.
        TheGameController.instance.IsFromMenu = true;
        var transition = new ImageMaskTransition()
        {
            maskTexture = mask,
            backgroundColor = Color.black,
            nextScene = 2
        };
        TransitionKit.instance.transitionWithDelegate(transition);
    }

    public void OpenSpinPanel()
    {

        AdjustVolumeMenu.instance.PanelOpenSource.Play();
        // Fades to black and loads build index 3, the same scene TheGameController opens on a
        // first launch.
        var transition = new FadeTransition()
        {
            nextScene = 3,
            fadedDelay = .2f,
            fadeToColor = Color.black

        };
        TransitionKit.instance.transitionWithDelegate(transition);

    }


    /// <summary>
    /// Takes the dialog panel as an argument so one delay hides it together with BackPanel.
    /// </summary>
    IEnumerator WaitToDeactivateBackPanel(GameObject OtherPanel)
    {
        yield return new WaitForSeconds(1);
        BackPanel.SetActive(false);
        OtherPanel.SetActive(false);
    }

    IEnumerator WaitToDeactivatePanel(GameObject Panel)
    {
        yield return new WaitForSeconds(1);
        Panel.SetActive(false);
    }

    public void OpenGameOnPlayStoreLink(string link)
    {
        Application.OpenURL(link);
    }

    public void MoreGamePanelAction(bool flag)
    {
        MoreGamePanel.SetActive(flag);

    }

}
