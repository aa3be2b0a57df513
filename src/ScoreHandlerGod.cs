/*
 * Scores clicked ravens: each ScoreInc plays the animation and the AudioSource and shows the new
 * count. Reaching GameManager's topScore exactly opens the success panel. If the challenge being
 * played is the newest playable one, it also unlocks the next challenge and saves.
 */
using UnityEngine;
using TMPro;

public class ScoreHandlerGod : MonoBehaviour
{
    public static ScoreHandlerGod instance;
    public TextMeshProUGUI scoreText;
    public AudioSource aud;
    private int scoreCounter;
    private int topScore;
    private int playingChallenge;
    private int playableChallenge;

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
        // Both challenge numbers are copied once here, so ScoreInc does not see changes made to
        // Persistence after Awake.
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
        aud.Play();
        if(scoreCounter == topScore)
        {
                if(playingChallenge == playableChallenge)
                {
                            Persistence.instance.playableChallenge++;
                            Persistence.instance.SaveData();
                }
                PanelController.instance.SuccessPanelSwitch(true);
        }

    }
}
