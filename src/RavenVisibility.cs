/*
 * Handles a raven's hits and its exit from view. When the renderer stops being seen, a red raven
 * gone past the screen's left edge, or any other raven past the right edge, ends the game through
 * GameManager and shows the game-over panel. A collision with a layer 9 object deactivates that
 * object. Ordinary ravens die at once and green ones on the second hit; each kill deactivates the
 * parent, adds a point and places pooled smoke there.
 */
using UnityEngine;

public class RavenVisibility : MonoBehaviour
{
    [Header("Check raven color:")]
    public bool isRed;
    public bool isGreen;

    private Camera mainCamera;
    private int widthReference;
    private int hitCount;

    private void Start()
    {
        mainCamera = FindObjectOfType<Camera>();
        // This is the screen width in pixels as of Start, and every later right-edge exit is
        // compared against it.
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
                if(isGreen)
                {
                    // A green raven going out of view on the non-red branch loses its recorded
                    // hits, so later counting starts from zero.
                    hitCount = 0;
                }
            }

        }
    }

    private void OnCollisionEnter2D(Collision2D c2D)
    {
        if(c2D.gameObject.layer == 9)
        {
            if(isGreen)
            {
                hitCount++;
                c2D.gameObject.SetActive(false);
                if(hitCount == 1)
                {
                    // On the first hit only, the smoke appears where the hitting object was and
                    // the raven keeps flying.
                    GameObject smoke = PoolSmoke.current.GetPooledObject();
                    smoke.transform.position = c2D.transform.position;
                    smoke.transform.rotation = c2D.transform.rotation;
                    smoke.SetActive(true);
                }
                else if(hitCount == 2)
                {
                    transform.parent.gameObject.SetActive(false);
                    ScoreHandler.instance.ScoreInc();
                    GameObject smoke = PoolSmoke.current.GetPooledObject();
                    smoke.transform.position = transform.parent.position;
                    smoke.transform.rotation = transform.parent.rotation;
                    smoke.SetActive(true);
                }

            }
            else
            {
                c2D.gameObject.SetActive(false);
                transform.parent.gameObject.SetActive(false);
                ScoreHandler.instance.ScoreInc();
                GameObject smoke = PoolSmoke.current.GetPooledObject();
                smoke.transform.position = transform.parent.position;
                smoke.transform.rotation = transform.parent.rotation;
                smoke.SetActive(true);
            }
            
        }
    }
}
