using UnityEngine;

public class ResetScale : MonoBehaviour
{


    /// <summary>
    /// Local scale at scene start.
    /// </summary>
    private Vector3 InitialScale;

    // Use this for initialization
    void Start()
    {
        // Store initial scale
        InitialScale = transform.localScale;
    }

    // Update is called once per frame
    void Update()
    {
        // Reset when obstacles should be reset

        if (GamePlayController.instance != null && GamePlayController.instance.ShouldResetObstaclePosition)
        {
            // Repeats every frame the shared reset flag is up.
            transform.localScale = InitialScale;
        }

    }
}
