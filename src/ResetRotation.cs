using UnityEngine;

public class ResetRotation : MonoBehaviour
{


    /// <summary>
    /// World rotation at scene start.
    /// </summary>
    private Quaternion InitialRotation;

    // Use this for initialization
    void Start()
    {
        // Store initial rotation

        InitialRotation = transform.rotation;
    }

    // Update is called once per frame
    void Update()
    {
        // Reset when obstacles should be reset

        if (GamePlayController.instance != null && GamePlayController.instance.ShouldResetObstaclePosition)
        {
            // Repeats every frame the shared reset flag is up.
            transform.rotation = InitialRotation;
        }
    }
}
