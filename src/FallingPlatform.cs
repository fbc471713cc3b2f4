/*
 * Makes this body dynamic when the player touches it, so the platform falls.
 */
using UnityEngine;

public class FallingPlatform : MonoBehaviour {
	void OnCollisionEnter2D (Collision2D target) {
		if (target.gameObject.tag == "Player") {
			GetComponent<Rigidbody2D> ().bodyType = RigidbodyType2D.Dynamic;
		}
	}
}
