/*
 * Keeps gameplay audio in line with the stored music and sound preferences by re-applying mute
 * flags to every listed source each frame, not only when a preference changes. A stored value of 0
 * mutes and anything else unmutes; the theme is also muted while GamePlayController reports
 * IsGOP_LCPOpen. The two Change methods flip a preference between 0 and 1 and swap which of the
 * paired indicator objects is active, and the next Update applies the new mute state.
 */
using UnityEngine;

public class AdjustVolumeGamePlay : MonoBehaviour
{
    public static AdjustVolumeGamePlay instance;
    [SerializeField]
    public AudioSource ThemeMusic;
    [SerializeField]
    public AudioSource BonusMusic;
    [SerializeField]
    public AudioSource ClickSource;
    [SerializeField]
    public AudioSource CountDownSource;
    [SerializeField]
    public AudioSource CoinSource;
    [SerializeField]
    public AudioSource StarAudioSource;
    [SerializeField]
    public AudioSource CheckPointUnlockedSource;
    [SerializeField]
    public GameObject[] Sound;
    [SerializeField]
    public GameObject[] Music;

    /// <summary>
    /// Only the first instance is registered; a later copy leaves instance unchanged.
    /// </summary>
    private void MakeInstance()
    {
        if (instance == null)
        {
            instance = this;
        }

    }
    private void Awake()
    {
        MakeInstance();
    }

    void Start()
    {
        ThemeMusic.Play();

    }

    // Update is called once per frame
    void Update()
    {
        MusicPreference();
        SoundPreference();
    }

    private void MusicPreference()
    {
        // A missing GamePlayController counts as a closed panel, so the theme plays whenever the
        // music preference is on.
        if (TheGameController.instance.GetMusic() == 0)
        {
            ThemeMusic.mute = true;
        }
        else if (GamePlayController.instance != null)
        {
            if (GamePlayController.instance.IsGOP_LCPOpen == true)
            {
                ThemeMusic.mute = true;


            }
            else
            {
                ThemeMusic.mute = false;

            }


        }
        else
        {
            ThemeMusic.mute = false;
        }



    }

    private void SoundPreference()
    {
        if (TheGameController.instance.GetSound() == 0)
        {
            ClickSource.mute = true;
            CountDownSource.mute = true;
            CoinSource.mute = true;
            StarAudioSource.mute = true;
            CheckPointUnlockedSource.mute = true;

            // The player's own source is changed only when a player exists in the scene.
            if (PlayerOfGame.instance != null)
            {
                PlayerOfGame.instance.PlayerAudio.mute = true;
            }

        }
        else
        {
            ClickSource.mute = false;
            CountDownSource.mute = false;
            CoinSource.mute = false;
            StarAudioSource.mute = false;
            CheckPointUnlockedSource.mute = false;

            if (PlayerOfGame.instance != null)
            {
                PlayerOfGame.instance.PlayerAudio.mute = false;
            }

        }
    }

    public void ChangeSoundPreferenceFromGamePlay()
    {
        // Sound[0] and Sound[1] stand for the stored values 0 and 1. With 0 stored, the steps hide
        // Sound[0], store 1, then show Sound[1]. Any stored value other than 0 or 1 matches
        // neither branch, so nothing changes.
        if (TheGameController.instance.GetSound() == 0)
        {

            Sound[0].SetActive(false);
            TheGameController.instance.SetSound(1);
            Sound[TheGameController.instance.GetSound()].SetActive(true);
        }
        else if (TheGameController.instance.GetSound() == 1)
        {
            Sound[1].SetActive(false);
            TheGameController.instance.SetSound(0);
            Sound[TheGameController.instance.GetSound()].SetActive(true);
        }
    }

    /// <summary>
    /// This is the same toggle as for sound, applied to the music preference and the Music objects.
    /// </summary>
    public void ChangeMusicPreferenceFromGamePlay()
    {
        if (TheGameController.instance.GetMusic() == 0)
        {

            Music[0].SetActive(false);
            TheGameController.instance.SetMusic(1);
            Music[TheGameController.instance.GetMusic()].SetActive(true);
        }
        else if (TheGameController.instance.GetMusic() == 1)
        {
            Music[1].SetActive(false);
            TheGameController.instance.SetMusic(0);
            Music[TheGameController.instance.GetMusic()].SetActive(true);
        }
    }
}
