/*
 * Checks raven visibility with the sides reversed: a red raven leaving past the right edge, or any
 * other past the left edge, calls GameManager.GameOver and opens the game-over panel. A layer 9
 * collision deactivates the hitter and the parent, adds a point through ScoreHandlerChallenges and
 * sets pooled smoke at the parent.
 */
using UnityEngine;

public class RavenVisibilityMirror : MonoBehaviour
{
    [Header("Check raven color:")]
    public bool isRed;

    private Camera mainCamera;
    private int widthReference;

    private void Start()
    {
        mainCamera = FindObjectOfType<Camera>();
        widthReference = Screen.width;
    }

    private void OnBecameInvisible()
    {
        if(mainCamera != null)
        {
            if(isRed)
            {
                // widthReference is Screen.width as read in Start, so a right-edge exit is judged
                // against the screen size at that time.
                if(mainCamera.WorldToScreenPoint(gameObject.transform.position).x > widthReference)
                {
                    GameManager.instance.GameOver();
                    PanelController.instance.GameOverPanelSwitch(true);
                }

            }
            else if(!isRed)
            {
                if(mainCamera.WorldToScreenPoint(gameObject.transform.position).x < 0)
                {
                    GameManager.instance.GameOver();
                    PanelController.instance.GameOverPanelSwitch(true);
                }

            }
        }
    }

    private void OnCollisionEnter2D(Collision2D c2D)
    {
        if(c2D.gameObject.layer == 9)
        {
                c2D.gameObject.SetActive(false);
                transform.parent.gameObject.SetActive(false);
                ScoreHandlerChallenges.instance.ScoreInc();
                GameObject smoke = PoolSmoke.current.GetPooledObject();
                smoke.transform.position = transform.parent.position;
                smoke.transform.rotation = transform.parent.rotation;
                smoke.SetActive(true);
        
        }
    }

}
