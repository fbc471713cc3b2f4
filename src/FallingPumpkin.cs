/*
 * Each time this object is enabled, it turns off kinematic mode on every listed pumpkin so physics
 * makes them fall.
 */
using UnityEngine;

public class FallingPumpkin : MonoBehaviour
{

    [SerializeField]
    GameObject[] Pumpkins;

    void OnEnable()
    {
        for (int i = 0; i < Pumpkins.Length; i++)
        {
            Pumpkins[i].GetComponent<Rigidbody2D>().isKinematic = false;

        }
    }
}
