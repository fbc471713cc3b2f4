/*
 * Keeps the first instance alive across scenes and destroys later copies. It also unlocks the
 * level after the one just played.
 */
using UnityEngine;

public class UnlockLevels : MonoBehaviour {

	public static UnlockLevels instance;

	[HideInInspector]
	public int RequiredStar;

	void Awake () {
		MakeSingleton ();
	}

	void MakeSingleton () {
		if (instance == null) {
			instance = this;
			DontDestroyOnLoad (gameObject);
		} else {
			Destroy (gameObject);
		}
	}

	public void UnlockLevel () {
		int i = LevelManager.instance.LoadedLevelNumber;

		// Levels numbered in multiples of 15 unlock nothing: after level 14, level 15 unlocks;
		// after level 15, none does.
		if (i % 15 != 0) {
			if (PlayerPrefs.GetInt ("Level" + (i + 1)) == 0) {
				PlayerPrefs.SetInt ("Level" + (i + 1), 1);
				PlayerPrefs.SetInt ("LevelLock" + (i + 1), 1);
				PlayerPrefs.SetInt ("LevelInteractable" + (i + 1), 1);
			}
		}
	}

} // class
