/*
 * Fills a splash bar by 0.005 per physics step, which takes about 200 steps from empty, then loads
 * MainMenu after 0.1 seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.SceneManagement;

public class SplashScript : MonoBehaviour
{
    public Image SplashScrollbar;


    private void FixedUpdate()
    {
        SplashScrollbar.fillAmount += 0.005f;
        if(SplashScrollbar.fillAmount == 1)
        {
            StartCoroutine(WaitToLoadMenu());
            // Disabling the script stops further FixedUpdate calls, so the load coroutine starts
            // only once.
            enabled = false;
        }

    }

    IEnumerator WaitToLoadMenu()
    {
        yield return new WaitForSeconds(0.1f);
        SceneManager.LoadScene("MainMenu");
    }
}
