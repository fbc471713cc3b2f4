/*
 * Spins this object about its Z axis at 100 degrees per second.
 */
using UnityEngine;

public class BladeRotationLeft : MonoBehaviour 
{
	
	
	void Update () 
	{
		transform.Rotate(0, 0, 100 * Time.deltaTime);
	}
}
