/*
 * Shows the front panel while its animation plays and hides it once the clip's length has passed.
 * Closing the spin window plays a click, shows the panel again with its out animation, and then
 * loads the main menu scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class ActivateSpinPanel : MonoBehaviour
{

    [SerializeField]
    private GameObject FrontPanel;

    [SerializeField]
    private AnimationClip PanelAnimationClip;

    [SerializeField]
    private Animator FrontPanelAnimator;

    // Use this for initialization
    void Start()
    {
        FrontPanel.SetActive(true);
        StartCoroutine(WaitToDeactivateFrontPanel());
    }

    private IEnumerator WaitToDeactivateFrontPanel()
    {
        // This waits for the panel clip to finish before hiding the panel, so a longer clip keeps
        // the panel up longer.
        yield return new WaitForSeconds(PanelAnimationClip.length);
        FrontPanel.SetActive(false);
    }

    public void CloseSpinWindow()
    {
        AdjustVolumeSpinWindow.instance.ClickSource.Play();
        // Start's coroutine left the panel hidden, so it is shown again before the out animation
        // plays.
        FrontPanel.SetActive(true);
        FrontPanelAnimator.Play("FrontPanel_Animation_Out");
        StartCoroutine(WaitToLoadMenu());
    }

    private IEnumerator WaitToLoadMenu()
    {
        // The menu loads once the out animation, as long as the intro clip, has played.
        yield return new WaitForSeconds(PanelAnimationClip.length);
        SceneManager.LoadScene("MainMenu");
    }
}
