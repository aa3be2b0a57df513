using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Kept from scene to scene: holds the challenge being played and its goal, loads scenes and ends a game.
/// </summary>
public class GameManager : MonoBehaviour
{
    public static GameManager instance;

    public int playingChallenge;
    public int topScore;

    void Awake()
    {
        // singleton kept across scenes; the copy made when the menu loads again removes itself
        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else if (instance != this)
        {
            Destroy(gameObject);
        }
    }

    public void SceneToLoad(int index)
    {
        SceneManager.LoadScene(index);
    }

    public void GameOver()
    {
        // a game has been played: challenges unlock
        Persistence.instance.firstGame = false;
        Persistence.instance.SaveData();

        // the end screen is paused; callers show the panel
        Time.timeScale = 0f;
    }
}
