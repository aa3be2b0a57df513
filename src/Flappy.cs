/*
 * Drives the player bird. Each tap while alive resets its vertical speed and pushes it upward, and
 * its tilt follows that speed. A collision on layer 14 or a trigger on layer 12 kills it, and
 * leaving a layer-13 trigger while alive adds a point. The first death plays the hit sound and,
 * one second later, calls the GameManager and PanelController singletons to end the round.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Flappy : MonoBehaviour
{
    public static Flappy instance;

    public bool isDead;
    public GameObject tapToBeginText;
    public bool startFlag;

    public AudioSource audScore;
    public AudioSource audHit;
    public AudioSource audFlap;

    private Rigidbody2D rb2d;
    private Animator anim;

    private bool hitPlayed;

    public float upForce = 870f;

    private int RappyDeadHash = Animator.StringToHash("RappyDead");

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

    // Start is called before the first frame update
    void Start()
    {
        rb2d = GetComponent<Rigidbody2D>();
        anim = GetComponent<Animator>();
    }

    void Update()
    {
        if (!isDead)
        {
            // Taps are ignored when time scale is not 1, such as after the success panel sets it
            // to 0.
            if (Input.GetMouseButtonDown(0) && Time.timeScale == 1)
            {
                if (!startFlag)
                {
                    // The body only starts falling under physics once the first tap switches it to
                    // Dynamic.
                    rb2d.bodyType = RigidbodyType2D.Dynamic;
                    tapToBeginText.SetActive(false);
                    startFlag = true;
                }

                // Zeroing velocity first makes every flap give the same lift, however fast the
                // bird was falling.
                rb2d.velocity = Vector2.zero;
                rb2d.AddForce(new Vector2(0, upForce));
                audFlap.Play();
            }

            if (rb2d.velocity.y > 0)
            {
                gameObject.transform.rotation = Quaternion.AngleAxis(20, Vector3.forward);
            }
            else if (rb2d.velocity.y < 0)
            {
                // Eases toward a 70-degree nose-down tilt; at 60 fps each frame covers about 4.6%
                // (2.75/60) of the remaining angle.
                transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.AngleAxis(-70, Vector3.forward), Time.deltaTime * 2.75f);
            }
        }
    }

    void OnCollisionEnter2D(Collision2D collision)
    {
        if(collision.gameObject.layer == 14)
        {
            isDead = true;
            // Only this collision path stops the body; the trigger path below leaves it moving.
            rb2d.velocity = Vector2.zero;
            anim.SetTrigger(RappyDeadHash);
            
            // hitPlayed is shared by both death handlers, so repeated hits schedule game over and
            // play the sound only once.
            if (!hitPlayed)
            {
                Invoke("InternalGameOver", 1f);
                audHit.Play();
                hitPlayed = true;
            }
        }
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.layer == 12)
        {
            isDead = true;
            anim.SetTrigger(RappyDeadHash);
            if (!hitPlayed)
            {
                Invoke("InternalGameOver", 1f);
                audHit.Play();
                hitPlayed = true;
            }
        }
    }

    void OnTriggerExit2D(Collider2D collision)
    {
        // The isDead check stops scoring from objects passed after death.
        if (collision.gameObject.layer == 13 && !isDead)
        {
            ScoreHandlerFlappy.instance.ScoreInc();
            audScore.Play();
        }
    }

    void InternalGameOver()
    {
        GameManager.instance.GameOver();
        PanelController.instance.GameOverPanelSwitch(true);
    }
}
