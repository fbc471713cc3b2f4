/*
 * Turns off kinematic mode once the game controller raises DownTheCage, so physics can drop the
 * cage.
 */
using UnityEngine;
using System.Collections;

public class CageDown : MonoBehaviour {

	void Update () {
		if (GamePlayController.instance != null && GamePlayController.instance.DownTheCage) {
			GetComponent<Rigidbody2D>().isKinematic = false;
		}
	}

	IEnumerator DownTheCageFalse () {
		yield return new WaitForSeconds (5f);
		GamePlayController.instance.DownTheCage = false;
	}
}
