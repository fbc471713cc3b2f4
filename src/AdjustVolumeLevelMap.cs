/*
 * Mutes or unmutes the level map's theme, click and scroll sources every frame from the stored
 * music and sound preferences, where 0 means off. The theme starts once and is only muted, never
 * stopped.
 */
using UnityEngine;

public class AdjustVolumeLevelMap : MonoBehaviour
{
    public static AdjustVolumeLevelMap instance;
    [SerializeField]
    private AudioSource ThemeMusic;
    [SerializeField]
    public AudioSource ClickSource;
    [SerializeField]
    public AudioSource LevelScrollAudio;
    private void Awake()
    {
        MakeInstance();
    }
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
        // Both sound effect sources follow the single sound preference.
        if (TheGameController.instance.GetSound() == 0)
        {
            ClickSource.mute = true;
            LevelScrollAudio.mute = true;

        }
        else
        {
            ClickSource.mute = false;
            LevelScrollAudio.mute = false;

        }
    }

}
