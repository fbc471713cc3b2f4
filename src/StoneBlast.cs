/*
 * When the Player enters the trigger, hides Switch[0], shows Switch[1], and drops every listed
 * stone by turning off kinematic mode. After 5 seconds the two switch objects swap back, while the
 * stones stay released. Switch needs at least two entries.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class StoneBlast : MonoBehaviour {

    [SerializeField]
    GameObject[] Stone;

    [SerializeField]
    GameObject[] Switch;

    void OnTriggerEnter2D(Collider2D target)
    {
        if (target.gameObject.CompareTag("Player"))
        {
            Switch[0].SetActive(false);
            Switch[1].SetActive(true);
            StartCoroutine(waitToDefault());
            for (int i = 0; i < Stone.Length; i++)
            {
                Stone[i].GetComponent<Rigidbody2D>().isKinematic = false;
            }
        }
    }

    IEnumerator waitToDefault()
    {

        yield return new WaitForSeconds(5);
        Switch[0].SetActive(true);
        Switch[1].SetActive(false);

    }
}
