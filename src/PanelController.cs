/*
 * Shows the game-over or success panel on request and, when an AdsManager instance exists,
 * requests a banner and shows an interstitial. The success path also freezes game time.
 */
using UnityEngine;

public class PanelController : MonoBehaviour
{
    public static PanelController instance;

    public GameObject gameOverPanel;
    public GameObject successPanel;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

    public void GameOverPanelSwitch(bool state)
    {
        // Passing false does nothing, so this method never hides the panel.
        if (gameOverPanel != null && state)
        {
            gameOverPanel.SetActive(state);
            
            if(AdsManager.instance != null)
            {
                AdsManager.instance.RequestBanner();
                AdsManager.instance.ShowInterstitial();
            }
            
        }
    }

    public void SuccessPanelSwitch(bool state)
    {
        if (successPanel != null && state)
        {
            successPanel.SetActive(state);
            // A time scale of 0 halts scaled timers and physics, and Flappy ignores taps until it
            // is 1 again.
            Time.timeScale = 0;

            if (AdsManager.instance != null)
            {
                AdsManager.instance.RequestBanner();
                AdsManager.instance.ShowInterstitial();
            }
        }
    }
}
