/*
 * Spins Blade at 180 degrees per second. Touching the switch reverses the direction for four
 * seconds in all, and the switch shows off for the first two.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SwitchForSlowRotation : MonoBehaviour 
{
	[SerializeField]
	GameObject Switch_off, Switch_on, Blade;

    /// <summary>
    /// Despite the name, fast only picks the sign of the rotation, and the speed stays 180 degrees
    /// per second.
    /// </summary>
    bool fast = true;
	
	
	void Update () 
	{
        if (fast)
        {
            Blade.transform.Rotate(0, 0, 180 * Time.deltaTime);
        }
        else
        {
            Blade.transform.Rotate(0, 0, -180 * Time.deltaTime);
        }
	}

    void OnTriggerEnter2D(Collider2D target)
    {
        if (target.gameObject.CompareTag("Player"))
        {
            fast = false;
            Switch_on.SetActive(false);
            Switch_off.SetActive(true);
            StartCoroutine(waitForDefault());
        }
    }

    IEnumerator waitForDefault()
    {
        yield return new WaitForSeconds(2);
        Switch_on.SetActive(true);
        Switch_off.SetActive(false);
        StartCoroutine(waitForTrue());
    }

    IEnumerator waitForTrue()
    {
        yield return new WaitForSeconds(2);
        fast = true;
    }
}
