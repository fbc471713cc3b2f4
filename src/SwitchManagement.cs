/*
 * When the Player enters, shows the off switch, makes GroundRB non-kinematic and tags it Ground.
 * After 5 seconds the tag returns to Untagged and the on switch shows again, while GroundRB stays
 * non-kinematic.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SwitchManagement : MonoBehaviour 
{
	[SerializeField]
	GameObject Switch_off, Switch_on;

	[SerializeField]
	Rigidbody2D GroundRB;

    void OnTriggerEnter2D(Collider2D target)
    {
        if (target.gameObject.CompareTag("Player"))
        {
            Switch_on.SetActive(false);
            Switch_off.SetActive(true);
            GroundRB.isKinematic = false;
            GroundRB.tag = "Ground";
            StartCoroutine(waitForDefault());
        }
    }

    IEnumerator waitForDefault()
    {
        yield return new WaitForSeconds(5);
        GroundRB.tag = "Untagged";
        Switch_on.SetActive(true);
        Switch_off.SetActive(false);
    }
}
