/*
 * When the Player enters the trigger, activates Gate and shows Switch_on in place of Switch_off.
 * Repeated entries only set the same states again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SwitchManager : MonoBehaviour {

    [SerializeField]
    GameObject Switch_off, Switch_on, Gate;

    void OnTriggerEnter2D(Collider2D target)
    {
        if (target.gameObject.CompareTag("Player"))
        {
            Gate.SetActive(true);
            Switch_off.SetActive(false);
            Switch_on.SetActive(true);
        }
    }

    IEnumerator waitForDefault()
    {
        yield return new WaitForSeconds(1);
        Switch_off.SetActive(true);
        Switch_on.SetActive(false);
    }

}
