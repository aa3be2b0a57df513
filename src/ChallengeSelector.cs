/*
 * Runs a singleton menu that lets the player step through numbered challenges from 1 to
 * challengeLimit, showing each challenge's description and setting up the play button for it.
 * Awake and OnEnable read the unlocked count from Persistence.instance.playableChallenge. Right
 * and Left move challengeSpot, then enable the button and colour the number only while the number
 * is within that count. ChangeDescription runs after every move. It rewrites the text, swaps the
 * button's click listeners and records the shown number in GameManager.instance.playingChallenge,
 * so GameManager holds the selection as soon as a number is displayed, not when the button is
 * pressed.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class ChallengeSelector : MonoBehaviour
{
    #region Variables
    /// <summary>
    /// Set by the first instance to run Awake. Any later instance destroys its own GameObject, but
    /// only after its own ChangeDescription call has already rewired the button and written
    /// playingChallenge.
    /// </summary>
    public static ChallengeSelector instance;
    /// <summary>
    /// Highest challenge number the player may start, copied from Persistence on Awake and again on
    /// every OnEnable. Numbers above it stay browsable but show with the button disabled.
    /// </summary>
    public int playableChallenge;
    /// <summary>
    /// Number colour used while the shown challenge is within playableChallenge.
    /// </summary>
    public Color enabledColorReference;
    /// <summary>
    /// Number colour used once Right moves past playableChallenge, marking a locked challenge.
    /// </summary>
    public Color disabledColorReference;
    [Header("Set Description Component:")]
    public TextMeshProUGUI textmp;

    [Header("Set Challenge Button:")]
    public Button challengeButton;
    /// <summary>
    /// Upper bound for Right. ChangeDescription only has cases 1 to 30, so if this is raised past
    /// 30, higher numbers match no case and leave the previous number's text, listeners and
    /// playingChallenge in place.
    /// </summary>
    public int challengeLimit = 30;

    [Header("Set Challenge Number Text:")]
    public TextMeshProUGUI tmpnumber;
    /// <summary>
    /// Number currently shown. It starts at 1, but OnEnable replaces it with playableChallenge each
    /// time the menu is enabled.
    /// </summary>
    private int challengeSpot = 1;
    #endregion
    #region Challenge Script
    /// <summary>
    /// Awake runs before OnEnable, so this ChangeDescription call sees challengeSpot at its initial
    /// 1 and wires challenge 1. OnEnable then rewires for the unlocked number.
    /// </summary>
    void Awake()
    {
        // Called before playableChallenge is read, which does not matter here because
        // ChangeDescription depends only on challengeSpot.
        ChangeDescription();

        playableChallenge = Persistence.instance.playableChallenge;
        
        if (instance == null)
        {
            instance = this;
            
        }
        else if (instance!= null)
        {
            Destroy(gameObject);
        }
    }
    /// <summary>
    /// Runs every time the menu becomes active, so reopening it always lands on the newest unlocked
    /// challenge rather than on wherever the player last browsed.
    /// </summary>
    void OnEnable()
    {
        // allow the player to play only to the challenges they have unlocked
        playableChallenge = Persistence.instance.playableChallenge;

        // If playableChallenge is outside 1 to 30, the switch in ChangeDescription matches nothing
        // and the button keeps its earlier listeners.
        challengeSpot = playableChallenge;
        tmpnumber.text = challengeSpot.ToString();
        ChangeDescription();

        // Always true right after the assignment above. It re-enables the button and colour in
        // case Right left them disabled: for example, leaving the menu on 5 with 3 unlocked
        // disables the button, and reopening sets challengeSpot to 3 and turns it back on.
        if (challengeSpot <= playableChallenge)
        {
            challengeButton.interactable = true;
            tmpnumber.color = enabledColorReference;
        }
    }

    /// <summary>
    /// Steps one challenge forward and stops at challengeLimit; at the limit, nothing changes.
    /// Example: with 4 unlocked and 4 shown, Right moves to 5, and because 5 &gt; 4 the button is
    /// disabled and the number greyed.
    /// </summary>
    public void Right()
    {
        if (challengeSpot < challengeLimit)
        { 
            challengeSpot = challengeSpot + 1; 
            tmpnumber.text = challengeSpot.ToString();
            // Runs after the number text is written so that case 30 can overwrite it with its own
            // placeholder.
            ChangeDescription();
            
            // Together with the check below, this covers every value exactly once, so the button
            // state always matches the number now shown.
            if (challengeSpot > playableChallenge)
            {
                challengeButton.interactable = false;
                tmpnumber.color = disabledColorReference;
            }
            if (challengeSpot <= playableChallenge)
            {
                challengeButton.interactable = true;
                tmpnumber.color = enabledColorReference;
            }
        }

    }

    /// <summary>
    /// Steps one challenge back and stops at 1. Unlike Right, the lock check below sits outside the
    /// bounds test, so pressing Left at 1 still refreshes the button and colour.
    /// </summary>
    public void Left()
    {
        if (challengeSpot > 1)
        { 
            challengeSpot = challengeSpot - 1; 
            tmpnumber.text = challengeSpot.ToString();
            ChangeDescription();
        }
            
            // A shown number above the unlocked count can only come from Right, so stepping back
            // down eventually re-enables the button.
            if (challengeSpot > playableChallenge)
            {
                challengeButton.interactable = false;
                tmpnumber.color = disabledColorReference;
            }
            if (challengeSpot <= playableChallenge)
            {
                challengeButton.interactable = true;
                tmpnumber.color = enabledColorReference;
            }

    }

    #endregion
    
    #region Description
    /// <summary>
    /// Each of cases 1 to 29 repeats one pattern. It sets the description, clears every listener so
    /// the previous challenge's actions cannot also fire, adds a listener that stores the target
    /// score, adds a listener that loads the scene, and records the challenge number. Several
    /// challenges share a scene and differ only by target, such as 1, 4 and 7 on scene 3 with
    /// targets 25, 50 and 75.
    /// </summary>
    private void ChangeDescription()
    {
        switch (challengeSpot)
        {
            case 1:
            {
                // The description is set as soon as the number is shown, so browsing alone updates
                // the text.
                textmp.text = "Raven season:\nKill 25 ravens. \n\n(Press To Play)";
                // set topscore
                challengeButton.onClick.RemoveAllListeners ();
                // The target is a constant captured by the lambda. It is written to GameManager
                // only when the button is clicked, not when the challenge is shown.
                challengeButton.onClick.AddListener(() => SetChallengeTopScore(25));
                // load challenge scene
                challengeButton.onClick.AddListener(() => GameManager.instance.SceneToLoad(3));
                // Written at display time, so after browsing this holds the last number shown,
                // even a locked one whose button is disabled.
                GameManager.instance.playingChallenge = 1;
                break;
            }
            case 2:
            {
                textmp.text = "Don't miss:\nKill 20 ravens in a row without missing any arrow. \n\n(Press To Play)";
                // set topscore
                challengeButton.onClick.RemoveAllListeners ();
                challengeButton.onClick.AddListener(() => SetChallengeTopScore(20));
                // load challenge scene
                challengeButton.onClick.AddListener(() => GameManager.instance.SceneToLoad(4));
                GameManager.instance.playingChallenge = 2;
                break;
            }
            case 3:
            {
                textmp.text = "Shadowcat: Kill 20 ravens during the night. \n\n(Press To Play)";
                // set topscore
                challengeButton.onClick.RemoveAllListeners ();
                challengeButton.onClick.AddListener(() => SetChallengeTopScore(20));
                // load challenge scene
                challengeButton.onClick.AddListener(() => GameManager.instance.SceneToLoad(5));
                GameManager.instance.playingChallenge = 3;
                break;
            }
            case 4:
            {
                textmp.text = "Raven season 2: Kill 50 ravens. \n\n(Press To Play)";
                // set topscore
                challengeButton.onClick.RemoveAllListeners ();
                // Same scene as challenge 1 with a larger target: clicking stores 50, then loads
                // scene 3.
                challengeButton.onClick.AddListener(() => SetChallengeTopScore(50));
                // load challenge scene
                challengeButton.onClick.AddListener(() => GameManager.instance.SceneToLoad(3));
                GameManager.instance.playingChallenge = 4;
                break;
            }
            case 5:
            {
                textmp.text = "Don't miss 2: Kill 30 ravens in a row without missing any arrow. \n\n(Press To Play)";
                // set topscore
                challengeButton.onClick.RemoveAllListeners ();
                challengeButton.onClick.AddListener(() => SetChallengeTopScore(30));
                // load challenge scene
                challengeButton.onClick.AddListener(() => GameManager.instance.SceneToLoad(4));
                GameManager.instance.playingChallenge = 5;
                break;
            }
            case 6:
            {
                textmp.text = "Cloudy: Kill 15 ravens. \n\n(Press To Play)";
                // set topscore
                challengeButton.onClick.RemoveAllListeners ();
                challengeButton.onClick.AddListener(() => SetChallengeTopScore(15));
                // load challenge scene
                challengeButton.onClick.AddListener(() => GameManager.instance.SceneToLoad(6));
                GameManager.instance.playingChallenge = 6;
                break;
            }
            case 7:
            {
                textmp.text = "Raven season 3: Kill 75 ravens. \n\n(Press To play)";
                // set topscore
                challengeButton.onClick.RemoveAllListeners ();
                challengeButton.onClick.AddListener(() => SetChallengeTopScore(75));
                // load challenge scene
                challengeButton.onClick.AddListener(() => GameManager.instance.SceneToLoad(3));
                GameManager.instance.playingChallenge = 7;
                break;
            }
            case 8:
            {
                textmp.text = "Don't miss 3: Kill 45 ravens in a row without missing any arrow. \n\n(Press To Play)";
                //set topscore
                challengeButton.onClick.RemoveAllListeners ();
                challengeButton.onClick.AddListener(() => SetChallengeTopScore(45));
                // load challenge scene
                challengeButton.onClick.AddListener(() => GameManager.instance.SceneToLoad(4));
                GameManager.instance.playingChallenge = 8;
                break;
            }
            case 9:
            {
                textmp.text = "Tower in the woods: Kill 25 ravens. \n\n(Press To play)";
                // set topscore
                challengeButton.onClick.RemoveAllListeners ();
                challengeButton.onClick.AddListener(() => SetChallengeTopScore(25));
                // load challenge scene
                challengeButton.onClick.AddListener(() => GameManager.instance.SceneToLoad(8));
                GameManager.instance.playingChallenge = 9;
                break;
            }
            case 10:
            {
                textmp.text = "Shadowcat 2: Kill 40 ravens during the night. \n\n(Press To Play)";
                // set topscore
                challengeButton.onClick.RemoveAllListeners ();
                challengeButton.onClick.AddListener(() => SetChallengeTopScore(40));
                // load challenge scene
                challengeButton.onClick.AddListener(() => GameManager.instance.SceneToLoad(5));
                GameManager.instance.playingChallenge = 10;
                break;
            }
            case 11:
            {
                textmp.text = "Mirror: Kill 30 ravens. \n\n(Press To Play)";
                // set topscore
                challengeButton.onClick.RemoveAllListeners ();
                challengeButton.onClick.AddListener(() => SetChallengeTopScore(30));
                // load challenge scene
                challengeButton.onClick.AddListener(() => GameManager.instance.SceneToLoad(7));
                GameManager.instance.playingChallenge = 11;
                break;
            }
            case 12:
            {
                textmp.text = "Stone ravens: Kill 15 ravens. \n\n(Press To Play)";
                // set topscore
                challengeButton.onClick.RemoveAllListeners ();
                challengeButton.onClick.AddListener(() => SetChallengeTopScore(15));
                // load challenge scene
                challengeButton.onClick.AddListener(() => GameManager.instance.SceneToLoad(16));
                GameManager.instance.playingChallenge = 12;
                break;
            }
            case 13:
            {
                textmp.text = "Stuck bow: Kill 20 ravens. \n\n(Press To Play)";
                // set topscore
                challengeButton.onClick.RemoveAllListeners ();
                challengeButton.onClick.AddListener(() => SetChallengeTopScore(20));
                // load challenge scene
                challengeButton.onClick.AddListener(() => GameManager.instance.SceneToLoad(18));
                GameManager.instance.playingChallenge = 13;
                break;
            }
            case 14:
            {
                textmp.text = "Adrenaline: Kill 10 ravens. \n\n(Press To Play)";
                // set topscore
                challengeButton.onClick.RemoveAllListeners ();
                challengeButton.onClick.AddListener(() => SetChallengeTopScore(10));
                // load challenge scene
                challengeButton.onClick.AddListener(() => GameManager.instance.SceneToLoad(13));
                GameManager.instance.playingChallenge = 14;
                break;
            }
            case 15:
            {
                textmp.text = "Wrong game: Score 10 points. \n\n(Press To Play)";
                // set topscore
                challengeButton.onClick.RemoveAllListeners ();
                challengeButton.onClick.AddListener(() => SetChallengeTopScore(10));
                // load challenge scene
                challengeButton.onClick.AddListener(() => GameManager.instance.SceneToLoad(17));
                GameManager.instance.playingChallenge = 15;
                break;
            }
            case 16:
            {
                textmp.text = "God mode: Take 20 ravens to a better place. \n\n(Press To Play)";
                // set topscore
                challengeButton.onClick.RemoveAllListeners ();
                challengeButton.onClick.AddListener(() => SetChallengeTopScore(20));
                // load challenge scene
                challengeButton.onClick.AddListener(() => GameManager.instance.SceneToLoad(19));
                GameManager.instance.playingChallenge = 16;
                break;
            }
            case 17:
            {
                textmp.text = "Pigeons: Kill 20 mini ravens. \n\n(Press To Play)";
                // set topscore
                challengeButton.onClick.RemoveAllListeners ();
                challengeButton.onClick.AddListener(() => SetChallengeTopScore(20));
                // load challenge scene
                challengeButton.onClick.AddListener(() => GameManager.instance.SceneToLoad(15));
                GameManager.instance.playingChallenge = 17;
                break;
            }
            case 18:
            {
                textmp.text = "Tower in the woods 2: Kill 40 ravens. \n\n(Press To Play)";
                // set topscore
                challengeButton.onClick.RemoveAllListeners ();
                challengeButton.onClick.AddListener(() => SetChallengeTopScore(40));
                // load challenge scene
                challengeButton.onClick.AddListener(() => GameManager.instance.SceneToLoad(8));
                GameManager.instance.playingChallenge = 18;
                break;
            }
            case 19:
            {
                textmp.text = "Lazy arrows: Kill 12 ravens. \n\n(Press To Play)";
                // set topscore
                challengeButton.onClick.RemoveAllListeners ();
                challengeButton.onClick.AddListener(() => SetChallengeTopScore(12));
                // load challenge scene
                challengeButton.onClick.AddListener(() => GameManager.instance.SceneToLoad(11));
                GameManager.instance.playingChallenge = 19;
                break;
            }
            case 20:
            {
                textmp.text = "Mirror 2: Kill 40 ravens. \n\n(Press To Play)";
                // set topscore
                challengeButton.onClick.RemoveAllListeners ();
                challengeButton.onClick.AddListener(() => SetChallengeTopScore(40));
                // load challenge scene
                challengeButton.onClick.AddListener(() => GameManager.instance.SceneToLoad(7));
                GameManager.instance.playingChallenge = 20;
                break;
            }
            case 21:
            {
                textmp.text = "Stone ravens 2: Kill 30 ravens. \n\n(Press To Play)";
                // set topscore
                challengeButton.onClick.RemoveAllListeners ();
                challengeButton.onClick.AddListener(() => SetChallengeTopScore(30));
                // load challenge scene
                challengeButton.onClick.AddListener(() => GameManager.instance.SceneToLoad(16));
                GameManager.instance.playingChallenge = 21;
                break;
            }
            case 22:
            {
                textmp.text = "Earn your money: Kill the golden raven. \n\n(Press To Play)";
                // set topscore
                challengeButton.onClick.RemoveAllListeners ();
                // A target of 1 matches a challenge that ends after a single kill.
                challengeButton.onClick.AddListener(() => SetChallengeTopScore(1));
                // load challenge scene
                challengeButton.onClick.AddListener(() => GameManager.instance.SceneToLoad(9));
                GameManager.instance.playingChallenge = 22;
                break;
            }
            case 23:
            {
                textmp.text = "Adrenaline 2: Kill 18 ravens. \n\n(Press To Play)";
                // set topscore
                challengeButton.onClick.RemoveAllListeners ();
                challengeButton.onClick.AddListener(() => SetChallengeTopScore(18));
                // load challenge scene
                challengeButton.onClick.AddListener(() => GameManager.instance.SceneToLoad(13));
                GameManager.instance.playingChallenge = 23;
                break;
            }
            case 24:
            {
                textmp.text = "Lucky shot: Kill the raven. \n\n(Press To Play)";
                // set topscore
                challengeButton.onClick.RemoveAllListeners ();
                // Also a target of 1, for a one-raven challenge on its own scene.
                challengeButton.onClick.AddListener(() => SetChallengeTopScore(1));
                // load challenge scene
                challengeButton.onClick.AddListener(() => GameManager.instance.SceneToLoad(14));
                GameManager.instance.playingChallenge = 24;
                break;
            }
            case 25:
            {
                textmp.text = "Pirate: Kill 20 ravens. \n\n(Press To Play)";
                // set topscore
                challengeButton.onClick.RemoveAllListeners ();
                challengeButton.onClick.AddListener(() => SetChallengeTopScore(20));
                // load challenge scene
                challengeButton.onClick.AddListener(() => GameManager.instance.SceneToLoad(12));
                GameManager.instance.playingChallenge = 25;
                break;
            }
            case 26:
            {
                textmp.text = "No aim: Kill 20 ravens. \n\n(Press To Play)";
                // set topscore
                challengeButton.onClick.RemoveAllListeners ();
                challengeButton.onClick.AddListener(() => SetChallengeTopScore(20));
                // load challenge scene
                challengeButton.onClick.AddListener(() => GameManager.instance.SceneToLoad(10));
                GameManager.instance.playingChallenge = 26;
                break;
            }
            case 27:
            {
                textmp.text = "Pigeon 2: Kill 35 mini ravens. \n\n(Press To Play)";
                // set topscore
                challengeButton.onClick.RemoveAllListeners ();
                challengeButton.onClick.AddListener(() => SetChallengeTopScore(35));
                // load challenge scene
                challengeButton.onClick.AddListener(() => GameManager.instance.SceneToLoad(15));
                GameManager.instance.playingChallenge = 27;
                break;
            }
            case 28:
            {
                textmp.text = "Dont miss 4: Kill 100 ravens in a row without missing any arrow. \n\n(Press To Play)";
                // set topscore
                challengeButton.onClick.RemoveAllListeners ();
                challengeButton.onClick.AddListener(() => SetChallengeTopScore(100));
                // load challenge scene
                challengeButton.onClick.AddListener(() => GameManager.instance.SceneToLoad(4));
                GameManager.instance.playingChallenge = 28;
                break;
            }
            case 29:
            {
                textmp.text = "Get a job: Kill 999 ravens in a row without missing any arrow.\n\n(Press To Play or Really Get A Job)";
                // set topscore
                challengeButton.onClick.RemoveAllListeners ();
                // The largest target in the list, stored the same way as the others.
                challengeButton.onClick.AddListener(() => SetChallengeTopScore(999));
                // load challenge scene
                challengeButton.onClick.AddListener(() => GameManager.instance.SceneToLoad(4));
                GameManager.instance.playingChallenge = 29;
                break;
            }
            case 30:
            {
                // Replaces the number that Right or Left just wrote, which is why those methods
                // call ChangeDescription after setting the text. Stepping Left to 29 writes a real
                // number again.
                tmpnumber.text = "?";
                textmp.text = "??????\n??????\n??????";
                // load challenge scene
                challengeButton.onClick.RemoveAllListeners ();
                // Only the scene listener is added here, so this challenge leaves
                // GameManager.instance.topScore at whatever value it last held.
                challengeButton.onClick.AddListener(() => GameManager.instance.SceneToLoad(20));
                GameManager.instance.playingChallenge = 30;
                break;
            }
        }
    }
    #endregion

    #region  Challenge Setting
    /// <summary>
    /// Reached only through the button listeners added in ChangeDescription, so the target is
    /// written on a click and never while the player is just browsing.
    /// </summary>
    private void SetChallengeTopScore(int topScore)
    {
        GameManager.instance.topScore = topScore;
    }
    #endregion
}
