/*
 * Holds one level button's label, number, lock state and star objects. LevelManager.FillList fills
 * these in.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelButton : MonoBehaviour {

	public Text LevelText;

	[HideInInspector]
	public int LevelNumber;

	[HideInInspector]
	public int unlocked;

	[HideInInspector]
	public bool isInteractable;
	public GameObject Star1, Star2, Star3;
}
