/*
 * Oscillates an object along MoveVector around its starting position. The range and speed are each
 * picked at random once, in Start.
 */
using UnityEngine;

public class Bounce : MonoBehaviour {

	public static Bounce instance;

	public float StartMoveRange;

	public float EndMoveRange;

	public float StartMoveSpeed;

	public float EndMoveSpeed;

	public bool Move = true;

	public Vector3 MoveVector = Vector3.up;

	private float MoveRange, MoveSpeed;
	private Vector3 startPosition;

	void Start () {
		MoveRange = Random.Range (StartMoveRange, EndMoveRange);
		MoveSpeed = Random.Range (StartMoveSpeed, EndMoveSpeed);
		startPosition = transform.position;
		instance = this;
	}

	void Update () {
		if (Move) {
			// With a range of 2 and a speed of 3, the offset swings from -2 to +2 along MoveVector
			// and repeats about every 2.09 seconds.
			transform.position = startPosition + (MoveVector * (MoveRange * Mathf.Sin (Time.timeSinceLevelLoad * MoveSpeed)));
		}
	}
}
