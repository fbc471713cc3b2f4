using UnityEngine;

/// <summary>
/// While enabled, moves the camera back toward where it stood when the scene started.
/// </summary>
public class MoveCameraToStart : MonoBehaviour
{
    public float speed = 10f;
    private Vector3 startPosition;

    /// <summary>
    /// Awake, not Start: Start would wait until the component is first enabled, when the camera
    /// may already have moved.
    /// </summary>
    void Awake()
    {
        startPosition = transform.position;
    }

    void Update()
    {
        transform.position = Vector3.MoveTowards(transform.position, startPosition, Time.deltaTime * speed);
    }
}
