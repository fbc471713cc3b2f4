using UnityEngine;

/// <summary>
/// Keeps the camera's x at the player's x plus offsetX while the player's CameraStop is false.
/// </summary>
public class CameraScript : MonoBehaviour
{
    /// <summary>
    /// The camera's x minus the player's, set by PlayerOfGame when it wakes.
    /// </summary>
    public static float offsetX;

    void Update()
    {
        if (PlayerOfGame.instance != null && !PlayerOfGame.instance.CameraStop)
        {
            Vector3 position = transform.position;
            position.x = PlayerOfGame.instance.getPositionX() + offsetX;
            transform.position = position;
        }
    }
}
