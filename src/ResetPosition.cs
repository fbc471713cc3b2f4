using UnityEngine;

public class ResetPosition : MonoBehaviour
{



    /// <summary>
    /// World position at scene start, not local position.
    /// </summary>
    private Vector3 InitialPosition;

    // Use this for initialization
    void Start()
    {
        // Store initial position
        InitialPosition = transform.position;
    }

    // Update is called once per frame
    void Update()
    {
        // Reset when obstacles should be reset

        if (GamePlayController.instance != null && GamePlayController.instance.ShouldResetObstaclePosition)
        {
            // Bounce and FollowPath are enabled here whatever state they had at start; both checks
            // are optional.
            transform.position = InitialPosition;

            if (transform.GetComponent<Bounce>() != null)
            {
                transform.GetComponent<Bounce>().enabled = true;
            }

            if (transform.GetComponent<FollowPath>() != null)
            {
                transform.GetComponent<FollowPath>().enabled = true;
            }

        }

    }
}
