/*
 * When the player enters, hides the first buzzer object, shows the second, and activates every
 * listed script object. Buzzer needs at least two entries.
 */
using UnityEngine;

public class BuzzerScript : MonoBehaviour {

	[SerializeField]
	private GameObject[] ScriptObject;

	[SerializeField]
	private GameObject[] Buzzer;
	void OnTriggerEnter2D (Collider2D target) {
		if (target.CompareTag ("Player")) {
			Buzzer [0].SetActive (false);
			Buzzer [1].SetActive (true);
			for (int i = 0; i < ScriptObject.Length; i++) {
				ScriptObject [i].SetActive (true);
			}
		}
	}

}
