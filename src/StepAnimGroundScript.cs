/*
 * When the Player enters the trigger, plays four platform clips in order, half a second apart,
 * through a chain of coroutines in which each one starts the next.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class StepAnimGroundScript : MonoBehaviour {
    /// <summary>
    /// Plateform and PlatformAnimClip are paired by index, and each needs at least four entries.
    /// </summary>
    [SerializeField]
    Animator[] Plateform;

    [SerializeField]
    string[] PlatformAnimClip;

    void OnTriggerEnter2D(Collider2D target)
    {
        if (target.gameObject.CompareTag("Player"))
        {
            Plateform[0].Play(PlatformAnimClip[0]);
            // Each entry starts a fresh chain, so repeated entries can run overlapping sequences.
            StartCoroutine(WaitForSecondPlatform());
        }


    }

    IEnumerator WaitForSecondPlatform()
    {
        yield return new WaitForSeconds(0.5f);
        Plateform[1].Play(PlatformAnimClip[1]);
        StartCoroutine(WaitForThirdPlatform());
    }

    IEnumerator WaitForThirdPlatform()
    {
        yield return new WaitForSeconds(0.5f);
        Plateform[2].Play(PlatformAnimClip[2]);
        StartCoroutine(WaitForFourthPlatform());
    }

    IEnumerator WaitForFourthPlatform()
    {
        yield return new WaitForSeconds(0.5f);
        Plateform[3].Play(PlatformAnimClip[3]);
    }
}
