/*
 * A reusable coin. On pickup it adds CountCoins to the level's coin totals, shows a pickup effect
 * for one second, and flies toward the header coin icon. It is parked at the player's
 * EnemyTempPosition and rearmed either when it hits the header or after HideSeconds, whichever
 * comes first.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MagnetCoin : MonoBehaviour {

	public static MagnetCoin instance;


	private bool isMove;

	/// <summary>
	/// Blocks repeat counting while the coin is in flight. It is cleared only when the coin is
	/// parked.
	/// </summary>
	private bool IsCounted;

	public int CountCoins;

	[SerializeField]
	private GameObject Coin_PickUp;

	void Awake () {
		instance = this;
	}

	void Update () {
		if (isMove) {
			// Moves at 30 units per second and looks up the header object by tag every frame.
			transform.position = Vector3.MoveTowards (transform.position,
				GameObject.FindGameObjectWithTag ("HeaderCoin").transform.position,
				Time.deltaTime * 30f);
		}
	}

	void OnTriggerEnter2D (Collider2D target) {
		if (target.CompareTag ("Player") && PlayerOfGame.instance.isAlive && !GamePlayController.instance.IsMissionCompleted && !IsCounted) {

			IsCounted = true;
			AdjustVolumeGamePlay.instance.CoinSource.Play ();
			Coin_PickUp.SetActive (true);
			StartCoroutine (HideCoinPickup ());
			StartCoroutine (StartMovingCoin ());
			LevelManager.instance.PlayCoins += CountCoins;
			LevelManager.instance.CoinDeductionValue += CountCoins;
			GamePlayController.instance.SetPlayCoins (LevelManager.instance.PlayCoins);
			StartCoroutine (HideCoin (PlayerOfGame.instance.HideSeconds));
		}
	}

	void OnCollisionEnter2D (Collision2D target) {
		if (target.gameObject.CompareTag ("HeaderCoin")) {
			Debug.Log ("Triggered");
			transform.position = PlayerOfGame.instance.EnemyTempPosition.transform.position;
			isMove = false;
			IsCounted = false;
		}
	}

	IEnumerator HideCoinPickup () {
		yield return new WaitForSeconds (1f);
		Coin_PickUp.SetActive (false);
	}

	IEnumerator StartMovingCoin () {
		// Movement begins only after this short delay, not on the frame of the trigger.
		yield return new WaitForSeconds (0.001f);
		isMove = true;
	}

	/// <summary>
	/// Parks the coin after the given seconds, whether or not it reached the header.
	/// </summary>
	IEnumerator HideCoin (float seconds) {
		yield return new WaitForSeconds (seconds);
		transform.position = PlayerOfGame.instance.EnemyTempPosition.transform.position;
		isMove = false;
		IsCounted = false;
	}
}
