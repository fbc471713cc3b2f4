/*
 * While GamePlayController exists and reports ShouldResetObstaclePosition, replays each platform's
 * clip every frame. Platform and PlatformAnimClip are paired by index, so PlatformAnimClip needs
 * at least as many entries as Platform.
 */
using UnityEngine;

public class ReverseStepAnimGround : MonoBehaviour {

    [SerializeField]
    Animator[] Platform;

    [SerializeField]
    string[] PlatformAnimClip;

    void Update () 
	{

        if (GamePlayController.instance != null)
        {
            if (GamePlayController.instance.ShouldResetObstaclePosition)
            {
                for (int i = 0; i < Platform.Length; i++)
                {
                    Platform[i].Play(PlatformAnimClip[i]);
                }

            }

        }

    }
}
