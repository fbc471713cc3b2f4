/*
 * Drives main menu audio: the theme starts once, and mute flags follow the stored music and sound
 * preferences every frame. Each preference has a pair of button objects indexed by its stored
 * value. Start shows the button that matches the current value, and the Change methods flip the
 * value between 0 and 1 and swap the visible button. The mute change itself takes effect on the
 * next Update.
 */
using UnityEngine;

public class AdjustVolumeMenu : MonoBehaviour
{
    public static AdjustVolumeMenu instance;
    [SerializeField]
    private AudioSource ThemeMusic;
    [SerializeField]
    public AudioSource ClickSource;
    [SerializeField]
    public AudioSource PanelOpenSource;

    [SerializeField]
    private GameObject[] MusicButtons;
    [SerializeField]
    private GameObject[] SoundButtons;
     public bool IsToggledVolumePanel;
    private void Awake()
    {
        MakeInstance();
    }
    private void MakeInstance()
    {
        if (instance == null)
        {
            instance = this;
        }
    }
    void Start()
    {
        ThemeMusic.Play();
        // The stored preferences are used directly as indexes, so they must be 0 or 1, and each
        // button array needs at least two entries.
        MusicButtons[TheGameController.instance.GetMusic()].SetActive(true);
        SoundButtons[TheGameController.instance.GetSound()].SetActive(true);
        
    }

    // Update is called once per frame
    void Update()
    {
        MusicPreference();
        SoundPreference();
    }
    private void MusicPreference()
    {
        if (TheGameController.instance.GetMusic() == 0)
        {
            ThemeMusic.mute = true;
        }
        else 
        {
            ThemeMusic.mute = false;
        }
       

    }
    public void SoundPreference()
    {
        if (TheGameController.instance.GetSound() == 0)
        {
            ClickSource.mute = true;
            PanelOpenSource.mute = true;
            
        }
        else
        {
            ClickSource.mute = false;
            PanelOpenSource.mute = false;

        }
    }

    public void ChangeSoundButtons()
    {
        // The click plays before the preference flips, so its mute state is still the one set by
        // the last Update.
        ClickSource.Play();

        // For example, with sound at 1 the steps hide SoundButtons[1], store 0, then show
        // SoundButtons[0].
        if (TheGameController.instance.GetSound() == 0)
        {

            SoundButtons[0].SetActive(false);
            TheGameController.instance.SetSound(1);
            SoundButtons[TheGameController.instance.GetSound()].SetActive(true);
        }
        else if(TheGameController.instance.GetSound() == 1)
        {
            SoundButtons[1].SetActive(false);
            TheGameController.instance.SetSound(0);
            SoundButtons[TheGameController.instance.GetSound()].SetActive(true);
        }
    }


    public void ChangeMusicButtons()
    {
        ClickSource.Play();

        if (TheGameController.instance.GetMusic() == 0)
        {

            MusicButtons[0].SetActive(false);
            TheGameController.instance.SetMusic(1);
            MusicButtons[TheGameController.instance.GetMusic()].SetActive(true);
        }
        else if (TheGameController.instance.GetMusic() == 1)
        {
            MusicButtons[1].SetActive(false);
            TheGameController.instance.SetMusic(0);
            MusicButtons[TheGameController.instance.GetMusic()].SetActive(true);
        }
    }
  

}
