/*
 * Moves the body at scrollSpeed as ScrollingObject does, resetting the velocity on enable. While
 * Flappy.instance reports isDead, it sets the velocity to zero every frame.
 */
using UnityEngine;

[RequireComponent(typeof(Rigidbody2D))]
public class ScrollingObjectFlappy : MonoBehaviour
{
    private Rigidbody2D rb2d;
    public float scrollSpeed = -0.1f;

    private void Awake()
    {
        rb2d = GetComponent<Rigidbody2D>();
        rb2d.velocity = new Vector2(scrollSpeed, 0);
    }

    private void Update()
    {
        if(Flappy.instance.isDead)
        {
            rb2d.velocity = Vector2.zero;
        }
    }

    private void OnEnable()
    {
        rb2d.velocity = new Vector2(scrollSpeed, 0);
    }

}
