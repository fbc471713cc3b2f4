/*
 * Shows each tutorial panel only once, recording in PlayerPrefs that it was shown, and hides every
 * panel when obstacles reset. Panel 0 appears at start. Panels 1 to 5 appear on first contact with
 * their tagged objects, so the array needs at least six entries.
 */
using UnityEngine;

public class InstructionPanelScript : MonoBehaviour {

	[SerializeField]
	private GameObject[] InstructionPanel;


	void Start () {
		// The key only has to exist; its stored value is never read.
		if (!PlayerPrefs.HasKey ("CoinInstructor")) {
			InstructionPanel [0].SetActive (true);
			PlayerPrefs.SetInt ("CoinInstructor", 1);
		}
	}

	void Update () {
		// This runs every frame, so the panels stay hidden for as long as the reset flag is
		// raised.
		if (GamePlayController.instance.ShouldResetObstaclePosition) {
			for (int i = 0; i < InstructionPanel.Length; i++) {
				InstructionPanel [i].SetActive (false);
			}
		}
	}

	void OnTriggerEnter2D (Collider2D target) {
		if (target.CompareTag ("StarOne")) {
			if (!PlayerPrefs.HasKey ("StarInstructor")) {
				InstructionPanel [1].SetActive (true);
				PlayerPrefs.SetInt ("StarInstructor", 1);
			}
		}
		if (target.CompareTag ("EnemyDieHolder")) {
			if (!PlayerPrefs.HasKey ("EnemyInstructor")) {
				InstructionPanel [2].SetActive (true);
				PlayerPrefs.SetInt ("EnemyInstructor", 1);
			}
		}
		if (target.CompareTag ("CheckPointKey")) {
			if (!PlayerPrefs.HasKey ("CheckPointKeyInstructor")) {
				InstructionPanel [3].SetActive (true);
				PlayerPrefs.SetInt ("CheckPointKeyInstructor", 1);
			}
		}
		if (target.CompareTag ("CheckpointOne")) {
			if (!PlayerPrefs.HasKey ("CheckPointInstructor")) {
				InstructionPanel [4].SetActive (true);
				PlayerPrefs.SetInt ("CheckPointInstructor", 1);
			}
		}
		if (target.CompareTag ("Masroom")) {
			if (!PlayerPrefs.HasKey ("MasroomInstructor")) {
				InstructionPanel [5].SetActive (true);
				PlayerPrefs.SetInt ("MasroomInstructor", 1);
			}
		}
	}

}
