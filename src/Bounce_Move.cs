/*
 * While the player is alive and the game runs at normal time scale, keeps this object ten units
 * ahead of the player on x and bobs it on y.
 */
using UnityEngine;

public class Bounce_Move : MonoBehaviour {
	
	public float VerticalSpeed;
	public float amptitude;

	void FixedUpdate () {
		if((PlayerOfGame.instance!=null) && PlayerOfGame.instance.isAlive &&( !GamePlayController.instance.IsMissionCompleted) && Time.timeScale == 1 &&  PlayerOfGame.instance.GameStarted && PlayerOfGame.instance.ShouldMoveEnemy)
		 {            

			var temp = transform.position;
			temp.x = GamePlayController.instance.Player.transform.position.x +10;
			transform.position = temp;
			// y is the sine value itself, so the object swings between -amptitude and +amptitude
			// around zero, not around its starting height.
			temp.y = Mathf.Sin (Time.realtimeSinceStartup * VerticalSpeed) * amptitude;    
			transform.position = temp;	
		}
	}
}
