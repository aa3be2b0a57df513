using System.IO;
using UnityEngine;

/// <summary>
/// Kept from scene to scene: the player's progress, read from the save file on start and written by SaveData.
/// </summary>
public class Persistence : MonoBehaviour
{
    public static Persistence instance;

    public bool firstGame = true;
    public int playableChallenge = 1;
    public int bfscore;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
            LoadData();
        }
        else if (instance != this)
        {
            Destroy(gameObject);
        }
    }

    string SavePath()
    {
        return Path.Combine(Application.persistentDataPath, "save.txt");
    }

    // one value a line: firstGame, playableChallenge, bfscore
    public void SaveData()
    {
        File.WriteAllLines(SavePath(), new string[] { firstGame.ToString(), playableChallenge.ToString(), bfscore.ToString() });
    }

    void LoadData()
    {
        if (File.Exists(SavePath()))
        {
            string[] lines = File.ReadAllLines(SavePath());
            firstGame = bool.Parse(lines[0]);
            playableChallenge = int.Parse(lines[1]);
            bfscore = int.Parse(lines[2]);
        }
    }
}
