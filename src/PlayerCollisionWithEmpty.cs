/*
 * Activates the listed objects when the player enters and deactivates them one second later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlayerCollisionWithEmpty : MonoBehaviour {
	[SerializeField]
	private GameObject[] ScriptObject;

	void OnTriggerEnter2D (Collider2D target) {
		if (target.CompareTag ("Player")) {
			for (int i = 0; i < ScriptObject.Length; i++) {
				ScriptObject [i].SetActive (true);
			}
			// Each entry starts its own timer, so an earlier timer can hide objects shown by a
			// later entry.
			StartCoroutine (DeactivateObject ());
		}
	}

	IEnumerator DeactivateObject () {
		yield return new WaitForSeconds (1f);
		for (int i = 0; i < ScriptObject.Length; i++) {
			ScriptObject [i].SetActive (false);
		}
	}

}
