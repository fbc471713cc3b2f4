using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The points of a path that FollowPath walks.
/// </summary>
public class PathDefinition : MonoBehaviour
{
    public Transform[] Points;

    /// <summary>
    /// Yields the points in order and back again, for ever: 0, 1, .., n-1, n-2, .., 0, 1, ..
    /// With no points it yields nothing.
    /// </summary>
    public IEnumerator<Transform> GetPathEnumerator()
    {
        if (Points == null || Points.Length == 0)
            yield break;

        int direction = 1;
        int index = 0;
        while (true)
        {
            yield return Points[index];

            // A single point is yielded again and again.
            if (Points.Length == 1)
                continue;

            if (index <= 0)
                direction = 1;
            else if (index >= Points.Length - 1)
                direction = -1;

            index += direction;
        }
    }
}
