/*
 * Activates the assigned level object when the scene starts, then switches off its own object.
 */
using UnityEngine;

public class ActivateLevelObject : MonoBehaviour {

	[SerializeField]
	private GameObject LevelObject;

	void Start () {
		LevelObject.SetActive (true);
		gameObject.SetActive (false);
	}
}
