using UnityEngine;

public class ResetFollowPathComponent : MonoBehaviour
{


    /// <summary>
    /// Whether FollowPath was active and enabled at scene start; restored on each reset.
    /// </summary>
    private bool InitialComponentState;

    // Use this for initialization
    void Start()
    {
        // Store initial component state

        InitialComponentState = GetComponent<FollowPath>().isActiveAndEnabled;
    }

    // Update is called once per frame
    void Update()
    {
        // Reset when obstacles should be reset

        if (GamePlayController.instance != null && GamePlayController.instance.ShouldResetObstaclePosition)
        {
            // Requires a FollowPath on this object, or this line throws.
            GetComponent<FollowPath>().enabled = InitialComponentState;
        }

    }
}
