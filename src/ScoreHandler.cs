/*
 * Keeps the shared score display. ScoreInc plays the score animation, adds one and shows the new
 * value, and at 999 pins the score there and calls ShitEnd.instance.EndGame.
 */
using UnityEngine;
using TMPro;

public class ScoreHandler : MonoBehaviour
{
    public static ScoreHandler instance;
    public TextMeshProUGUI scoreText;
    public int scoreCounter;

    private int ScoreTriggerHash = Animator.StringToHash("ScoreTrigger");
    private Animator anim;

    private void Awake()
    {
        // The first instance to wake becomes the shared one; any later copy is not registered.
        if(instance == null)
        {
            instance = this;
        }

        anim = GetComponent<Animator>();
    }
    // Start is called before the first frame update
    void Start()
    {
        scoreText.text = "0";
    }

    public void ScoreInc()
    {
        anim.SetTrigger(ScoreTriggerHash);
        scoreCounter++;
        scoreText.text = scoreCounter.ToString();
        if(scoreCounter >= 999)
        {
            scoreText.text = "999";
            scoreCounter = 999;
            ShitEnd.instance.EndGame();
        }

    }

}
