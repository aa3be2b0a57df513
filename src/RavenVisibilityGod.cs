/*
 * Ends the game when a raven leaves view on its losing side, left for red and right for others.
 * Instead of reacting to a collision, it kills the raven when clicked: the parent is deactivated,
 * ScoreHandlerGod counts a point and pooled smoke is placed where the parent stood.
 */
using UnityEngine;

public class RavenVisibilityGod : MonoBehaviour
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

    /// <summary>
    /// Unity calls this only for clicks on this object's collider; no layer or hit count is checked
    /// here.
    /// </summary>
    private void OnMouseDown()
    {
                
        transform.parent.gameObject.SetActive(false);
        ScoreHandlerGod.instance.ScoreInc();
        GameObject smoke = PoolSmoke.current.GetPooledObject();
        smoke.transform.position = transform.parent.position;
        smoke.transform.rotation = transform.parent.rotation;
        smoke.SetActive(true);
    }

}
