/*
 * Keeps level-selection state alive across scenes. On first launch it seeds the saved level keys,
 * then builds the level buttons from those keys and scrolls the map to the last unlocked level. A
 * button click stores the level numbers and SceneName, then opens the loading scene, where the
 * LoadLevel trigger later opens SceneName. Other scripts read and write its coin, star and
 * loaded-level fields directly.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using System;
using UnityEngine.UI;

public class LevelManager : MonoBehaviour {

	public static LevelManager instance;
	
	[Serializable]
	public class Level {
		public string LevelText;
		public int Unlocked;
		public bool IsInteractable;
	}

	public List<Level> LevelList;

	[SerializeField]
	private GameObject[] LevelButtons;

	[SerializeField]
	private GameObject LevelPanel;

	[SerializeField]
	private GameObject BackParticle;

	
	[HideInInspector]
	public int LastUnlockedLevel = 1;

	[HideInInspector]
	public bool StarOnePicked, StarTwoPicked, StarThreePicked;

	[HideInInspector]
	public bool IsBossLevelCompleted;

	[HideInInspector]
	public int LoadedLevelNumber;

	[HideInInspector]
	public int PlayingLevelNumber, LevelTextNumber;

	[HideInInspector]
	public int PlayCoins, CoinDeductionValue, TotalCoins, CoinForSave;

	[HideInInspector]
	public int PlayGems, GemsDeductionValue, TotalGems;

	[HideInInspector]
	public string SceneName, LoadingSceneName;

	[HideInInspector]
	public float currentHorizontalPosition;

	/// <summary>
	/// Every new instance replaces the static reference and destroys the one it replaces;
	/// DontDestroyOnLoad keeps it alive after the map scene is left.
	/// </summary>
	void MakeSingleton() {
		if (instance != null && instance != this) {
			Destroy (instance.gameObject);
		}
		instance = this;
		DontDestroyOnLoad (gameObject);
	}

	void Awake() {
		MakeSingleton ();
	}

	void Start () {
		StarOnePicked = false;
		StarTwoPicked = false;
		StarThreePicked = false;
		ResetLevels ();
	}

	void Update() {
		CheckEscape ();
	}

	void ResetLevels () {
		int i = 1;
		// Runs once per install: the marker key is written after seeding, so later launches keep
		// their progress. Level 1 starts unlocked and interactable. The loop sets Level2 to
		// Level75, with their lock and interactable keys, and LevelStars1 to LevelStars74 to 0.
		if (!PlayerPrefs.HasKey ("LevelSettings155")) {
			PlayerPrefs.SetInt ("TotalStars", 0);
			PlayerPrefs.SetInt ("Level1", 1);
			PlayerPrefs.SetInt ("LevelLock1", 1);
			PlayerPrefs.SetInt ("LevelInteractable1", 1);
			for (; i < 75; i++) {
				PlayerPrefs.SetInt ("Level" + (i + 1), 0);
				PlayerPrefs.SetInt ("LevelStars" + i, 0);
				PlayerPrefs.SetInt ("LevelLock" + (i + 1), 0);
				PlayerPrefs.SetInt ("LevelInteractable" + (i + 1), 0);
			}
			PlayerPrefs.SetInt ("LevelSettings155", 1);
			FillList ();
		}
	}

	void CheckEscape () {
		if (Input.GetKeyDown (KeyCode.Escape)) {
			// The click sound plays in any scene, but only the Levels scene responds by returning
			// to the main menu.
			if (AdjustVolumeLevelMap.instance != null) {
				AdjustVolumeLevelMap.instance.ClickSource.Play ();
			}
			if (SceneManager.GetActiveScene().name == "Levels") {
				SceneManager.LoadScene ("MainMenu");
			}
		}
	}

	public void ScrollToLasTUnlockedLevel (RectTransform obj) {
		Canvas.ForceUpdateCanvases ();
		Vector2 Position =  FillLevelList.instance.contentPanel.anchoredPosition;
		// Both points are taken in the scroll rect's local space, and the content x becomes their
		// difference. With the content at x 0 and the button at x 800, x becomes -800, which
		// shifts the content left so the button lands where the content was.
		Position.x = ((Vector2) FillLevelList.instance.scrollRect.transform.InverseTransformPoint (FillLevelList.instance.contentPanel.position) 
			- (Vector2) FillLevelList.instance.scrollRect.transform.InverseTransformPoint (obj.position)).x;
		FillLevelList.instance.contentPanel.anchoredPosition = Position;
		currentHorizontalPosition = FillLevelList.instance.scrollRect.horizontalNormalizedPosition;
	}

	public void FillList () {
		foreach (Level level in LevelList) {

			// Buttons are indexed by level number minus one, so level "7" uses LevelButtons[6].
			LevelButton ButtonScript = LevelButtons [int.Parse (level.LevelText) - 1].GetComponent<LevelButton> ();
			level.Unlocked = PlayerPrefs.GetInt ("LevelLock" + level.LevelText);

			// The text colour follows only the LevelInteractable key, even when the Level key
			// below makes the button clickable.
			if (PlayerPrefs.GetInt ("LevelInteractable" + level.LevelText) == 1) {
				level.IsInteractable = true;
				ButtonScript.LevelText.color = new Color32 (161, 66, 4, 255);
			} 
			else {
				level.IsInteractable = false;
				ButtonScript.LevelText.color = new Color32 (53, 48, 44, 255);
			}

			ButtonScript.LevelText.text = level.LevelText;
			ButtonScript.LevelNumber = int.Parse (level.LevelText);

			// A Level key of 1 overrides the lock and interactable state and moves the highlight
			// particle to this button. Later entries overwrite LastUnlockedLevel.
			if (PlayerPrefs.GetInt ("Level" + ButtonScript.LevelNumber) == 1) {
				level.Unlocked = 1;
				LastUnlockedLevel = int.Parse (level.LevelText);
				level.IsInteractable = true;
				BackParticle.SetActive (true);
				BackParticle.transform.position = ButtonScript.transform.position;

			}

			level.LevelText = ButtonScript.LevelNumber.ToString();

			// A star count of 1 to 3 shows that many stars; any other value shows none.
			if (PlayerPrefs.GetInt ("LevelStars" + ButtonScript.LevelNumber) == 1) {
				ButtonScript.Star1.SetActive (true);
			} else if(PlayerPrefs.GetInt ("LevelStars" + ButtonScript.LevelNumber) == 2) {
				ButtonScript.Star1.SetActive (true);
				ButtonScript.Star2.SetActive (true);
			} else if(PlayerPrefs.GetInt ("LevelStars" + ButtonScript.LevelNumber) == 3) {
				ButtonScript.Star1.SetActive (true);
				ButtonScript.Star2.SetActive (true);
				ButtonScript.Star3.SetActive (true);
			}
			
			ButtonScript.unlocked = level.Unlocked;
			ButtonScript.GetComponent<Button>().interactable = level.IsInteractable;

			// The listener captures this button's script, so each click loads that button's own
			// level number.
			ButtonScript.GetComponent<Button>().onClick.AddListener (() => {
				LoadingLevel (ButtonScript.LevelNumber, int.Parse (ButtonScript.LevelText.text));
			});

		}

		ScrollToLasTUnlockedLevel (LevelButtons [LastUnlockedLevel - 1].GetComponent<RectTransform> () );
		FillLevelList.instance.SetUpWorld ();
	}

	/// <summary>
	/// Refreshes one button's colour, lock state and clickability from saved keys, then scrolls to
	/// the last unlocked level. index is the level number; its button and LevelList entry are at index - 1.
	/// </summary>
	public void UnlockButton (int index) {
		LevelButton ButtonScript = LevelButtons [--index].GetComponent<LevelButton> ();  

		if (PlayerPrefs.GetInt ("LevelInteractable" + LevelList [index].LevelText) == 1) {
			LevelList [index].IsInteractable = true;
			ButtonScript.LevelText.color = new Color32 (161, 66, 4, 255);
		} 
		else {
			LevelList [index].IsInteractable = false;
			ButtonScript.LevelText.color = new Color32 (53, 48, 44, 255);
		}   

		// This reads the LevelNumber that FillList stored on the button, so FillList must have run
		// first.
		if (PlayerPrefs.GetInt ("Level" + ButtonScript.LevelNumber) == 1) {
			LevelList [index].Unlocked = 1;
			LastUnlockedLevel = int.Parse( LevelList [index].LevelText );
			LevelList [index].IsInteractable = true;
		}

		ButtonScript.unlocked = LevelList [index].Unlocked;
		ButtonScript.GetComponent<Button>().interactable = LevelList [index].IsInteractable; 

		ScrollToLasTUnlockedLevel (LevelButtons [LastUnlockedLevel - 1].GetComponent<RectTransform> () );   

	}

	public void LoadingLevel (int LevelNumber, int PlayLevelNumber) {
		AdjustVolumeLevelMap.instance.ClickSource.Play ();
		LoadedLevelNumber = LevelNumber;
		PlayingLevelNumber = PlayLevelNumber;
		// For example, level 7 loads the scene named "Level7".
		LoadLevel ("Level"+LevelNumber);
	}

	public void LoadLevel (string LevelName) {

		InterstitialAdForRestartLevel.instance.ShowInterstitial ();    
		System.GC.Collect ();
		Resources.UnloadUnusedAssets ();
		// The LoadLevel trigger in the loading scene reads SceneName to open the actual level.
		SceneName = LevelName;
		IsBossLevelCompleted = false;
		SceneManager.LoadSceneAsync ("LoadingScene");
	}

} // Class
