/*
 * When a Player-tagged body collides with it, this ground's Rigidbody2D turns dynamic so physics
 * moves it.
 */
using UnityEngine;

public class BreakingGround : MonoBehaviour
{
  
    void OnCollisionEnter2D(Collision2D target)
    {
        if (target.gameObject.CompareTag("Player"))
        {
            GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Dynamic;
        }
    }
}
