/*
 * Reverses the usual outcomes. A red raven leaving past the left edge, or another raven past the
 * right edge, earns a ScoreHandlerChallenges point and deactivates its parent instead of ending
 * the game. Hitting it with a layer 9 object removes both with smoke, then calls
 * GameManager.GameOver and opens the game-over panel.
 */
using UnityEngine;

public class RavenVisibilityWrong : MonoBehaviour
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
                if(mainCamera.WorldToScreenPoint(gameObject.transform.position).x < 0)
                {
                    // The point is added before deactivation, and no smoke is spawned for an exit.
                    ScoreHandlerChallenges.instance.ScoreInc();
                    transform.parent.gameObject.SetActive(false);
                }

            }
            else if(!isRed)
            {
                if(mainCamera.WorldToScreenPoint(gameObject.transform.position).x > widthReference)
                {
                    ScoreHandlerChallenges.instance.ScoreInc();
                    transform.parent.gameObject.SetActive(false);
                }

            }
        }
    }

    private void OnCollisionEnter2D(Collision2D c2D)
    {
        if(c2D.gameObject.layer == 9)
        {
            // No point is added here; the hit itself loses the game after the smoke is placed.
            c2D.gameObject.SetActive(false);
            transform.parent.gameObject.SetActive(false);
            GameObject smoke = PoolSmoke.current.GetPooledObject();
            smoke.transform.position = transform.parent.position;
            smoke.transform.rotation = transform.parent.rotation;
            smoke.SetActive(true);
            GameManager.instance.GameOver();
            PanelController.instance.GameOverPanelSwitch(true);

        }

    }

}
