/*
 * Between StartChangingWorld and StopChangingWorld, shows a random world image on the pause panel
 * every three real-time seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ScrollWorldAtPause : MonoBehaviour {

	public static ScrollWorldAtPause instance;

	private bool ShouldChangeImage;

	[SerializeField]
	private Sprite[] WorldSprite;

	[SerializeField]
	private Image WorldSpriteHolder;


	void Start () {
		instance = this;
	}

	public void StartChangingWorld () {
		ShouldChangeImage = true;
		StartCoroutine (ChangeWorldImageAtPausePanel ());
	}

	public void StopChangingWorld () {
		ShouldChangeImage = false;
		// StopAllCoroutines ends a pending wait at once, and the cleared flag keeps a running step
		// from starting another.
		StopAllCoroutines ();
	}

	/// <summary>
	/// Shows a random world image every three seconds, until StopChangingWorld stops the loop.
	/// </summary>
	IEnumerator ChangeWorldImageAtPausePanel () {
		WorldSpriteHolder.sprite = WorldSprite [Random.Range (0, WorldSprite.Length)];
		yield return WaitToChangeWorldImage ();
		if (ShouldChangeImage) {
			StartCoroutine (ChangeWorldImageAtPausePanel ());
		}
	}

	IEnumerator WaitToChangeWorldImage () {
		float start = Time.realtimeSinceStartup;
		// This measures unscaled real time, so the wait still ends while the game is paused at a
		// time scale of zero, which WaitForSeconds would not do.
		while (Time.realtimeSinceStartup < start + 3.0f) {
			yield return 0;
		}
	}
}
