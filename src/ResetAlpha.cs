/*
 * For every frame the reset flag stays raised, re-enables this object's collider and its "Bottom"
 * child's collider and restores full sprite opacity.
 */
using UnityEngine;

public class ResetAlpha : MonoBehaviour {

	void Update () {
		if (GamePlayController.instance != null && GamePlayController.instance.ShouldResetObstaclePosition) {
			
			transform.gameObject.GetComponent<Collider2D> ().enabled = true;
			Color temp = transform.gameObject.GetComponent<SpriteRenderer> ().color;
			temp.a = 1.0f;
			transform.gameObject.GetComponent<SpriteRenderer> ().color = temp;
			transform.FindChild ("Bottom").gameObject.GetComponent<Collider2D> ().enabled = true;

		}
	}

}
