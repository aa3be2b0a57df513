using System;
using System.IO;
using System.Linq;
using TMPro;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

// the stand-in is one static world
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts on a fresh world with the example's scenes registered and an empty save folder.
/// </summary>
public abstract class GameTest
{
    protected GameTest()
    {
        NewWorld();
    }

    protected static void NewWorld()
    {
        Engine.Reset();
        Screen.width = 1080;
        Screen.height = 1920;
        Application.persistentDataPath = Directory.CreateTempSubdirectory("save-").FullName;
        UnityEngine.Random.InitState(1);
        Scenes.Register();
    }

    protected static string SaveFile() => File.ReadAllText(Directory.GetFiles(Application.persistentDataPath)[0]);

    protected static GameObject[] Active<T>(Func<T, bool> which = null) where T : Component
    {
        return Object.FindObjectsOfType<T>().Where(which ?? (c => true)).Select(c => c.gameObject).ToArray();
    }

    // the body of a raven from a pool, by its visibility script T
    protected static GameObject Body<T>(GameObject raven) where T : Component
    {
        return Active<T>(v => v.transform.parent == raven.transform)[0];
    }

    // the one smoke showing
    protected static GameObject Smoke() => Active<Animator>(a => a.name == "Smoke").Single();

    protected static GameObject Arrow()
    {
        var arrow = PoolScriptSingle.current.GetPooledObject();
        arrow.SetActive(true);
        return arrow;
    }

    // a raven in the scene, at the given place: its body, with the visibility script T
    protected static T Raven<T>(float x = 0f, float y = 0.5f, int layer = 8) where T : MonoBehaviour, new()
    {
        var raven = Scenes.Obj("Raven", null, x, y);
        return Scenes.Body(raven, layer).AddComponent<T>();
    }

    // from the menu, as ChallengeSelector leaves it: the challenge played, its goal and the highest unlocked one
    protected static void Challenge(int scene, int playing, int playable, int goal)
    {
        Engine.Build(Scenes.Menu);
        Engine.Step();
        GameManager.instance.playingChallenge = playing;
        GameManager.instance.topScore = goal;
        Persistence.instance.playableChallenge = playable;
        GameManager.instance.SceneToLoad(scene);
        Engine.Step(2);
    }

    // the parts every challenge scene has, with TScore to count the points on its text
    protected static TScore ChallengeParts<TScore>(out TextMeshProUGUI text) where TScore : MonoBehaviour, new()
    {
        Scenes.MainCamera();
        Scenes.Make<TimeController>("Time");
        Scenes.Arrows();
        Scenes.Smoke();
        Scenes.Panels();
        Scenes.Fade();
        var score = Scenes.Obj("Score");
        score.AddComponent<Animator>();
        text = Scenes.Make<TextMeshProUGUI>("Score text", score);
        return score.AddComponent<TScore>();
    }
}
