/*
 * Plays the shared handle sound when this object's collider hits one tagged HandlePoint.
 */
using UnityEngine;

public class HandleCollision : MonoBehaviour
{
   
    private void OnCollisionEnter2D(Collision2D target)
    {
        if (target.gameObject.CompareTag("HandlePoint"))
        {
            AdjustVolumeSpinWindow.instance.HandleAudioSource.Play(); 



        }

    }

}
