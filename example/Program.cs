/*
 * Drives one played session from start to end. Main fixes the screen size, the random seed and a
 * new save folder, and registers the scene builders. It then builds the menu and moves on only by
 * pressing buttons and stepping frames, printing what the scripts show at each stage. Scenes load
 * inside Engine.Step, so each press that changes scene is followed by frames before the new
 * scene's objects are looked up. WaitForRaven, Shoot and Hit play the player's and the physics
 * engine's part: they find a raven body in view, press and release a finger, and send the
 * collision message.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Object = UnityEngine.Object;
using UnityEngine.Advertisements;
using UnityEngine.UI;

/// <summary>
/// Does Unity's part for one played session: builds the scenes from the real scripts, steps frames, plays a
/// finger's input and delivers the hits the physics engine would, printing what the scripts show.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Screen.width = 1080;
        Screen.height = 1920;
        // A fixed seed makes the values scripts draw from UnityEngine.Random repeat from run to
        // run.
        UnityEngine.Random.InitState(7);
        // Must be set before the menu is built, because Persistence reads its save file from this
        // folder in Awake; an empty new folder holds no save file, so progress starts at its
        // defaults.
        Application.persistentDataPath = Directory.CreateTempSubdirectory("save-").FullName;
        Console.WriteLine("save folder: " + Application.persistentDataPath);
        // Must come before any scene change: Engine.Step looks the builder up by index when a load
        // is pending.
        Scenes.Register();

        Console.WriteLine("\n1. Menu");
        Engine.Build(Scenes.Menu);
        // Build has already run every Awake, but Start only runs on the next frame, so one step is
        // needed before reading anything a script sets in Start.
        Engine.Step();
        Say("challenges button interactable: " + Find<Button>("Challenges").interactable);

        Console.WriteLine("\n2. Play");
        Find<Button>("Play").Press();
        // A requested load is carried out at the end of a frame, and the new scene's Start calls
        // come on the frame after, hence two frames.
        Engine.Step(2);
        var board = Find<Billboard>("Billboard");
        Say("board: " + board.textBillboard.text.Replace("\n", " ") + " [" + board.textButton.text + "]  time scale " + Time.timeScale);
        board.nextButton.Press();
        Say("board: " + board.textBillboard.text.Replace("\n", " ") + " [" + board.textButton.text + "]");
        board.nextButton.Press();
        // Run(0.5f) steps ceil(0.5 × 60 − 0.001) = 30 frames.
        Engine.Run(0.5f);
        Say("board gone: " + (board == null) + ", time scale " + Time.timeScale);
        Engine.Run(3f);
        var raven = WaitForRaven(20f);
        var arrow = Shoot();
        Say("arrow fired: " + arrow.activeSelf + " at " + arrow.transform.position);
        Hit(raven, arrow);
        Say("raven down: " + !raven.activeInHierarchy + ", score " + ScoreHandler.instance.scoreText.text + ", smoke shown: " + Object.FindObjectsOfType<Animator>().Count(a => a.name == "Smoke"));
        // Capped at 60 seconds' worth of frames, about 3600 steps.
        for (float t = 0f; t < 60f && !PanelController.instance.gameOverPanel.activeSelf; t += Engine.frameTime)
            Engine.Step();
        Say("a raven escaped: game over panel " + PanelController.instance.gameOverPanel.activeSelf + ", banners " + Advertisement.Banner.shown + ", interstitials " + Advertisement.shown + ", time scale " + Time.timeScale);

        Console.WriteLine("\n3. Back to the menu and the first challenge");
        Find<Button>("Menu").Press();
        Engine.Step(2);
        Say("challenges button interactable: " + Find<Button>("Challenges").interactable);
        Find<Button>("Challenges").Press();
        var selector = ChallengeSelector.instance;
        Say("challenge " + selector.tmpnumber.text + ": " + selector.textmp.text.Replace("\n", " "));
        Find<Button>("Right").Press();
        Say("challenge " + selector.tmpnumber.text + " colour " + selector.tmpnumber.color + ", can be pressed: " + selector.challengeButton.interactable);
        Find<Button>("Left").Press();
        Say("challenge " + selector.tmpnumber.text + " colour " + selector.tmpnumber.color + ", can be pressed: " + selector.challengeButton.interactable);
        Find<Button>("Challenge").Press();
        Engine.Step(2);
        Say("challenge scene, goal " + GameManager.instance.topScore);
        Engine.Run(3f);
        // t grows by one frame time per pass, yet each pass steps several frames, so the cap
        // counts passes (about 7200), not seconds.
        for (float t = 0f; t < 120f && !PanelController.instance.successPanel.activeSelf; t += Engine.frameTime)
        {
            raven = WaitForRaven(10f);
            Hit(raven, Shoot());
        }
        Say("ravens down: " + ScoreHandlerChallenges.instance.scoreText.text + ", success panel " + PanelController.instance.successPanel.activeSelf + ", time scale " + Time.timeScale);
        Say("highest unlocked challenge: " + Persistence.instance.playableChallenge);
        foreach (var file in Directory.GetFiles(Application.persistentDataPath))
            Say("save file " + Path.GetFileName(file) + ": " + File.ReadAllText(file).Trim().Replace(Environment.NewLine, " | "));
    }

    static void Say(string line) => Console.WriteLine("   " + line);

    public static T Find<T>(string name) where T : Object
    {
        // First throws InvalidOperationException when no object has the name; when several have
        // it, the first one listed wins.
        return Object.FindObjectsOfType<T>().First(o => o.name == name);
    }

    // steps frames until an active raven's body is in the camera's view
    public static GameObject WaitForRaven(float seconds)
    {
        var cam = Object.FindObjectOfType<Camera>();
        // The check comes before each step, so a raven already in view returns without any frame
        // passing; otherwise this throws after about seconds × 60 steps.
        for (float t = 0f; t <= seconds; t += Engine.frameTime)
        {
            foreach (var body in Object.FindObjectsOfType<BoxCollider2D>())
            {
                var p = cam.WorldToScreenPoint(body.transform.position);
                // Layer 9 holds the arrows, which also carry a BoxCollider2D; raven bodies are on
                // layer 8. With the camera at size 1 on 1080×1920, a body at (0.3, 0.5) maps to
                // screen (828, 1440), which is inside.
                if (body.gameObject.layer != 9 && p.x > 0f && p.x < Screen.width && p.y > 0f && p.y < Screen.height)
                    return body.gameObject;
            }
            Engine.Step();
        }
        throw new TimeoutException("no raven came into view");
    }

    // a finger holds under the tower and lets go; returns the arrow the pool hands out
    public static GameObject Shoot(float x = 700f, float y = 200f)
    {
        var arrow = PoolScriptSingle.current.GetPooledObject();
        // Two frames: the first sees GetMouseButtonDown (held now, not held last frame), the
        // second GetMouseButtonUp. The default point (700, 200) is about world (0.17, −0.79),
        // below the shooter at y −0.4.
        Input.SetMouse(x, y, true);
        Engine.Step();
        Input.SetMouse(x, y, false);
        Engine.Step();
        return arrow;
    }

    // what the physics engine sends when an arrow reaches a raven
    public static void Hit(GameObject body, GameObject arrow)
    {
        // The arrow goes in as the collision's other object; the step after lets the scripts act
        // on the hit.
        body.SendMessage("OnCollisionEnter2D", new Collision2D(arrow));
        Engine.Step();
    }
}
