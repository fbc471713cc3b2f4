/*
 * Plays the Animator state named in SpikeAnimationClip whenever a collider tagged EmptyCollider
 * enters this trigger.
 */
using UnityEngine;

public class PlaySpikeAnimation : MonoBehaviour {

    [SerializeField]
    string SpikeAnimationClip;

    void OnTriggerEnter2D(Collider2D target)
    {
        if (target.CompareTag("EmptyCollider"))
        {
            GetComponent<Animator>().Play(SpikeAnimationClip);
        }
    }
}
