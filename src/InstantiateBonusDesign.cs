/*
 * Activates one randomly chosen bonus design when the scene starts.
 */
using UnityEngine;

public class InstantiateBonusDesign : MonoBehaviour {

	[SerializeField]
	private GameObject[] BonusDesigns;

	void Start () {
		BonusDesigns [Random.Range (0, BonusDesigns.Length)].SetActive (true);
	}

}
