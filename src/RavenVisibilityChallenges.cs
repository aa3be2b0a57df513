/*
 * Uses the same exit rule as RavenVisibility: a red raven leaving past screen x 0, or any other
 * past the width read at Start, triggers game over and the game-over panel. A single layer 9
 * collision deactivates the hitting object and the raven's parent, adds a point through
 * ScoreHandlerChallenges and places pooled smoke at the parent.
 */
using UnityEngine;

public class RavenVisibilityChallenges : MonoBehaviour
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
                // WorldToScreenPoint gives pixels, so an x below 0 means the raven left past the
                // left edge.
                if(mainCamera.WorldToScreenPoint(gameObject.transform.position).x < 0)
                {
                    GameManager.instance.GameOver();
                    PanelController.instance.GameOverPanelSwitch(true);
                }

            }
            else if(!isRed)
            {
                if(mainCamera.WorldToScreenPoint(gameObject.transform.position).x > widthReference)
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
