/*
 * Fades a platform out after the Player collides with it. The collider on this object and on its
 * Bottom child are disabled at once. Four coroutines, chained 0.05 seconds apart, then drop the
 * sprite alpha to 0.75, 0.5, 0.25 and 0, so the fade takes 0.2 seconds in all.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class HidePlatform : MonoBehaviour {

    void OnCollisionEnter2D (Collision2D target)
    {
        if (target.gameObject.CompareTag("Player"))
        {
            // Requires a child named Bottom that has a Collider2D. The colliders switch off in
            // this frame, while the fade runs over the next 0.2 seconds.
            StartCoroutine(waitToHidePlateform());
            transform.gameObject.GetComponent<Collider2D>().enabled = false;
            transform.FindChild("Bottom").gameObject.GetComponent<Collider2D>().enabled = false;

        }
    }

	IEnumerator waitToHidePlateform()
    {

        yield return new WaitForSeconds(0.05f);
        // Each step reads the current color and changes only alpha, so the sprite's tint is kept.
        Color clr = transform.gameObject.GetComponent<SpriteRenderer>().color;
        clr.a = 0.75f;
        transform.gameObject.GetComponent<SpriteRenderer>().color = clr;
        StartCoroutine(waitToHidePlateform1());
    }

    IEnumerator waitToHidePlateform1()
    {

        yield return new WaitForSeconds(0.05f);
        Color clr = transform.gameObject.GetComponent<SpriteRenderer>().color;
        clr.a = 0.5f;
        transform.gameObject.GetComponent<SpriteRenderer>().color = clr;
        StartCoroutine(waitToHidePlateform2());
    }

    IEnumerator waitToHidePlateform2()
    {

        yield return new WaitForSeconds(0.05f);
        Color clr = transform.gameObject.GetComponent<SpriteRenderer>().color;
        clr.a = 0.25f;
        transform.gameObject.GetComponent<SpriteRenderer>().color = clr;
        StartCoroutine(waitToHidePlateform3());
    }

    IEnumerator waitToHidePlateform3()
    {

        yield return new WaitForSeconds(0.05f);
        transform.gameObject.GetComponent<Collider2D>().enabled = false;
        Color clr = transform.gameObject.GetComponent<SpriteRenderer>().color;
        clr.a = 0f;
        transform.gameObject.GetComponent<SpriteRenderer>().color = clr;

    }
}
