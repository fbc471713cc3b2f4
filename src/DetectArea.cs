/*
 * Awards the coins of whichever wheel segment the pointer's trigger touches. The trigger is
 * enabled only while SpinTheWheel raises its flag. The win is added to the game controller's
 * total, and a sound and panel show the amount.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DetectArea : MonoBehaviour
{


    int LuckyCoins;
    public static DetectArea instance;

    private Collider2D c2d;

    public GameObject CoinPanel;

    [SerializeField]
    private Text CoinText;
    // Use this for initialization
    void Start()
    {
        instance = this;
        c2d = transform.GetComponent<Collider2D>();
        c2d.enabled = false;

    }

    // Update is called once per frame
    void Update()
    {
        // The collider follows the wheel's flag every frame, so no segment can trigger while the
        // flag is off.
        if (SpinTheWheel.instance.enablePointCollider)
        {
            c2d.enabled = true;
        }
        else
        {
            c2d.enabled = false;
        }
    }

    void OnTriggerEnter2D(Collider2D target)
    {
        // The amount is read from the touched object's CoinValue child text, so "50" adds 50 to
        // the stored total; int.Parse throws if the text is not a number.
        LuckyCoins = int.Parse(target.transform.FindChild("CoinValue").GetComponent<Text>().text);
        TheGameController.instance.SetTotalCoins(TheGameController.instance.GetTotalCoins() + LuckyCoins);
        StartCoroutine(WaitToActivateCoinPanel());
    }

    private IEnumerator WaitToActivateCoinPanel()
    {
        // The short wait pushes the sound and panel to a later frame.
        yield return new WaitForSeconds(0.01f);
        AdjustVolumeSpinWindow.instance.SpinItemAudioSource.Play();
        CoinPanel.SetActive(true);
        CoinText.text = "" + LuckyCoins;
    }
}
