/*
 * When obstacles reset, restores the stars whose Point lies at or after the retry point: full
 * opacity, particle on, and the matching picked flag in LevelManager cleared. A retry from the
 * start restores every star. A retry from the first checkpoint restores those at the first or
 * second checkpoint, and a retry from the second checkpoint restores only those at the second.
 */
using UnityEngine;

public class StarManagement : MonoBehaviour {

	public CoinState Point;
	private string PointName;

	// Use this for initialization
	void Start () {
		// The enum name is stored as a string and matched against literal names below, so renaming
		// an enum member stops its stars from resetting.
		PointName = Point.ToString ();
	}

	// Update is called once per frame
	void Update () {
		if (GamePlayController.instance != null &&  GamePlayController.instance.ShouldResetObstaclePosition) {
					
			if (GamePlayController.instance.GameRetryPoint.Equals ("_StartPoint")) {
				if (PointName.Equals ("StartPoint")) {
					ActivateStar ();   
				} else if (PointName.Equals ("FirstCheckPoint")) {
					ActivateStar ();
				} else if (PointName.Equals ("SecondCheckPoint")) {
					ActivateStar ();
				}
			} else if (GamePlayController.instance.GameRetryPoint.Equals ("_FirstCheckPoint")) {
				if (PointName.Equals ("FirstCheckPoint")) {
					ActivateStar ();
				}
				if (PointName.Equals ("SecondCheckPoint")) {
					ActivateStar ();
				}
			} else if (GamePlayController.instance.GameRetryPoint.Equals ("_SecondCheckPoint")) {
				if (PointName.Equals ("SecondCheckPoint")) {
					ActivateStar ();
				}
			}
		}
	}

	void ActivateStar () {

		Color temp = transform.GetComponent<SpriteRenderer> ().color;
		temp.a = 1.0f;
		transform.GetComponent<SpriteRenderer> ().color = temp;
		transform.FindChild ("StarParticle").gameObject.SetActive (true);

		// The tag, not Point, decides which picked flag is cleared.
		if (transform.tag.Equals ("StarOne")) {
			LevelManager.instance.StarOnePicked = false;
		} else if (transform.tag.Equals ("StarTwo")) {
			LevelManager.instance.StarTwoPicked = false;
		} else if (transform.tag.Equals ("StarThree")) {
			LevelManager.instance.StarThreePicked = false;
		}
	}
}

public enum CoinState {
	StartPoint,
	FirstCheckPoint,
	SecondCheckPoint
}
