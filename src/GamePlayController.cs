/*
 * Runs the in-level flow of a Unity scene: start-up, pause and resume, death, revive for coins,
 * checkpoint unlocks, level completion and scene changes. A static instance lets other scripts
 * reach it, and it in turn drives the PlayerOfGame, LevelManager, TheGameController and
 * AdjustVolumeGamePlay singletons. Awake freezes time and Start unfreezes it, then either shows
 * the instruction panel or runs a timed cage intro, and PlayGame starts the run. Panels open with
 * an Animator clip and close with its Return clip, and a coroutine waits out that clip before
 * acting. Time.timeScale must therefore be 1 whenever a WaitForSeconds wait has to finish.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GamePlayController : MonoBehaviour
{
    /// <summary>
    /// Set by MakeInstance in Awake; other scripts and this class's own methods reach the live
    /// controller through it.
    /// </summary>
    public static GamePlayController instance;


    [Header("GameOverPanel")]
    [SerializeField]
    GameObject GameOverPanel;
    [SerializeField]
    Button RetryGameButton;
    [SerializeField]
    Text CoinsTextGOP;


    [Header("LevelCompletePanel")]
    [SerializeField]
    GameObject LevelCompletePanel;
    [SerializeField]
    GameObject LCPButton;
    [SerializeField]
    Text CoinsTextLCP;
    [SerializeField]
    Text TotalCoinsTextLCP;
    [SerializeField]
    Button RestartGameButton;
    [SerializeField]
    GameObject[] EnableStarsObject;
    [HideInInspector]
    public bool IsMissionCompleted;
    [SerializeField]
    Animator LevelCompletePanelAnimation, SaveMePanelAnimation, GameOverPanelAnimation, PausePanelAnimation;
    public Animator CheckPointUnlockPanelAnimation;
    [SerializeField]
    AnimationClip CheckPointUnlockPanelAnimationClip;




    [Header("Necessity")]
    [SerializeField]
    GameObject InstructionButton, CageAnimator, HeaderCollider;
    [SerializeField]
    public GameObject Player;
    Slider MissionProgressSliderComponent;
    [SerializeField]
    GameObject Players, Scripts;
    public AnimationClip FaderAnimation;
    [SerializeField]
    GameObject FaderBonusScene;
    Camera mainCamera;



   



    [Header("PausePanel")]
    [SerializeField]
    GameObject PausePanel;
    [HideInInspector]
    public bool IsGameStarted;
    [SerializeField]
    GameObject WaitToResume3, WaitToResume2, WaitToResume1;
    [SerializeField]
    GameObject WorldNumber;
    [SerializeField]
    Button ResumeButton;
    [HideInInspector]
    public bool PauseFlag;
    /// <summary>
    /// True from ResumeGame until the countdown in WaitToGetReady ends; while set, Update ignores
    /// Escape so a second pause can't start mid-countdown.
    /// </summary>
    bool IsResuming;
    [SerializeField]
    GameObject PauseButton;


    [SerializeField]
    GameObject PlayCoinsText, MissionProgress;
    public GameObject CheckPointPanel;
    [SerializeField]
    GameObject ErrorMessage, QuitPanel, YesButton, NoButton;
    [SerializeField]
    GameObject Progressbar;



    [Header("SaveMePanel")]
    [SerializeField]
    GameObject SaveMePanel;
    [SerializeField]
    Text TotalCoins_SaveMe, RequiredCoins_SaveMe, GemsText;
    [SerializeField]
    AudioSource CountDown;
    /// <summary>
    /// Only set false in Update, so the RPB reset there runs at most once per controller instance.
    /// </summary>
    bool PanelFlag = true;
    /// <summary>
    /// Blocks a second revive from a repeated click in RestartAfterSave until SetIsSavedToFalse
    /// clears it one second later.
    /// </summary>
    bool IsSaved;
    [SerializeField]
    Animator CoinPurchasePanelAnimator;
    bool IsCoinPurchasePanelOpened;

    [Header("Flags")]
    [HideInInspector]
    public bool IsGOP_LCPOpen;
    [HideInInspector]
    public bool ShouldResetObstaclePosition, DownTheCage;
    bool PausePanelOpened;

    [Header("Other")]
    public GameObject BackPanel;
    [HideInInspector]
    public string GameRetryPoint = " ";
    float duration = 5.0f;
    [HideInInspector]
    public int EnableStars;


    /// <summary>
    /// Becomes the mission slider's maxValue, so it is measured in the same world x units as the
    /// camera position.
    /// </summary>
    public int CameraMaxPos;








    private void Awake()
    {
        MakeInstance();
        // Time stays frozen until InitializeValue sets timeScale back to 1 in Start, so a frame in
        // between sees a stopped game.
        Time.timeScale = 0;
        Application.targetFrameRate = 60;
        Player.SetActive(true);
    }
    
    void Start()
    {
        InitializeValue();
        EntryPointSettings();
    }

    // Update is called once per frame
    void Update()
    {

        // Escape does one of three things: when time is stopped and no pause panel is open it
        // leaves to the main menu; during play with PauseFlag set it pauses; with the pause panel
        // open it resumes.
        if (Input.GetKeyDown(KeyCode.Escape) && !IsResuming)
        {
            if (!PausePanelOpened)
            {
                if (Time.timeScale == 0)
                {
                    SceneManager.LoadScene("MainMenu");
                }
                else
                {
                    if (PauseFlag)
                    {
                        PausePanelOpened = true;
                        PauseGame();
                    }
                }
            }
            else if (PausePanelOpened)
            {
                PausePanelOpened = false;
                ResumeGame();
            }
          
        }

       

        // The pause button is hidden whenever time is frozen, which covers both the pause panel
        // and the resume countdown.
        if (Time.timeScale == 0)
        {
           
          PauseButton.SetActive(false);
        }
        else
        {
            PauseButton.SetActive(true);
        }
        

        TotalCoins_SaveMe.text = "" + TheGameController.instance.GetTotalCoins();


        // When RPB's CurrentAmount reaches 0 this closes the save-me panel, stops the countdown
        // sound and refocuses the player, then sets CurrentAmount back to 100 so the check doesn't
        // fire again.
        if (RPB.instance != null && RPB.instance.CurrentAmount == 0 && PanelFlag && PlayerOfGame.instance != null)
        {
            PanelFlag = false;
            BackPanel.SetActive(false);
            CountDown.Stop();
            SaveMePanel.SetActive(false);
            PlayerOfGame.instance.FocusPlayer();
            RPB.instance.CurrentAmount = 100;
        }

        UpdateMissionValue();
    }

    /// <summary>
    /// Unity calls this when the app loses or regains focus; the game is paused only if a pause is
    /// currently allowed.
    /// </summary>
    void OnApplicationPause()
    {
        if (PauseFlag)
        {
            PauseGame();
        }
    }
  


    void InitializeValue()
    {
        // Turning vSync off lets the targetFrameRate of 300 take effect, replacing the 60 set in
        // Awake.
        QualitySettings.vSyncCount = 0;
        Application.targetFrameRate = 300;
        ShouldResetObstaclePosition = false;
        PausePanelOpened = false;
        IsCoinPurchasePanelOpened = false;
        PauseFlag = false;
        IsSaved = false;
        GameRetryPoint = "_StartPoint";
        instance.IsMissionCompleted = false;
        // The slider's range runs from its minimum to CameraMaxPos, and UpdateMissionValue feeds
        // it the camera's x each frame.
        MissionProgress.GetComponent<Slider>().maxValue = CameraMaxPos;
        mainCamera = Camera.main;
        
          
      
        // Undoes the freeze from Awake; every later WaitForSeconds in this class depends on scaled
        // time running.
        Time.timeScale = 1;
        if (PlayCoinsText != null)
      PlayCoinsText.GetComponent<Text>().text = "" + LevelManager.instance.PlayCoins;

    }

    void EntryPointSettings()
    {
       // Levels 31 to 45 start with the cage animation and the timed StartGame chain; every other
       // level shows the instruction panel at once and takes the player's current position as the
       // revive point.
       if(LevelManager.instance.LoadedLevelNumber >= 31 && LevelManager.instance.LoadedLevelNumber <= 45)
        {
            CageAnimator.GetComponent<Animator>().Play("CageDownAnimation");
            StartCoroutine(StartGame());
        }
        else
        {
            BackPanel.SetActive(true);
            InstructionButton.SetActive(true);
            PlayerOfGame.instance.SaveMePoint = Player.transform.position;
        }
    }


    /// <summary>
    /// The slider follows the camera's x position; when PlayerOfGame.UpdateMissionValue is set it
    /// is shifted by 100. Example: camera x 250 gives 250, or 350 with the flag, and the Slider
    /// clamps the value to CameraMaxPos.
    /// </summary>
    void UpdateMissionValue()
    {
        if (!instance.IsMissionCompleted)
        {
            if (PlayerOfGame.instance.UpdateMissionValue)
            {
                MissionProgress.GetComponent<Slider>().value = mainCamera.transform.position.x + 100;
            }
            else
            {
                MissionProgress.GetComponent<Slider>().value = mainCamera.transform.position.x;
            }
        }
    }

    public void SetGems(int gems)
    {
        GemsText.text = "" + gems;
    }

    /// <summary>
    /// Called when the instruction panel is dismissed; it starts camera scrolling and swaps the
    /// player from the polygon collider to the circle collider, the reverse of the swap in
    /// RestartAfterSave.
    /// </summary>
    public void PlayGame()
    {
        AdjustVolumeGamePlay.instance.ClickSource.Play();
        PlayerOfGame.instance.GameStarted = true;
        IsGameStarted = true;
        PauseFlag = true;
        BackPanel.SetActive(false);

        if (InstructionButton != null)
        {
            InstructionButton.SetActive(false);
        }
       
        PlayerOfGame.instance.FlapButton.SetActive(true);
        PlayerOfGame.instance.CameraStop = false;
        mainCamera.GetComponent<CameraScript>().enabled = true;
        Player.GetComponent<PolygonCollider2D>().enabled = false;
       Player.GetComponent<CircleCollider2D>().enabled = true;
    }
    /// <summary>
    /// Has no effect unless the player is alive. Time is frozen after the panel animation starts,
    /// and the resume button's listeners are cleared before one is added, so repeated pauses never
    /// stack ResumeGame calls.
    /// </summary>
    public void PauseGame()
    {
        System.GC.Collect();

        if (PlayerOfGame.instance != null && PlayerOfGame.instance.isAlive)
        {
            PausePanelOpened = true;
            PauseFlag = false;
            WorldNumber.GetComponent<Text>().text = "" + LevelManager.instance.PlayingLevelNumber;
          
            // Turns on the Sound and Music entries whose indexes are the stored sound and music
            // settings.
            AdjustVolumeGamePlay.instance.Sound[TheGameController.instance.GetSound()].SetActive(true);
            AdjustVolumeGamePlay.instance.Music[TheGameController.instance.GetMusic()].SetActive(true);
            AdjustVolumeGamePlay.instance.ClickSource.Play();
            BackPanel.SetActive(true);
            PausePanelAnimation.Play("PausePanelAnimation");
            ScrollWorldAtPause.instance.StartChangingWorld();
            Time.timeScale = 0;

            ResumeButton.onClick.RemoveAllListeners();
            ResumeButton.onClick.AddListener(() =>
            {
                ResumeGame();
            });
        }
    }
    /// <summary>
    /// Does not unfreeze time itself; WaitToGetReady sets timeScale to 1 after its three-step
    /// countdown.
    /// </summary>
    public void ResumeGame()
    {
        PauseFlag = true;
        PausePanelOpened = false;
        ScrollWorldAtPause.instance.StopChangingWorld();
        IsResuming = true;
        PausePanelAnimation.Play("PausePanelAnimationReturn");
        AdjustVolumeGamePlay.instance.ClickSource.Play();
        StartCoroutine(WaitToGetReady());
    }

    /// <summary>
    /// Resets the run's coins, gems, revive price and stars. Time is set to 1 first because a pause
    /// may have frozen it, and the WaitForRestartGame delay would never end otherwise.
    /// </summary>
    public void RestartGame()
    {
        System.GC.Collect();
        Time.timeScale = 1;
        PlayerOfGame.instance.OnCheckPoint = true;
        Player.GetComponent<Rigidbody2D>().isKinematic = true;
        mainCamera.gameObject.GetComponent<CameraScript>().enabled = false;
        PlayerOfGame.instance.CameraStop = true;
        if (LevelManager.instance.LoadedLevelNumber == 1)
        {
            mainCamera.transform.FindChild("InstructionCollider").gameObject.SetActive(false);
        }

        TheGameController.instance.SetIsRestarted(false);
        AdjustVolumeGamePlay.instance.ClickSource.Play();
        LevelManager.instance.PlayCoins = 0;
        LevelManager.instance.CoinDeductionValue = 0;
        LevelManager.instance.PlayGems = 0;
        LevelManager.instance.GemsDeductionValue = 0;
        LevelManager.instance.CoinForSave = 100;

        // Closes whichever panel is showing: the pause panel if open, else the game over panel for
        // a dead player or the level complete panel for a living one; each path reloads the scene
        // through WaitForRestartGame.
        if (PausePanelOpened)
        {
            PausePanelAnimation.Play("PausePanelAnimationReturn");
            StartCoroutine(WaitForRestartGame());
        }
        else
        {
            if (!PlayerOfGame.instance.isAlive)
            {
               
                GameOverPanelAnimation.Play("GameOverPanelAnimationReturn");
                StartCoroutine(WaitForRestartGame());
            }
            if (PlayerOfGame.instance.isAlive)
            {
                LevelCompletePanelAnimation.Play("LevelCompletePanelAnimationReturn");
                StartCoroutine(WaitForRestartGame());
            }
        }
        LevelManager.instance.StarOnePicked = false;
        LevelManager.instance.StarTwoPicked = false;
        LevelManager.instance.StarThreePicked = false;
        PlayerOfGame.instance.ShouldMoveEnemy = false;
    }

    /// <summary>
    /// Hides the pause panel and shows the quit prompt; PauseFlag stays false so Update cannot
    /// reopen a pause behind it.
    /// </summary>
    public void ExitGame()
    {
      
        AdjustVolumeGamePlay.instance.ClickSource.Play();     
        PausePanel.SetActive(false);
        PauseFlag = false;
        QuitPanel.SetActive(true);

    }

    public void QuitScene()
    {
       
        AdjustVolumeGamePlay.instance.ClickSource.Play();
      
        SceneManager.LoadScene("MainMenu");
    }

    /// <summary>
    /// Brings the pause panel back and then runs the normal resume countdown.
    /// </summary>
    public void CancelQuit()
    {

        AdjustVolumeGamePlay.instance.ClickSource.Play();
        QuitPanel.SetActive(false);
        PausePanel.SetActive(true);
        PauseFlag = true;
       
      ResumeGame();
    }

    /// <summary>
    /// From the pause panel time is unfrozen first so the half-second wait in WaitToLoadMenu can
    /// finish; from the game over or level complete panel time is already running.
    /// </summary>
    public void GoToMenuButton()
    {
        AdjustVolumeGamePlay.instance.ClickSource.Play();
        if (PausePanelOpened)
        {
            PausePanelAnimation.Play("PausePanelAnimationReturn");
            Time.timeScale = 1;
            PlayerOfGame.instance.OnCheckPoint = true;
            mainCamera.GetComponent<CameraScript>().enabled = true;
            PlayerOfGame.instance.CameraStop = false;

            StartCoroutine(WaitToLoadMenu());
        }
        else
        {
            if (!PlayerOfGame.instance.isAlive)
            {
               
                GameOverPanelAnimation.Play("GameOverPanelAnimationReturn");
                StartCoroutine(WaitToLoadMenu());
            }
            if (PlayerOfGame.instance.isAlive)
            {
                LevelCompletePanelAnimation.Play("LevelCompletePanelAnimationReturn");
                StartCoroutine(WaitToLoadMenu());
            }
        }
    }

    /// <summary>
    /// Plays the game over sound and panel, then counts the run's coins up on the panel after one
    /// second.
    /// </summary>
    void OpenGameOverPanel()
    {
        
        PauseFlag = false;
        if (PlayerOfGame.instance.BossEnemy != null)
        {
            PlayerOfGame.instance.BossEnemy.SetActive(false);
        }
        BackPanel.SetActive(true);
        PlayerOfGame.instance.PlayerAudio.PlayOneShot(PlayerOfGame.instance.GameOverClip);
        GameOverPanelAnimation.Play("GameOverPanelAnimation");
        StartCoroutine(WaitToPrintCoins(LevelManager.instance.PlayCoins, CoinsTextGOP));
   
    }

    void OpenLevelCompletePanel()
    {
         
        PauseFlag = false;     
        // Levels divisible by 15 (15, 30, 45) store a "BossLevel" PlayerPrefs flag with the level
        // number; all others call UnlockLevels to unlock the next level.
        if (LevelManager.instance.LoadedLevelNumber % 15 == 0)
        {
            PlayerPrefs.SetInt("BossLevel" + LevelManager.instance.LoadedLevelNumber, 1);
        }
        else
        {
            UnlockLevels.instance.UnlockLevel();
        }

       
        
        // The run's coins and gems are added to the totals and stored through TheGameController
        // before the panel reads the total back.
        LevelManager.instance.TotalCoins += LevelManager.instance.PlayCoins;
        LevelManager.instance.TotalGems += LevelManager.instance.PlayGems;
        TheGameController.instance.SetTotalCoins(LevelManager.instance.TotalCoins);
        TheGameController.instance.SetTotalGems(LevelManager.instance.TotalGems);
        if (PlayerOfGame.instance.BossEnemy != null)
        {
            PlayerOfGame.instance.BossEnemy.SetActive(false);
        }
        BackPanel.SetActive(true);
        LevelCompletePanelAnimation.Play("LevelCompletePanelAnimation");
        // The panel animates in steps: coin count after 1 s, interstitial at 1.5 s, total coins
        // and LCPButton after 2 s.
        StartCoroutine(WaitToPrintCoins(LevelManager.instance.PlayCoins, CoinsTextLCP));
        StartCoroutine(WaitToPrintTotalCoins(TheGameController.instance.GetTotalCoins(), TotalCoinsTextLCP));
        StartCoroutine(ShowAdOnFinishLevel());
        StartCoroutine(WaitForTrueLCPButton());
        
    }

    IEnumerator ShowAdOnFinishLevel()
    {
        yield return new WaitForSeconds(1.5f);
        InterstitialAdForNextLevel.instance.ShowInterstitial();
    }

    /// <summary>
    /// Shows the revive offer with its current price and starts the countdown sound.
    /// </summary>
    public void SaveMe()
    {
        BackPanel.SetActive(true);
        PauseFlag = false;
        SaveMePanel.SetActive(true);
        SaveMePanelAnimation.Play("SaveMePanelAnimation");
        RequiredCoins_SaveMe.text = "" + LevelManager.instance.CoinForSave;
        AdjustVolumeGamePlay.instance.CountDownSource.Play();
    }
    public void RestartAfterSave()
    {
      CountDown.Stop();
        AdjustVolumeGamePlay.instance.ClickSource.Play();
        // The player needs strictly more coins than the price: with 100 coins and a price of 100
        // the coin purchase panel opens instead.
        if (TheGameController.instance.GetTotalCoins() > LevelManager.instance.CoinForSave)
        {
            if (!IsSaved)
            {
                System.GC.Collect();
                IsSaved = true;
                          
                PlayerOfGame.instance.GameStarted = false;              
                StartCoroutine(SetIsSavedToFalse());
                PlayerOfGame.instance.isAlive = true;
                PlayerOfGame.instance.CharacterAnimation.SetTrigger("Live");
                // Each revive costs 100 more than the last (100, 200, 300 and so on); RestartGame
                // sets the price back to 100.
                TheGameController.instance.SetTotalCoins(TheGameController.instance.GetTotalCoins() - LevelManager.instance.CoinForSave);
                LevelManager.instance.CoinForSave += 100;
                BackPanel.SetActive(false);
                SaveMePanel.SetActive(false);
                RPB.instance.CurrentAmount = 100;
                PauseFlag = true;
                // Raised for 0.1 s only, until ResetObstacleToFalse clears it.
                ShouldResetObstaclePosition = true;
                StartCoroutine(ResetObstacleToFalse());
                mainCamera.GetComponent<CameraScript>().enabled = true;
                PlayerOfGame.instance.CameraStop = false;
                // The player returns to SaveMePoint, which is the level start or the last unlocked
                // checkpoint.
                Player.transform.position = PlayerOfGame.instance.SaveMePoint;
                Player.transform.rotation = Quaternion.identity;
                // Removes the coins and gems gathered since the last checkpoint. Example: 40 play
                // coins with a deduction of 15 leaves 25.
                LevelManager.instance.PlayCoins -= LevelManager.instance.CoinDeductionValue;
                LevelManager.instance.CoinDeductionValue = 0;
                LevelManager.instance.PlayGems -= LevelManager.instance.GemsDeductionValue;
                LevelManager.instance.GemsDeductionValue = 0;
                SetPlayCoins(LevelManager.instance.PlayCoins);
                SetGems(LevelManager.instance.PlayGems);
                Player.GetComponent<PolygonCollider2D>().enabled = true;
                Player.GetComponent<CircleCollider2D>().enabled = false;
                PlayerOfGame.instance.ColliderChanged = false;
                // The body is held kinematic for one short wait before KinematicFalse makes it
                // Dynamic again.
                Player.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Kinematic;
                StartCoroutine(KinematicFalse());
                PlayerOfGame.instance.ShouldMoveEnemy = false;
                PlayerOfGame.instance.UpdateMissionValue = false;

            }
        }
        else
        {
            IsCoinPurchasePanelOpened = true;
            SaveMePanel.SetActive(false);
            CoinPurchasePanelAnimator.Play("CoinPurchasePanelAnimation");
        }
      
            

     

    }

    /// <summary>
    /// Closes the coin purchase panel and refocuses the player without reviving.
    /// </summary>
    public void CloseBuyOneUpPanel()
    {

        AdjustVolumeGamePlay.instance.ClickSource.Play();
        BackPanel.SetActive(false);
        IsCoinPurchasePanelOpened = false;
        CoinPurchasePanelAnimator.Play("CoinPurchasePanelAnimationIdle");
        PlayerOfGame.instance.FocusPlayer();
 
    }


    public void UnlockCheckPoint()
    {
        AdjustVolumeGamePlay.instance.ClickSource.Play();
        int NumberOfKeys = TheGameController.instance.GetCheckPointKey();

        // Example: 5 keys with RequiredKey 3 unlocks and stores 2. A CheckpointNumber other than 1
        // or 2 still spends keys and moves the revive point but leaves GameRetryPoint unchanged.
        if (NumberOfKeys >= PlayerOfGame.instance.RequiredKey)
        {
            AdjustVolumeGamePlay.instance.CheckPointUnlockedSource.Play();
            if (PlayerOfGame.instance.CheckpointNumber == 1)
            {
                PlayerOfGame.instance.CheckPointOneCleared = true;
                GameRetryPoint = "_FirstCheckPoint";

            }
            else if (PlayerOfGame.instance.CheckpointNumber == 2)
            {
                PlayerOfGame.instance.CheckPointTwoCleared = true;
                GameRetryPoint = "_SecondCheckPoint";
            }
            // Coins and gems collected before the checkpoint are no longer deducted on a revive.
            LevelManager.instance.CoinDeductionValue = 0;
            LevelManager.instance.GemsDeductionValue = 0;
            // Later revives in RestartAfterSave return to this checkpoint's position.
            PlayerOfGame.instance.SaveMePoint = PlayerOfGame.instance.TempSaveMePoint;
            NumberOfKeys = NumberOfKeys - PlayerOfGame.instance.RequiredKey;
            TheGameController.instance.SetCheckPointKey(NumberOfKeys);
            CheckPointUnlockPanelAnimation.Play("CheckPointUnlockPanelAnimationReturn");
            StartCoroutine(WaitToDisableCheckPointPanel());
        }
        else
        {
            // The unlock panel stays open and shows the error until the player cancels.
            ErrorMessage.SetActive(true);
        }
        
       
    }

    public void CancelUnlockCheckPoint()
    {
        AdjustVolumeGamePlay.instance.ClickSource.Play();
        CheckPointUnlockPanelAnimation.Play("CheckPointUnlockPanelAnimationReturn");
        StartCoroutine(WaitToDisableCheckPointPanel());
    }


    /// <summary>
    /// Runs 0.8 s after either unlock or cancel. It restarts the camera and physics and closes the
    /// panel, then re-enables the checkpoint collider 3 s later through CheckPointColliderToTrue.
    /// </summary>
    IEnumerator WaitToDisableCheckPointPanel()
    {
        yield return new WaitForSeconds(0.8f);
        ErrorMessage.SetActive(false);
        mainCamera.GetComponent<CameraScript>().enabled = true;
        PlayerOfGame.instance.CameraStop = false;
        PauseFlag = true;
        Player.GetComponent<Rigidbody2D>().isKinematic = false;
        StartCoroutine(CheckPointColliderToTrue());
        PlayerOfGame.instance.OnCheckPoint = false;
        CheckPointUnlockPanelAnimation.Play("CheckPointUnlockPanelAnimationReturn");
        BackPanel.SetActive(false);

    }
    /// <summary>
    /// The game over panel is skipped while the coin purchase panel is open, but the interstitial
    /// still shows after 0.8 s. The retry button is rebound to RestartGame each time.
    /// </summary>
    public void PlayerDie()
    {

        IsGOP_LCPOpen = true;      
        if (!IsCoinPurchasePanelOpened)
        {
            OpenGameOverPanel();
        }


        StartCoroutine(WaitToCapture());
        
        RetryGameButton.onClick.RemoveAllListeners();
        RetryGameButton.onClick.AddListener(() =>
        {
            RestartGame();
        });
    }

    public void LevelComplete()
    {
        IsGOP_LCPOpen = true;
        // Stars are decided 0.1 s later, after the panel has started opening.
        StartCoroutine(WaitToEnableStars());
        OpenLevelCompletePanel();

        RestartGameButton.onClick.RemoveAllListeners();
        RestartGameButton.onClick.AddListener(() =>
        {
            RestartGame();
        });
    }

    public void SetPlayCoins(int PlayCoins)
    {
        
        PlayCoinsText.GetComponent<Text>().text = "" + PlayCoins;
    }




    /// <summary>
    /// Loads the level selection scene once the panel's return animation has had half a second.
    /// </summary>
    public void LoadNextLevel()
    {
       
        TheGameController.instance.IsFromMenu = false;
        LevelCompletePanelAnimation.Play("LevelCompletePanelAnimationReturn");
        StartCoroutine(WaitForLoadNextLevel());
    }


    /// <summary>
    /// Players and Scripts are switched off before the reload. LoadScene finishes on the next
    /// frame, so the lines after it still act on this scene's camera.
    /// </summary>
    IEnumerator WaitForRestartGame()
    {

        yield return new WaitForSeconds(0.4f);
        Players.SetActive(false);
        Scripts.SetActive(false);
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
      
        if (mainCamera.gameObject.GetComponent<MoveCameraToStart>() != null)
        {
            mainCamera.gameObject.GetComponent<MoveCameraToStart>().enabled = true;
        }
    }

    /// <summary>
    /// Needs Time.timeScale above 0, since WaitForSeconds uses scaled time.
    /// </summary>
    IEnumerator WaitToLoadMenu()
    {
        yield return new WaitForSeconds(0.5f);
        SceneManager.LoadScene("MainMenu");
    }

    IEnumerator WaitForLoadNextLevel()
    {

        yield return new WaitForSeconds(0.5f);
        SceneManager.LoadScene("Levels");
    }

    #region Coroutine

    /// <summary>
    /// The tiny wait lets at least one frame pass with the body kinematic before it becomes Dynamic
    /// again.
    /// </summary>
    IEnumerator KinematicFalse()
    {
        yield return new WaitForSeconds(0.0001f);
        
        Player.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Dynamic;
    }

    /// <summary>
    /// Hides the checkpoint error and the back panel after 3 seconds.
    /// </summary>
    IEnumerator HideErrorMessage()
    {

        yield return new WaitForSeconds(3);
        ErrorMessage.SetActive(false);
        BackPanel.SetActive(false);
    }

    IEnumerator WaitToPrintCoins(int coins, Text CoinsText)
    {
        yield return new WaitForSeconds(1f);
      
        StartCoroutine(PrintCoins(coins, CoinsText));
    }
    /// <summary>
    /// The passed count is replaced by the current PlayCoins, then the text counts up from 0 to
    /// that value, one step per 0.01 s. Example: 3 coins shows 0, 1, 2, 3.
    /// </summary>
    IEnumerator PrintCoins(int Coins, Text CoinsText)
    {
        Coins = LevelManager.instance.PlayCoins;
        for (int i = 0; i <= Coins; )
        {
            
             yield return new WaitForSeconds(0.01f);
            CoinsText.text = "" + i;
            i++;
        }
        
    }

    IEnumerator WaitToPrintTotalCoins(int TotalCoins,Text TotalCoinsText)
    {
        yield return new WaitForSeconds(2f);
        StartCoroutine(PrintTotalCoins(TotalCoins,TotalCoinsText));
    }

    /// <summary>
    /// The passed total is replaced by the stored total and written at once; the loop starts and
    /// ends at that same value, so it makes a single pass that writes it again.
    /// </summary>
    IEnumerator PrintTotalCoins(int TotalCoins, Text TotalCoinsText)
    {
        TotalCoins = TheGameController.instance.GetTotalCoins();
        TotalCoinsText.text = "" + TotalCoins;
        for (int i = TotalCoins; i <= TotalCoins; )
        {
            yield return new WaitForSeconds(0.001f);
            TotalCoinsText.text = "" + i;
            i++;
        }
    }

    IEnumerator WaitToEnableStars()
    {
        yield return new WaitForSeconds(0.1f);
        // Any two of the three stars count as 2 and show the first two star objects, whichever two
        // were picked. Example: stars one and three give StarCount 2 and light
        // EnableStarsObject[0] and [1]. With none picked, StarCount is left as it was.
        if (LevelManager.instance.StarOnePicked && LevelManager.instance.StarTwoPicked && LevelManager.instance.StarThreePicked)
        {
            StartCoroutine(EnableFirstStar());
            StartCoroutine(EnableSecondStar());
            StartCoroutine(EnableThirdStar());
            PlayerOfGame.instance.StarCount = 3;
        }
        else if(LevelManager.instance.StarOnePicked && LevelManager.instance.StarTwoPicked || LevelManager.instance.StarOnePicked && LevelManager.instance.StarThreePicked || LevelManager.instance.StarTwoPicked && LevelManager.instance.StarThreePicked)
        {
            StartCoroutine(EnableFirstStar());
            StartCoroutine(EnableSecondStar());
            PlayerOfGame.instance.StarCount = 2;
        }
        else if(LevelManager.instance.StarOnePicked || LevelManager.instance.StarTwoPicked || LevelManager.instance.StarThreePicked)
        {
            StartCoroutine(EnableFirstStar());
            PlayerOfGame.instance.StarCount = 1;
        }
        // Only a better result overwrites the stored star count for this level.
        if(PlayerPrefs.GetInt("LevelStars"+LevelManager.instance.LoadedLevelNumber) < PlayerOfGame.instance.StarCount)
        {
            PlayerPrefs.SetInt("LevelStars" + LevelManager.instance.LoadedLevelNumber, PlayerOfGame.instance.StarCount);
        }
      
    }

   
    /// <summary>
    /// The three star reveals start together but wait 0.8, 1.6 and 2.4 s, so they appear one after
    /// another with a sound each.
    /// </summary>
    IEnumerator EnableFirstStar()
    {
        yield return new WaitForSeconds(0.8f);
        AdjustVolumeGamePlay.instance.StarAudioSource.Play();
        EnableStarsObject[0].SetActive(true);
    }
    IEnumerator EnableSecondStar()
    {
        yield return new WaitForSeconds(1.6f);
        AdjustVolumeGamePlay.instance.StarAudioSource.Play();
        EnableStarsObject[1].SetActive(true);
    }
    IEnumerator EnableThirdStar()
    {
        yield return new WaitForSeconds(2.4f);
        AdjustVolumeGamePlay.instance.StarAudioSource.Play();
        EnableStarsObject[2].SetActive(true);
    }

    /// <summary>
    /// Shows the restart interstitial 0.8 s after death.
    /// </summary>
    IEnumerator WaitToCapture()
    {
        yield return new WaitForSeconds(0.8f);
        InterstitialAdForRestartLevel.instance.ShowInterstitial();
    }
    /// <summary>
    /// Shows 3, 2 and 1 for 0.7 s each, about 2.1 s in all, then unfreezes time, clears IsResuming
    /// and hides the back panel and all three digits.
    /// </summary>
    IEnumerator WaitToGetReady()
    {
        WaitToResume3.SetActive(true);
        WaitToResume2.SetActive(false);
        WaitToResume1.SetActive(false);
        yield return WaitToResumeGame();

        WaitToResume3.SetActive(false);
        WaitToResume2.SetActive(true);
        WaitToResume1.SetActive(false);
        yield return WaitToResumeGame();
       

        WaitToResume3.SetActive(false);
        WaitToResume2.SetActive(false);
        WaitToResume1.SetActive(true);
        yield return WaitToResumeGame();

        Time.timeScale = 1;
        IsResuming = false;
        BackPanel.SetActive(false);
        WaitToResume3.SetActive(false);
        WaitToResume2.SetActive(false);
        WaitToResume1.SetActive(false);

    }
    /// <summary>
    /// Waits 0.7 s of real time by polling once a frame; WaitForSeconds would never end here
    /// because time is frozen during the countdown.
    /// </summary>
    IEnumerator WaitToResumeGame()
    {
        var start = Time.realtimeSinceStartup; 
        while (Time.realtimeSinceStartup < start + .7f)
        {
          
            yield return 0;
        }
    }
    IEnumerator SetIsSavedToFalse()
    {
        yield return new WaitForSeconds(1f);
        IsSaved = false;
    }
    /// <summary>
    /// Makes the player's body non-kinematic again after half a second.
    /// </summary>
    IEnumerator SetKinemetic()
    {
        yield return new WaitForSeconds(0.5f);
        Player.GetComponent<Rigidbody2D>().isKinematic = false;
    }

    IEnumerator ResetObstacleToFalse()
    {
        yield return new WaitForSeconds(0.1f);
        ShouldResetObstaclePosition = false;
    }


    IEnumerator CheckPointColliderToTrue()
    {
        yield return new WaitForSeconds(3f);
        PlayerOfGame.instance.CheckPointCollider.enabled = true;

    }

    /// <summary>
    /// Cage intro: 1 s later two objects move to layer 11; 0.5 s after that DownTheCage is set and
    /// the camera stopped; 1 s later the instruction panel appears and the revive point moves to
    /// StartSaveMePoint.
    /// </summary>
    IEnumerator StartGame()
    {
        yield return new WaitForSeconds(1);
        CageAnimator.layer = 11;
        HeaderCollider.layer = 11;
        StartCoroutine(DownTheCageTrue());
    }
    IEnumerator DownTheCageTrue()
    {
        yield return new WaitForSeconds(0.5f);
        DownTheCage = true;
        PlayerOfGame.instance.CameraStop = true;
        StartCoroutine(ActivateInstruction());
       
    }

    IEnumerator ActivateInstruction()
    {
        yield return new WaitForSeconds(1);
        BackPanel.SetActive(true);
        InstructionButton.SetActive(true);
        PlayerOfGame.instance.SaveMePoint = PlayerOfGame.instance.StartSaveMePoint.transform.position;

    }

    /// <summary>
    /// Starts play 0.3 s later and hides the bonus-scene fader.
    /// </summary>
    IEnumerator StartBonusLevel()
    {
        yield return new WaitForSeconds(0.3f);
        PlayGame();
        FaderBonusScene.SetActive(false);
    }

    IEnumerator WaitForTrueLCPButton()
    {
        yield return new WaitForSeconds(2f);
        LCPButton.SetActive(true);
    }
        #endregion

    /// <summary>
    /// Keeps the first controller assigned. On a scene reload the old one is destroyed, and Unity's
    /// null check treats a destroyed object as null, so the new controller takes its place.
    /// </summary>
    private void MakeInstance()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

}
