/*
 * Drives its Rigidbody2D at a constant horizontal velocity of scrollSpeed, leftward by default,
 * and restores that velocity every time the object is enabled again.
 */
using UnityEngine;

[RequireComponent(typeof(Rigidbody2D))]
public class ScrollingObject : MonoBehaviour
{
    private Rigidbody2D rb2d;
    public float scrollSpeed = -0.1f;

    private void Awake()
    {
        rb2d = GetComponent<Rigidbody2D>();
        rb2d.velocity = new Vector2(scrollSpeed, 0);
    }

    private void OnEnable()
    {
        rb2d.velocity = new Vector2(scrollSpeed, 0);
    }

}
