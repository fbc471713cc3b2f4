/*
 * Swaps this object's sprite to the second sprite when a live player touches it, then swaps back
 * to the first sprite 0.3 seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ResetSprite : MonoBehaviour
{


    private SpriteRenderer masroom;

    [SerializeField]
    private Sprite masroomSpriteOne;

    [SerializeField]
    private Sprite masroomSpriteTwo;

    // Use this for initialization
    void Start()
    {
        masroom = GetComponent<SpriteRenderer>();
    }

    void OnTriggerEnter2D(Collider2D target)
    {
        // If there is no player instance, or the player is dead, the contact changes nothing.
        if (PlayerOfGame.instance != null && PlayerOfGame.instance.isAlive)
        {
            if (target.CompareTag("Player"))
            {
                masroom.sprite = masroomSpriteTwo;
                StartCoroutine(WaitForChangeMasroomSprite());
            }
        }
    }

    IEnumerator WaitForChangeMasroomSprite()
    {
        yield return new WaitForSeconds(0.3f);
        masroom.sprite = masroomSpriteOne;
    }
}
