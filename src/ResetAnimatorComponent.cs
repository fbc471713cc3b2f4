using UnityEngine;

public class ResetAnimatorComponent : MonoBehaviour
{


    /// <summary>
    /// Captured in Start, so it holds whether the Animator was active and enabled at scene start; a
    /// reset writes it back to the Animator's enabled flag.
    /// </summary>
    private bool InitialAnimatorState;

    // Use this for initialization
    void Start()
    {
        // Store initial animator state

        InitialAnimatorState = GetComponent<Animator>().isActiveAndEnabled;
    }

    // Update is called once per frame
    void Update()
    {
        // Reset when obstacles should be reset

        if (GamePlayController.instance != null && GamePlayController.instance.ShouldResetObstaclePosition)
        {
            // Runs every frame while the reset flag is up.
            GetComponent<Animator>().enabled = InitialAnimatorState;
        }

    }
}
