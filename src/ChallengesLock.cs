using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Keeps the challenges button locked until Persistence says the first game has been played.
/// </summary>
public class ChallengesLock : MonoBehaviour
{
    public Button challengesButton;
    /// <summary>
    /// This is checked only once in Awake, so a change to firstGame while the menu is alive will
    /// not unlock the button.
    /// </summary>
    void Awake()
    {
        if(Persistence.instance.firstGame) // if first game
        {
            challengesButton.interactable = false; // disable challenges button
        }
        else
        {
            challengesButton.interactable = true; // enable challenges button
        }
    }
}
