using UnityEngine;

/// <summary>
/// While enabled, jiggles the object around where it stood at Start.
/// </summary>
public class ObjectShake : MonoBehaviour
{
    /// <summary>
    /// The largest offset on each axis.
    /// </summary>
    public float ShakeAmount = 0.05f;
    private Vector3 startPosition;

    void Start()
    {
        startPosition = transform.position;
    }

    void Update()
    {
        transform.position = startPosition + new Vector3(Random.Range(-ShakeAmount, ShakeAmount), Random.Range(-ShakeAmount, ShakeAmount), 0);
    }
}
