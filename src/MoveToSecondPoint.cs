using UnityEngine;

/// <summary>
/// While enabled, moves the boss toward SecondPoint; PlayerOfGame enables it on the
/// StopBounceColliderTwo tag.
/// </summary>
public class MoveToSecondPoint : MonoBehaviour
{
    public GameObject SecondPoint;
    public float speed = 5f;

    void Update()
    {
        transform.position = Vector3.MoveTowards(transform.position, SecondPoint.transform.position, Time.deltaTime * speed);
    }
}
