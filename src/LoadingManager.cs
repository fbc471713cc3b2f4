/*
 * Animates the loading screen. The loading pieces appear one per animation-clip length, then the
 * dots cycle forever: each dot appears in turn, and all of them hide again after the last one
 * shows. Both arrays need at least one entry, because the first step reads element 0.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LoadingManager : MonoBehaviour {

	[SerializeField]
	private GameObject[] Loading;

	[SerializeField]
	private GameObject[] Dots;

	[SerializeField]
	private AnimationClip LoadingAnimationClip;

	private int LoadingCount;
	private int DotsCount;

	private int DotsAnimationLength;
	private int DotsAnimationCount;

	[SerializeField]
	private GameObject[] Information;

	void Start () {
		// Random.Range with ints excludes the upper bound, so this gives 1 to 5.
		DotsAnimationLength = Random.Range (1, 6);
		DotsAnimationCount = 0;
		LoadingCount = 0;
		StartCoroutine (LoadingScene ());
	}

	IEnumerator LoadingScene () {
		yield return new WaitForSeconds (LoadingAnimationClip.length);
		Loading [LoadingCount].SetActive (true);
		LoadingCount++;
		if (LoadingCount != Loading.Length) {
			StartCoroutine (LoadingScene ());
		} else {
			StartCoroutine (HideDots ());
		}
	}

	IEnumerator HideDots () {
		yield return new WaitForSeconds (LoadingAnimationClip.length);
		DotsAnimationCount++;
		DotsCount = 0;
		for (int i = 0; i < Dots.Length; i++) {
			Dots [i].SetActive (false);
		}
		StartCoroutine (AnimateDots ());	
	}

	IEnumerator AnimateDots () {
		yield return new WaitForSeconds (LoadingAnimationClip.length);
		Dots [DotsCount].SetActive (true);
		DotsCount++;
		// With three dots and a 0.5 s clip, the dots appear 0.5, 1.0 and 1.5 s after a reset, and
		// all hide again at 2.0 s.
		if (DotsCount != Dots.Length) {
			StartCoroutine (AnimateDots ());
		} else {
			StartCoroutine (HideDots ());
		}
	}
}
