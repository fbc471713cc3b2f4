/*
 * Destroys this object on obstacle reset in levels whose numbers are multiples of 15.
 */
using UnityEngine;

public class DestroyObjects : MonoBehaviour {

	void Update () {
		if (LevelManager.instance.LoadedLevelNumber % 15 == 0) {
			if (GamePlayController.instance.ShouldResetObstaclePosition) {
				Destroy (gameObject);
			}
		}
	}

}
