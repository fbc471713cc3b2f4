/*
 * Runs the reward shop panel and its ad button, with a cooldown stored through GameController. On
 * start it shows the key and coin totals. If the cooldown flag is set, it measures the time since
 * the saved "Date" value and either ends the cooldown or stores the time left. ShowAds plays an ad
 * only while the flag is clear, choosing one of three ad objects by the "Ad" preference.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System;

public class RewardAdsManager : MonoBehaviour {

	public static RewardAdsManager instance;

	public Text KeyText, CoinText;

	public Text tvErrorText;

	public Text tvRemainingAd;

	public GameObject RewardPanel;

	public Animator RewardPanelAnim;

	public GameObject CountDownTimer;	

	public Button ShopAdsButton;


	void Awake () {
		instance = this;
		KeyText.text = "" + TheGameController.instance.GetCheckPointKey ();
		CoinText.text = "" + TheGameController.instance.GetTotalCoins ();
	}

	void Start () {
		if (GameController.instance.GetIntValue (GameController.instance.CHECKRETURNLIFEDIALOGMANAGE) == 1) {
			CountDownTimer.SetActive (true);
			ShopAdsButton.interactable = false;

			// The saved string must parse as a DateTime, or DateTime.Parse throws.
			string CheckDate = GameController.instance.GetStringValue ("Date");
			DateTime oldDate = DateTime.Parse (CheckDate);
			DateTime newDate = DateTime.Now;

			float edseconds = (newDate - oldDate).Seconds;
			float edminutes = (newDate - oldDate).Minutes;
			float edhours = (newDate - oldDate).Hours;
			float eddays = (newDate - oldDate).Days;
			// The components add up to total whole seconds, with fractions dropped: 1 day, 2 h, 3
			// min and 4 s give 4 + 180 + 7200 + 86400 = 93784.
			float subtracttime = edseconds + (edminutes * 60) + (edhours * 60 * 60) + (eddays * 24 * 60 * 60);
			Debug.Log ("Timer : " + subtracttime);
			Debug.Log ("dailog : " + GameController.instance.timerDialogTime);

			// Only a strictly negative remainder ends the cooldown; a remainder of exactly zero is
			// stored as the time left.
			if (GameController.instance.timerDialogTime - subtracttime < 0) {
				GameController.instance.SetIntValue (GameController.instance.CHECKRETURNLIFEDIALOGMANAGE, 0);
				GameController.instance.SetFloatValue (GameController.instance.TIME, GameController.instance.timerDialogTime);

				PlayerPrefs.DeleteKey ("FirstTimes");

				CountDownTimer.SetActive (false);
				ShopAdsButton.interactable = true;
				PlayerPrefs.DeleteKey ("Date");
			} else {
				GameController.instance.SetFloatValue (GameController.instance.TIME, GameController.instance.timerDialogTime - subtracttime);
			}
		}
	}

	void Update () {

	}

	public void OnShopButtonClick () {
		RewardPanel.SetActive (true);
		RewardPanelAnim.Play ("CoinPurchasePanelAnimation");
	}

	public void HideShopPanel () {
		RewardPanel.SetActive (false);
	}

	public void ShowAds () {
		if (GameController.instance.GetIntValue (GameController.instance.CHECKRETURNLIFEDIALOGMANAGE) == 0) {
			// "Ad" values 3, 2 and 1 select the three ad objects; any other value shows nothing.
			if (PlayerPrefs.GetInt ("Ad") == 3) {
				RewardFullScreenAd.instance.ShowInterstitial (0);
			} else if (PlayerPrefs.GetInt ("Ad") == 2) {
				RewardFullScreenAd1.instance.ShowInterstitial (0);
			} else if (PlayerPrefs.GetInt ("Ad") == 1) {
				RewardFullScreenAd2.instance.ShowInterstitial (0);
			}
		} else {
			tvRemainingAd.text = "Try After 10 Minutes";
			tvRemainingAd.gameObject.GetComponent<Animator> ().Play ("ScaleInOut");
		}
	}

	public void SetButtonIterable (bool flag) {
		ShopAdsButton.interactable = flag;
	}
} // Class
