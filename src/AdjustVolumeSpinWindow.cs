using UnityEngine;

/// <summary>
/// Applies the saved sound setting to the spin window's audio every frame.
/// </summary>
public class AdjustVolumeSpinWindow : MonoBehaviour
{
    public static AdjustVolumeSpinWindow instance;
    public AudioSource ClickSource;
    public AudioSource HandleAudioSource;
    public AudioSource SpinItemAudioSource;

    void Awake()
    {
        MakeInstance();
    }

    /// <summary>
    /// The first instance is kept, and later ones never replace it.
    /// </summary>
    void MakeInstance()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

    void Update()
    {
        SoundPreference();
    }

    /// <summary>
    /// Setting 0 mutes all three sources, and any other value unmutes them.
    /// </summary>
    void SoundPreference()
    {
        bool mute = TheGameController.instance.GetSound() == 0;
        ClickSource.mute = mute;
        HandleAudioSource.mute = mute;
        SpinItemAudioSource.mute = mute;
    }
}
