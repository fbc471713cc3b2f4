/*
 * When the player enters, clears the restarted flag and asynchronously opens the scene that
 * LevelManager.LoadLevel stored.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadLevel : MonoBehaviour {

	void OnTriggerEnter2D (Collider2D target) {
		if (target.CompareTag ("Player")) {
			TheGameController.instance.SetIsRestarted (false);
			SceneManager.LoadSceneAsync(LevelManager.instance.SceneName);
		}
	}
}
