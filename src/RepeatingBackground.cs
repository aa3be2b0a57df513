/*
 * Wraps a scrolling background piece: once it has moved one collider width past the origin in its
 * scroll direction, it jumps two widths back.
 */
using UnityEngine;

[RequireComponent(typeof(Collider2D))]
public class RepeatingBackground : MonoBehaviour
{
    [Header("Set scroll direction:")]
    public bool forward;

    BoxCollider2D bc2d;
    private float xlength;

    private void Start()
    {
        bc2d = GetComponent<BoxCollider2D>();
        // BoxCollider2D.size is in local units, so the wrap distance ignores the object's scale.
        xlength = bc2d.size.x;
    }

    void Update()
    {
        if (forward)
        {
            if (transform.position.x > xlength)
            {
                RelocateBackgroundForwards();
            }
        }
        else if (!forward)
        {
            if (transform.position.x < -xlength)
            {
                RelocateBackgroundBackwards();
            }
        }
    }
   
    private void RelocateBackgroundBackwards()
    {
        // For example, with width 20 and backward scrolling, x of -20.5 becomes 19.5; the forward
        // case subtracts instead.
        Vector2 distance = new Vector2(xlength * 2f, 0);
        transform.position = (Vector2)transform.position + distance;
    }

    private void RelocateBackgroundForwards()
    {
        Vector2 distance = new Vector2(xlength * 2f, 0);
        transform.position = (Vector2)transform.position - distance;

    }

}
