/*
 * When the player enters this trigger, it raises GamePlayController's ShouldResetObstaclePosition
 * for 0.1 seconds. The reset scripts poll that flag each Update to restore obstacles. The
 * trigger's own collider stays off for 3 seconds, so one pass causes one reset.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ResetObstacleState : MonoBehaviour
{



    void OnTriggerEnter2D(Collider2D target)
    {

        if (target.tag == "Player")
        {
            transform.GetComponent<Collider2D>().enabled = false;
            GamePlayController.instance.ShouldResetObstaclePosition = true;
            StartCoroutine(FalseResetPosition());
            StartCoroutine(TrueCollider());
        }
    }

    IEnumerator FalseResetPosition()
    {
        yield return new WaitForSeconds(0.1f);
        GamePlayController.instance.ShouldResetObstaclePosition = false;
    }

    IEnumerator TrueCollider()
    {
        yield return new WaitForSeconds(3.0f);
        transform.GetComponent<Collider2D>().enabled = true;
    }
}
