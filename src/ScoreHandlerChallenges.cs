/*
 * Counts points in a challenge and handles finishing it. Awake copies the playing and highest
 * playable challenge numbers, so GameManager and Persistence must already be set up. Start reads
 * the target score. When the score equals that target, the next challenge is unlocked and saved if
 * this was the newest one, challenge 29 also calls GetAJobEnd.instance.EndGame, and the success
 * panel opens.
 */
using UnityEngine;
using TMPro;

public class ScoreHandlerChallenges : MonoBehaviour
{
    public static ScoreHandlerChallenges instance;
    public TextMeshProUGUI scoreText;
    public int scoreCounter;
    private int topScore;
    int playingChallenge;
    int playableChallenge;

    private int ScoreTriggerHash = Animator.StringToHash("ScoreTrigger");
    private Animator anim;

    private void Awake()
    {
        if(instance == null)
        {
            instance = this;
        }

        anim = GetComponent<Animator>();

        playingChallenge = GameManager.instance.playingChallenge;
          
            playableChallenge = Persistence.instance.playableChallenge;
        
    }
    // Start is called before the first frame update
    void Start()
    {
        scoreText.text = "0";
        topScore = GameManager.instance.topScore;
    }

    public void ScoreInc()
    {
        anim.SetTrigger(ScoreTriggerHash);
        scoreCounter++;
        scoreText.text = scoreCounter.ToString();
        // The check uses equality, not >=, so the success steps run once, on the point that
        // reaches the target.
        if(scoreCounter == topScore)
        {
            if(playingChallenge == playableChallenge)
            {
                if(playableChallenge == 28)
                {
                    // Finishing 28 as the newest challenge moves the playable number to 30;
                    // finishing 29 leaves it unchanged and only saves.
                    Persistence.instance.playableChallenge += 2;
                    Persistence.instance.SaveData();
                }
                else if(playableChallenge == 29)
                {
                    Persistence.instance.SaveData();
                }
                else
                {
                    Persistence.instance.playableChallenge++;
                    Persistence.instance.SaveData();
                }
            }

            if(playingChallenge == 29)
            {
                GetAJobEnd.instance.EndGame();
            }

            PanelController.instance.SuccessPanelSwitch(true);
        }

    }
}
