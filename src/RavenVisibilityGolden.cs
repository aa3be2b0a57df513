/*
 * Chooses hit behavior by the raven's own layer. On layer 8, one hit from a layer 9 object
 * deactivates the hitter and the parent and leaves smoke, but adds no score. On layer 10 it takes
 * three hits: the first two leave smoke at the hitting object, and the third deactivates the
 * parent, adds a ScoreHandlerChallenges point and places smoke at the parent. Leaving view runs
 * the usual game-over test and clears the hit count.
 */
using UnityEngine;

public class RavenVisibilityGolden : MonoBehaviour
{
    [Header("Check raven color:")]
    public bool isRed;
    public bool isGolden;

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
            // The count is reset for both colors whenever the renderer goes out of view, not only
            // on the losing side.
            hitCount = 0;
        }
    }

    private void OnCollisionEnter2D(Collision2D c2D)
    {
        // A raven on any other layer ignores collisions altogether.
        if(gameObject.layer == 8)
        {
            if(c2D.gameObject.layer == 9)
            {
                c2D.gameObject.SetActive(false);
                transform.parent.gameObject.SetActive(false);
                GameObject smoke = PoolSmoke.current.GetPooledObject();
                smoke.transform.position = transform.parent.position;
                smoke.transform.rotation = transform.parent.rotation;
                smoke.SetActive(true);
            }

        }
        else if(gameObject.layer == 10)
        {
            if(c2D.gameObject.layer == 9)
            {
                hitCount++;
                c2D.gameObject.SetActive(false);
                // With hitCount at 1 or 2 the raven survives, and the smoke goes to the hitting
                // object's position, not the raven's.
                if(hitCount == 1 || hitCount == 2)
                {
                    GameObject smoke = PoolSmoke.current.GetPooledObject();
                    smoke.transform.position = c2D.transform.position;
                    smoke.transform.rotation = c2D.transform.rotation;
                    smoke.SetActive(true);
                }
                else if(hitCount == 3)
                {
                    // Deactivating the parent also deactivates this child object.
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

}
