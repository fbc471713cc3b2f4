/*
 * Moves a live player to the linked end dot. Camera following and the moving-platform flag are
 * held during the move, then the main camera script is re-enabled.
 */
using UnityEngine;
using System.Collections;

public class MagicDot : MonoBehaviour {

	public GameObject SecondEndMagicDot;

	void OnTriggerEnter2D (Collider2D target) {
		if (target.CompareTag ("Player") && PlayerOfGame.instance.isAlive) {
			PlayerOfGame.instance.CameraStop = true;
			PlayerOfGame.instance.OnMovingPlatform = true;
			StartCoroutine (WaitToChangePosition (target));
		}
	}

	IEnumerator WaitToChangePosition (Collider2D target) {
		// A zero wait still defers the move to a later frame.
		yield return new WaitForSeconds (0f);
		target.transform.position = SecondEndMagicDot.transform.position;
		PlayerOfGame.instance.OnMovingPlatform = false;
		Camera.main.GetComponent<CameraScript>().enabled = true;
		PlayerOfGame.instance.CameraStop = false;
	}
}
