using UnityEngine;

/// <summary>
/// The checkpoint's landing: the alive player stops here and the unlock panel opens. Its tag gives
/// the checkpoint number (CheckpointOne or CheckpointTwo). GamePlayController.UnlockCheckPoint or
/// CancelUnlockCheckPoint closes the panel, and CheckPointColliderToTrue turns the collider on again.
/// </summary>
public class CheckPointTrigger : MonoBehaviour {

	[SerializeField]
	private int RequiredKey;

	void OnTriggerEnter2D (Collider2D target) {
		if (target.CompareTag ("Player") && PlayerOfGame.instance.isAlive) {
			PlayerOfGame player = PlayerOfGame.instance;
			player.CheckpointNumber = CompareTag ("CheckpointTwo") ? 2 : 1;
			player.RequiredKey = RequiredKey;
			player.TempSaveMePoint = transform.position;
			player.CheckPointCollider = GetComponent<Collider2D> ();
			player.CheckPointCollider.enabled = false;
			player.OnCheckPoint = true;
			player.CameraStop = true;
			Camera.main.GetComponent<CameraScript> ().enabled = false;
			player.StartCoroutine (player.SetRBKinematic ());
			player.PlayerAudio.PlayOneShot (player.CheckPointLandClip);
			GamePlayController.instance.BackPanel.SetActive (true);
			GamePlayController.instance.PauseFlag = false;
			GamePlayController.instance.CheckPointUnlockPanelAnimation.Play ("CheckPointUnlockPanelAnimation");
		}
	}
}
