using System.IO;
using UnityEngine;
using Xunit;

// the stand-in is one static world
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts on a fresh world with the example's scenes registered and an empty save folder.
/// </summary>
public abstract class GameTest
{
    protected GameTest()
    {
        Engine.Reset();
        Screen.width = 1080;
        Screen.height = 1920;
        Application.persistentDataPath = Directory.CreateTempSubdirectory("save-").FullName;
        Random.InitState(1);
        Scenes.Register();
    }

    protected static string SaveFile() => File.ReadAllText(Directory.GetFiles(Application.persistentDataPath)[0]);
}
