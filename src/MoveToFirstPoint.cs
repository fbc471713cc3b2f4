using UnityEngine;

/// <summary>
/// While enabled, moves the boss toward FirstPoint; PlayerOfGame enables it on the
/// StopBounceColliderOne tag.
/// </summary>
public class MoveToFirstPoint : MonoBehaviour
{
    public GameObject FirstPoint;
    public float speed = 5f;

    void Update()
    {
        transform.position = Vector3.MoveTowards(transform.position, FirstPoint.transform.position, Time.deltaTime * speed);
    }
}
