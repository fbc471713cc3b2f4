using UnityEngine;

/// <summary>
/// While enabled, moves the boss toward EndPoint; PlayerOfGame enables it on the
/// StopBounceCollider tag.
/// </summary>
public class MoveToEndPoint : MonoBehaviour
{
    public GameObject EndPoint;
    public float speed = 5f;

    void Update()
    {
        transform.position = Vector3.MoveTowards(transform.position, EndPoint.transform.position, Time.deltaTime * speed);
    }
}
