/*
 * Each time this object is enabled, re-enables FireAnimator and plays the state named
 * AnimationName.
 */
using UnityEngine;
using UnityEngine.UI;

public class StopFire : MonoBehaviour
{

    [SerializeField]
    Animator FireAnimator;

    public string AnimationName;


    void OnEnable()
    {
        FireAnimator.enabled = true;
        FireAnimator.Play(AnimationName);
    }

}
