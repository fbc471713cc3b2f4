/*
 * When the Player enters this trigger, it disables the ObjectShake on ShakeObject and makes Obj's
 * Rigidbody2D non-kinematic so it can fall.
 */
using UnityEngine;
using UnityEngine.UI;

public class FallingShakeObject : MonoBehaviour {

    [SerializeField]
    GameObject ShakeObject;

    [SerializeField]
    GameObject Obj;

    void OnTriggerEnter2D(Collider2D target)
    {
        if (target.gameObject.CompareTag("Player"))
        {
            ShakeObject.GetComponent<ObjectShake>().enabled = false;
            Obj.GetComponent<Rigidbody2D>().isKinematic = false;
            
        }
    }

}
