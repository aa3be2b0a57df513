/*
 * Shows a score that starts at "0" and goes up by one on each ScoreInc call. Reaching 999 shows
 * smileFace, stores and saves 999 as bfscore, and freezes the game through Time.timeScale.
 */
using UnityEngine;
using TMPro;

public class ScoreHandlerFlappy : MonoBehaviour
{
    public static ScoreHandlerFlappy instance = null;

    public TextMeshProUGUI scoreText;
    public int scoreCounter;
    public GameObject smileFace;

    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

    void Start()
    {
        scoreText.text = "0";
    }

    public void ScoreInc()
    {
        scoreCounter++;
        scoreText.text = scoreCounter.ToString();

        if (scoreCounter >= 999)
        {
            smileFace.SetActive(true);
            Persistence.instance.bfscore = 999;
            Persistence.instance.SaveData();
            Time.timeScale = 0f;
        }
    }
}
