/*
 * Moves an object along a PathDefinition's points. Start snaps it to the first point, and each
 * Update steps toward the current point, moving the enumerator on once the object is within
 * MaxDistanceToGoal. MoveTowards gives a constant speed; Lerp covers a fraction of the remaining
 * gap each frame, so it slows near each point.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FollowPath : MonoBehaviour
{

    public enum FollowType
    {
        MoveTowards,
        Lerp
    }

    public static FollowPath instance;

    public bool startbird;

    public FollowType Type = FollowType.MoveTowards;

    public PathDefinition path;

    public float speed = 1.0f;

    public float MaxDistanceToGoal = 0.2f;


    #region VARIABLES


    /// <summary>
    /// This is null until Start runs. A null Current means the path is empty or used up, and then
    /// Update does nothing.
    /// </summary>
    private IEnumerator<Transform> _curretPoint;






    #endregion

    #region MONOBEHAVIOUR

    void Awake()
    {
        // Only the first FollowPath to wake becomes the shared instance.
        if (instance == null)
        {
            instance = this;
        }
    }
    public void Start()
    {

        if (path == null)
        {
            Debug.LogError("Path can not be null", gameObject);
            return;
        }

        _curretPoint = path.GetPathEnumerator();
        _curretPoint.MoveNext();

        if (_curretPoint.Current == null)
            return;

        transform.position = _curretPoint.Current.position;

    }

    void Update()
    {
        if (_curretPoint == null || _curretPoint.Current == null)
            return;

        if (Type == FollowType.MoveTowards)
        {


            transform.position = Vector3.MoveTowards(transform.position, _curretPoint.Current.position, Time.deltaTime * speed);

        }
        else if (Type == FollowType.Lerp)
        {
            // Here t is deltaTime * speed: at 60 fps with speed 1, the object covers about 1.7% of
            // the remaining distance per frame.
            transform.position = Vector3.Lerp(transform.position, _curretPoint.Current.position, Time.deltaTime * speed);

        }

        var distanceSquared = (transform.position - _curretPoint.Current.position).sqrMagnitude;


        // Squared lengths are compared to avoid a square root: the default 0.2 becomes a 0.04
        // threshold.
        if (distanceSquared < MaxDistanceToGoal * MaxDistanceToGoal)

            _curretPoint.MoveNext();


    }


    #endregion
}
