/*
 * Makes any Enemy- or Stone-tagged collider that enters this trigger non-kinematic, if it has a
 * Rigidbody2D, so physics takes over its movement. Colliders with other tags are ignored.
 */
using UnityEngine;

public class RigidbodyFalseScript : MonoBehaviour {

    void OnTriggerEnter2D (Collider2D target)
    {
        if (target.CompareTag("Enemy"))
        {
            if(target.gameObject.GetComponent<Rigidbody2D>() != null)
            {
                target.gameObject.GetComponent<Rigidbody2D>().isKinematic = false;

            }
            
        }
        else if (target.CompareTag("Stone"))
        {
            if(target.gameObject.GetComponent<Rigidbody2D>()!=null)
            {
                target.gameObject.GetComponent<Rigidbody2D>().isKinematic = false;

            }
        }


    }
}
