/*
 * Runs the spin wheel's button and gem cost. It decides whether a spin is free, paid or
 * unaffordable, charges gems, fills the prize texts with random amounts, and raises SpinClicked so
 * SpinTheWheel starts the motor. SpinTheWheel reads and resets the shared flags SpinClicked,
 * ShouldSpinWheel and StopSpin, and it re-enables the button after the wheel stops. Both close
 * actions reload the SpinWindow scene.
 */
using UnityEngine.UI;
using UnityEngine;
using System;
using UnityEngine.SceneManagement;

public class SpinControllerNew : MonoBehaviour
{
    public static SpinControllerNew instance;
    [HideInInspector]
    public bool ShouldSpinWheel;
    [HideInInspector]
    public bool SpinClicked;
    [HideInInspector]
    public int TotalGems;
    [HideInInspector]
    private int RequiredGems;
    [SerializeField]
    private Text TotalGemsText;
    [SerializeField]
    public GameObject SpinButton;
    [SerializeField]
    public Text[] CoinTexts;
    [HideInInspector]
    public Button SpinButtonComponent;
    [SerializeField]
    private Sprite AvailableGemsSprite;
    [SerializeField]
    private Sprite SpinningSprite;
    [SerializeField]
    private Sprite NotAvailbaleGemsSprite;
    [SerializeField]
    private Sprite FreeSpinSprite;
    private bool IsSpinWheelReady;
    [HideInInspector]
    public bool StopSpin = true;
    public GameObject NoGemsPanel;
    public Animator NoGemsAnim;

    // Start is called before the first frame update
    void Start()
    {
        SpinButtonComponent = SpinButton.GetComponent<Button>();
         // Assigned unconditionally, so each new controller replaces the previous one.
         instance = this;
        SpinClicked = false;
        TotalGems = TheGameController.instance.GetTotalGems();
        TotalGemsText.text = string.Empty + TotalGems;
        ChangeSpinButtonSprite();

    }

    public void ChangeSpinButtonSprite()
    {
        // Spin status 0 means the next spin is free. StartSpin sets it to 1, and after that every
        // spin costs 10 gems.
        if (TheGameController.instance.GetSpinStatus() == 0)
        {
            RequiredGems = 0;
            IsSpinWheelReady = true;
            SpinButton.GetComponent<Image>().sprite = FreeSpinSprite;
        }
        else
        {
            RequiredGems = 10;
            if (RequiredGems <= TotalGems)
            {
                IsSpinWheelReady = true;
                SpinButtonComponent.interactable = true;
                SpinButton.GetComponent<Image>().sprite = AvailableGemsSprite;

            }
            else
            {
                IsSpinWheelReady = false;
                // The button stays clickable even without enough gems; StartSpin then takes its
                // else branch and shows the no-gems panel.
                SpinButtonComponent.interactable = true;
                SpinButton.GetComponent<Image>().sprite = NotAvailbaleGemsSprite;

            }


        }

    }

    public void CloseCoinPanel()
    {
        AdjustVolumeSpinWindow.instance.ClickSource.Play();
        SceneManager.LoadScene("SpinWindow");

    }

    public void StartSpin()
    {
        Debug.Log("Start Spin");
        if (IsSpinWheelReady == true)
        {
            AdjustVolumeSpinWindow.instance.ClickSource.Play();
            TheGameController.instance.SetSpinStatus(1);
            // Integer Random.Range excludes the upper bound, so the type is 1 to 5 and each text
            // gets 0 to 100 times the type. For type 3, every text shows a value from 0 to 300.
            int RandomCoinType = UnityEngine.Random.Range(1, 6);
            for (int i = 0; i < CoinTexts.Length; i++)
            {

                if (RandomCoinType == 1)
                {
                    CoinTexts[i].text = string.Empty + UnityEngine.Random.Range(0, 101);
                }
                else if (RandomCoinType == 2)
                {
                    CoinTexts[i].text = string.Empty + UnityEngine.Random.Range(0, 201);
                }
                else if (RandomCoinType == 3)
                {
                    CoinTexts[i].text = string.Empty + UnityEngine.Random.Range(0, 301);
                }
                else if (RandomCoinType == 4)
                {
                    CoinTexts[i].text = string.Empty + UnityEngine.Random.Range(0, 401);
                }
                else if (RandomCoinType == 5)
                {
                    CoinTexts[i].text = string.Empty + UnityEngine.Random.Range(0, 501);
                }

            }
            // SpinTheWheel consumes this flag on its next Update and starts the motor.
            SpinClicked = true;
            SpinTheWheel.instance.enablePointCollider = false;
            // A free spin subtracts 0. A paid spin with 25 gems leaves 15, which still covers the
            // next 10-gem spin.
            TotalGems -= RequiredGems;
            TheGameController.instance.SetTotalGems(TotalGems);
            TotalGemsText.text = string.Empty + TotalGems;
            RequiredGems = 10; //Update Next Required Gems
            IsSpinWheelReady = RequiredGems <= TotalGems;
            // The button stays locked until WaitToEnableCollider in SpinTheWheel turns it back on
            // after the wheel stops.
            SpinButtonComponent.interactable = false;
            SpinButton.GetComponent<Image>().sprite = SpinningSprite;
            // Re-arms the one-time stop check in SpinTheWheel.Update.
            StopSpin = true;
        }

        else
        {
            Debug.Log("You Have Not Suffient Gems");
            NoGemsPanel.SetActive(true);
            NoGemsAnim.Play("CoinPurchasePanelAnimation");
        }
    }

    public void CloseDialog()
    {
        NoGemsPanel.SetActive(false);
        SceneManager.LoadScene("SpinWindow");

    }

}
