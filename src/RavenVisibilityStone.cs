/*
 * Handles a raven that needs two layer 9 hits. The first hit deactivates the hitting object and
 * puts smoke where it was. The second also deactivates the raven's parent, adds a
 * ScoreHandlerChallenges point and puts smoke at the parent. Going out of view runs the usual
 * game-over test, with red losing on the left and others on the right, and always clears the hit
 * count.
 */
using UnityEngine;

public class RavenVisibilityStone : MonoBehaviour
{
    [Header("Check raven color:")]
    public bool isRed;

    private Camera mainCamera;
    private int widthReference;
    private int hitCount;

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
            // The count is cleared after the side test on every exit from view, so hits never
            // carry over once the renderer has gone unseen.
            hitCount = 0;
        }
    }

    private void OnCollisionEnter2D(Collision2D c2D)
    {
            if(c2D.gameObject.layer == 9)
            {
                hitCount++;
                c2D.gameObject.SetActive(false);
                // A third hit would match neither branch and would only remove the hitting object.
                if(hitCount == 1)
                {
                    GameObject smoke = PoolSmoke.current.GetPooledObject();
                    smoke.transform.position = c2D.transform.position;
                    smoke.transform.rotation = c2D.transform.rotation;
                    smoke.SetActive(true);
                }
                else if(hitCount == 2)
                {
                    transform.parent.gameObject.SetActive(false);
                    ScoreHandlerChallenges.instance.ScoreInc();
                    GameObject smoke = PoolSmoke.current.GetPooledObject();
                    smoke.transform.position = transform.parent.position;
                    smoke.transform.rotation = transform.parent.rotation;
                    smoke.SetActive(true);
                }
            }

    }

}
