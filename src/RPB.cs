using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The revive countdown on the save-me panel: while shown, it empties in 5 seconds.
/// </summary>
public class RPB : MonoBehaviour
{
    public static RPB instance;

    /// <summary>
    /// From 100 (full) down to 0 (time is up); GamePlayController sets it back to 100.
    /// </summary>
    public float CurrentAmount = 100;

    void Awake()
    {
        instance = this;
    }

    void Update()
    {
        // 100 / 5 per second, stopping at exactly 0.
        CurrentAmount -= 100f / 5f * Time.deltaTime;
        if (CurrentAmount < 0)
            CurrentAmount = 0;
        GetComponent<Image>().fillAmount = CurrentAmount / 100;
    }
}
