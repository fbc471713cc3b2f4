using UnityEngine;

public class ResetColliderState : MonoBehaviour
{


    /// <summary>
    /// Recorded once in Start; a reset restores the collider to whether it was active and enabled
    /// at scene start.
    /// </summary>
    private bool InitialColliderState;

    // Use this for initialization
    void Start()
    {
        // Store initial collider state

        InitialColliderState = GetComponent<Collider2D>().isActiveAndEnabled;
    }

    // Update is called once per frame
    void Update()
    {
        // Reset when obstacles should be reset

        if (GamePlayController.instance != null && GamePlayController.instance.ShouldResetObstaclePosition)
        {
            // Repeats every frame while the reset flag holds.
            GetComponent<Collider2D>().enabled = InitialColliderState;
        }

    }
}
