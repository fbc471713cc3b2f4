using UnityEngine;

public class ResetColliderTrigger : MonoBehaviour
{


    /// <summary>
    /// Trigger mode as it was at scene start; a reset puts it back.
    /// </summary>
    private bool InitialColliderState;

    // Use this for initialization
    void Start()
    {
        // Store initial trigger state

        InitialColliderState = GetComponent<Collider2D>().isTrigger;
    }

    // Update is called once per frame
    void Update()
    {
        // Reset when obstacles should be reset

        if (GamePlayController.instance != null && GamePlayController.instance.ShouldResetObstaclePosition)
        {
            // Repeats every frame the shared reset flag stays true.
            GetComponent<Collider2D>().isTrigger = InitialColliderState;
        }

    }
}
