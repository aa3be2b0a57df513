/*
 * Draws editor gizmo lines joining each path Transform to the next in array order; fewer than two
 * draws nothing.
 */
using UnityEngine;

public class FlightPath : MonoBehaviour
{
    public Transform[] pathSequence;

    // gizmo
    void OnDrawGizmos()
    {
        if (pathSequence == null || pathSequence.Length < 2)
            return;

        for (int i = 1; i < pathSequence.Length; i++)
        {
            Gizmos.DrawLine(pathSequence[i - 1].position, pathSequence[i].position);
        }
    }
}
