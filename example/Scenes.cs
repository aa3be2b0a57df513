/*
 * Builds each scene the example visits as plain objects with the game's scripts attached and their
 * scene fields filled in, and registers the game builders under the build indices that are loaded.
 * Every builder runs inside Engine.Build, so each field set here is in place before any Awake.
 * Objects that are copied at run time are made into templates with Engine.Prefab, which takes them
 * out of the world so that their own scripts never run. Game(true) builds the challenge scene: it
 * leaves out the billboard and the ending object, and it uses the challenge versions of the score
 * and visibility scripts.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The scenes the example visits, built from the game's real scripts as the Unity editor's scenes would be:
/// objects, the fields the scene gives the scripts, and the buttons' listeners.
/// </summary>
public static class Scenes
{
    // flight paths crossing the view from outside it: 0-1 left to right, 2-3 right to left, 4 for green
    static readonly float[][] paths =
    {
        new[] { -1f, 0.7f, 0f, 0.5f, 1f, 0.7f },
        new[] { -1f, 0.2f, 0f, 0.4f, 1f, 0.2f },
        new[] { 1f, 0.6f, 0f, 0.8f, -1f, 0.6f },
        new[] { 1f, 0.3f, 0f, 0.1f, -1f, 0.3f },
        new[] { -1f, 0.9f, 1f, 0.9f },
    };

    public static void Register()
    {
        // Indices 0, 1 and 3 only; no builder is registered for 2, so loading it would throw in
        // Engine.Step.
        Engine.RegisterScene(0, Menu);
        Engine.RegisterScene(1, () => Game(false));
        Engine.RegisterScene(3, () => Game(true));
    }

    public static GameObject Obj(string name, GameObject parent = null, float x = 0f, float y = 0f)
    {
        var go = new GameObject(name);
        // The parent is set before the position, so x and y are world coordinates even under a
        // moved parent.
        if (parent != null)
            go.transform.parent = parent.transform;
        go.transform.position = new Vector3(x, y, 0f);
        return go;
    }

    public static T Make<T>(string name, GameObject parent = null) where T : Component, new()
    {
        return Obj(name, parent).AddComponent<T>();
    }

    public static void Menu()
    {
        // Each menu load makes new managers. The ones kept from the first load stay, and the Awake
        // of each of these three classes destroys the newer copy.
        Managers();
        Make<TimeController>("Time");
        Make<Button>("Play").onClick.AddListener(() => GameManager.instance.SceneToLoad(1));
        var challenges = Make<Button>("Challenges");
        challenges.gameObject.AddComponent<ChallengesLock>().challengesButton = challenges;
        var panel = Obj("Challenges panel");
        var selector = panel.AddComponent<ChallengeSelector>();
        selector.enabledColorReference = Color.white;
        selector.disabledColorReference = new Color(0.5f, 0.5f, 0.5f);
        selector.textmp = Make<TextMeshProUGUI>("Goal", panel);
        selector.tmpnumber = Make<TextMeshProUGUI>("Number", panel);
        selector.challengeButton = Make<Button>("Challenge", panel);
        Make<Button>("Left", panel).onClick.AddListener(selector.Left);
        Make<Button>("Right", panel).onClick.AddListener(selector.Right);
        // The panel is inactive while building, so Build does not wake the selector. Its Awake and
        // OnEnable come when the Challenges button activates the panel.
        panel.SetActive(false);
        challenges.onClick.AddListener(() => panel.SetActive(true));
    }

    public static void Managers()
    {
        Make<GameManager>("GameManager");
        Make<Persistence>("Persistence");
        Make<AdsManager>("AdsManager");
    }

    // scene 1, the main game, or scene 3, the first challenge's
    public static void Game(bool challenge)
    {
        var cam = MainCamera();
        Make<TimeController>("Time");
        if (!challenge)
            Board();
        var holder = Obj("Aim holder");
        // The holder is the root that the ending object later receives as pointArrowHolder; the
        // shooter sits 0.4 below its origin.
        var shooter = Obj("Shooter", holder, 0f, -0.4f);
        shooter.AddComponent<AudioSource>().clip = new AudioClip();
        var fire = shooter.AddComponent<Fire>();
        fire.mainCamera = cam;
        fire.pointArrowPrefab = Obj("Aim marker", shooter);
        // The return value is not kept; Program reaches this pool through
        // PoolScriptSingle.current.
        Arrows();
        var blue = Make<PoolRavenBlue>("Blue ravens");
        // Each colour has its own template, and the challenge flag switches which visibility
        // script the template carries.
        blue.objectToPool = Raven(challenge, false, false);
        blue.expandable = true;
        var red = Make<PoolRavenRed>("Red ravens");
        red.objectToPool = Raven(challenge, true, false);
        red.expandable = true;
        var green = Make<PoolRavenGreen>("Green ravens");
        green.objectToPool = Raven(challenge, false, true);
        green.expandable = true;
        Smoke();
        var flights = Flights();
        var score = Obj("Score");
        score.AddComponent<Animator>();
        var text = Make<TextMeshProUGUI>("Score text", score);
        if (challenge)
            score.AddComponent<ScoreHandlerChallenges>().scoreText = text;
        else
            score.AddComponent<ScoreHandler>().scoreText = text;
        Fade();
        Panels();
        // The challenge scene ends here, without the ending object and its references.
        if (challenge)
            return;
        var end = Make<ShitEnd>("Ending");
        end.bluePool = blue.gameObject;
        end.redPool = red.gameObject;
        end.greenPool = green.gameObject;
        end.flightController = flights.gameObject;
        end.pointArrowHolder = holder;
        end.shitRaven = Obj("Raven on the tower");
        // The raven on the tower and the drop start inactive.
        end.shitRaven.SetActive(false);
        end.shit = Obj("Drop");
        end.shit.SetActive(false);
        end.fart = end.gameObject.AddComponent<AudioSource>();
    }

    public static Camera MainCamera()
    {
        var cam = Make<Camera>("Main Camera");
        // Size 1 makes the view 2 units high and 1.125 wide on 1080×1920. The camera sits at z
        // −10, facing the z = 0 plane where every object here is placed.
        cam.orthographicSize = 1f;
        cam.transform.position = new Vector3(0f, 0f, -10f);
        return cam;
    }

    static void Board()
    {
        var board = Obj("Billboard");
        var billboard = board.AddComponent<Billboard>();
        billboard.textBillboard = Make<TextMeshPro>("Text", board);
        billboard.textButton = Make<TextMeshPro>("Button text", board);
        billboard.nextButton = Make<Button>("Next", board);
        billboard.clickSound = board.AddComponent<AudioSource>();
    }

    public static PoolScriptSingle Arrows()
    {
        var arrow = Obj("Arrow");
        // Layer 9 is how WaitForRaven tells arrows from raven bodies, which both carry
        // BoxCollider2D.
        arrow.layer = 9;
        arrow.AddComponent<BoxCollider2D>();
        var pool = Make<PoolScriptSingle>("Arrows");
        pool.objectToPool = Engine.Prefab(arrow);
        return pool;
    }

    // a raven prefab: a root that flies, with a body that is drawn, seen and hit
    static GameObject Raven(bool challenge, bool red, bool green)
    {
        var root = Obj(red ? "Red raven" : green ? "Green raven" : "Blue raven");
        var body = Body(root);
        // Flight goes on the root, while drawing and hits go on the Body child. spriteRenderer
        // points inside the same tree, so Engine.Clone aims each copy at its own body.
        var flight = root.AddComponent<RavenFlight>();
        flight.isBlueRaven = !red && !green;
        flight.isRedRaven = red;
        flight.isGreenRaven = green;
        flight.spriteRenderer = body.GetComponent<SpriteRenderer>();
        if (challenge)
        {
            body.AddComponent<RavenVisibilityChallenges>().isRed = red;
        }
        else
        {
            var visibility = body.AddComponent<RavenVisibility>();
            visibility.isRed = red;
            visibility.isGreen = green;
        }
        return Engine.Prefab(root);
    }

    /// <summary>
    /// Defaults to layer 8, the raven bodies' layer.
    /// </summary>
    public static GameObject Body(GameObject raven, int layer = 8)
    {
        var body = Obj("Body", raven);
        body.layer = layer;
        body.AddComponent<SpriteRenderer>();
        body.AddComponent<BoxCollider2D>();
        return body;
    }

    public static PoolSmoke Smoke()
    {
        var smoke = Obj("Smoke");
        // OnSmokeEnd runs when Animator.ExitState ends the smoke's state.
        smoke.AddComponent<Animator>().behaviours.Add(new OnSmokeEnd());
        var pool = Make<PoolSmoke>("Smoke pool");
        pool.objectToPool = Engine.Prefab(smoke);
        pool.expandable = true;
        return pool;
    }

    public static FlightPath[] Paths()
    {
        var flights = new FlightPath[paths.Length];
        for (int i = 0; i < paths.Length; i++)
        {
            flights[i] = Make<FlightPath>("Path " + i);
            // Two numbers per point, so Length / 2 points: row 0 gives (−1, 0.7), (0, 0.5) and (1,
            // 0.7), each made a child of its path.
            flights[i].pathSequence = new Transform[paths[i].Length / 2];
            for (int j = 0; j < paths[i].Length / 2; j++)
                flights[i].pathSequence[j] = Obj("Point", flights[i].gameObject, paths[i][2 * j], paths[i][2 * j + 1]).transform;
        }
        return flights;
    }

    static FlightControl Flights()
    {
        var control = Make<FlightControl>("Flight control");
        control.Flights = Paths();
        control.getReady = Obj("Get ready");
        return control;
    }

    public static FadeToNight Fade()
    {
        var fade = Make<FadeToNight>("Day and night");
        fade.bush = Make<SpriteRenderer>("Bush");
        fade.scoreboard = Make<SpriteRenderer>("Scoreboard");
        fade.sky = Make<SpriteRenderer>("Sky");
        return fade;
    }

    public static PanelController Panels()
    {
        var panels = Make<PanelController>("Panels");
        panels.gameOverPanel = Panel("Game over", panels.gameObject);
        panels.successPanel = Panel("Success", panels.gameObject);
        return panels;
    }

    static GameObject Panel(string name, GameObject parent)
    {
        var panel = Obj(name, parent);
        // Both panels start inactive, and each holds a Menu button that loads scene 0.
        Make<Button>("Menu", panel).onClick.AddListener(() => GameManager.instance.SceneToLoad(0));
        panel.SetActive(false);
        return panel;
    }
}
