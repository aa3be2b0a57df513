/*
 * Tests for the challenge scenes and the flappy mode, run on the simulated engine host. Most tests
 * register a builder under a scene build index with Engine.RegisterScene and start it with
 * Challenge; the last two build their objects directly with Engine.Build. Each test then moves
 * time with Engine.Step and Engine.Run and delivers touches, collisions and clicks through
 * Input.SetMouse, SendMessage and Program.Hit. They check panels, score text, unlocked progress,
 * the save file, the ad count and Time.timeScale. Locals captured by a builder lambda are assigned
 * only when the scene is built, so they are read after Challenge or Build returns.
 */
using System.IO;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>
/// The challenges and the flappy mode.
/// </summary>
public class ChallengeTests : GameTest
{
    // records whether culling was inverted when the camera's messages reached it
    class CullingProbe : MonoBehaviour
    {
        /// <summary>
        /// Each flag holds GL.invertCulling as it was when that camera message reached this
        /// component.
        /// </summary>
        public bool atPreCull, atPreRender;
        void OnPreCull() { atPreCull = GL.invertCulling; }
        void OnPreRender() { atPreRender = GL.invertCulling; }
    }

    /// <summary>
    /// Takes a raven from the blue pool, switches it on and hits its body with a fresh arrow, so
    /// each call is one kill toward the challenge goal.
    /// </summary>
    static void Kill()
    {
        var raven = PoolRavenBlue.current.GetPooledObject();
        raven.SetActive(true);
        Program.Hit(Body<RavenVisibilityChallenges>(raven), Arrow());
    }

    /// <summary>
    /// Places the raven root, the parent of the body component, at height 0.5, then runs one frame
    /// so the scripts see the new position before the test checks anything.
    /// </summary>
    static void Move(Component body, float x)
    {
        body.transform.parent.position = new Vector3(x, 0.5f, 0f);
        Engine.Step();
    }

    /// <summary>
    /// One prefab shape serves both roles: the golden copy has its flight not marked blue and its
    /// body marked golden, and the pool's copy is the other way round.
    /// </summary>
    static GameObject GoldenRaven(bool golden)
    {
        var root = Scenes.Obj("Raven");
        root.AddComponent<RavenFlightGolden>().isBlueRaven = !golden;
        Scenes.Body(root, golden ? 10 : 8).AddComponent<RavenVisibilityGolden>().isGolden = golden;
        return Engine.Prefab(root);
    }

    [Fact]
    public void ReachingTheGoalWinsAndUnlocksTheNext()
    {
        // The success panel waits for three kills here, matching the 3 passed last; the win pauses
        // the game and unlocks and saves challenge 6.
        Challenge(3, 5, 5, 3);
        Kill();
        Kill();
        Assert.False(PanelController.instance.successPanel.activeSelf);
        Kill();
        Assert.True(PanelController.instance.successPanel.activeSelf);
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal(6, Persistence.instance.playableChallenge);
        Assert.Contains("6", SaveFile());
        // A fourth kill after the win; by this point exactly one ad has been shown.
        Kill();
        Assert.Equal(1, Advertisement.shown);

        // (playing, highest unlocked) -> highest unlocked after the win, and whether it was saved
        foreach (var (playing, playable, unlocked, saved) in new[] { (28, 28, 30, true), (3, 5, 5, false) })
        {
            // The second case expects no file, so each fresh world also starts with an empty data
            // folder. Winning 28 unlocks 30, while replaying 3 with 5 already open changes nothing
            // and writes nothing.
            NewWorld();
            Challenge(3, playing, playable, 1);
            Kill();
            Assert.True(PanelController.instance.successPanel.activeSelf);
            Assert.Equal(unlocked, Persistence.instance.playableChallenge);
            Assert.Equal(saved, Directory.GetFiles(Application.persistentDataPath).Length == 1);
        }
    }

    [Fact]
    public void WinningChallenge29GetsAJob()
    {
        GetAJobEnd job = null;
        TmproFixJob board = null;
        // Scene 4 is the full game scene plus the job ending, wired to the pools, flight control
        // and aim holder that the scene already built.
        Engine.RegisterScene(4, () =>
        {
            Scenes.Game(true);
            job = Scenes.Make<GetAJobEnd>("Get a job");
            job.bluePool = Program.Find<PoolRavenBlue>("Blue ravens").gameObject;
            job.redPool = Program.Find<PoolRavenRed>("Red ravens").gameObject;
            job.flightController = Program.Find<FlightControl>("Flight control").gameObject;
            job.pointArrowHolder = Program.Find<Transform>("Aim holder").gameObject;
            job.jobCanvas = Scenes.Obj("Job board");
            board = job.jobCanvas.AddComponent<TmproFixJob>();
            board.rndr = job.jobCanvas.AddComponent<Renderer>();
            board.tmpro = Scenes.Make<TextMeshPro>("Text", job.jobCanvas);
            board.spriterndr = Scenes.Make<SpriteRenderer>("Sprite", job.jobCanvas);
            // The board starts off so the test can see the win switch it on.
            job.jobCanvas.SetActive(false);
        });
        Challenge(4, 29, 29, 1);
        Kill();
        // Winning challenge 29 hides play objects and shows the board, but the unlocked challenge
        // stays at 29 and is still saved.
        Assert.All(new[] { job.bluePool, job.redPool, job.flightController, job.pointArrowHolder }, go => Assert.False(go.activeSelf));
        Assert.True(job.jobCanvas.activeSelf);
        Assert.True(PanelController.instance.successPanel.activeSelf);
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal(29, Persistence.instance.playableChallenge);
        Assert.Contains("29", SaveFile());

        // the board blinks every real second while paused
        Color red = new Color32(179, 54, 54, 255), white = new Color32(237, 237, 237, 255);
        // Both sides go through the same Color32 to Color conversion. Before any blink the text is
        // red and the sprite white.
        Assert.Equal((red, white), (board.tmpro.color, board.spriterndr.color));
        // Just over one second of running, which is one blink while timeScale is 0, swaps the two
        // colours.
        Engine.Run(1.05f);
        Assert.Equal((white, red), (board.tmpro.color, board.spriterndr.color));

        // the day/night cycle has stopped: with time running again the day never fades
        Time.timeScale = 1f;
        Engine.Run(6f);
        // After six seconds of running time the sky's alpha is still exactly 1.
        Assert.Equal(1f, FadeToNight.instance.sky.color.a);
    }

    [Fact]
    public void MirrorFlipsTheViewTheAimAndTheLosingEdges()
    {
        MirrorFire fire = null;
        CullingProbe probe = null;
        RavenVisibilityMirror red = null, blue = null;
        Engine.RegisterScene(7, () =>
        {
            // Scene 7 adds the mirror camera and a probe to the main camera, a mirror bow with its
            // aim marker, and one red and one blue raven.
            ChallengeParts<ScoreHandlerChallenges>(out var text).scoreText = text;
            var cam = Program.Find<Camera>("Main Camera");
            cam.gameObject.AddComponent<MirrorCamera>().mainCamera = cam;
            probe = cam.gameObject.AddComponent<CullingProbe>();
            var shooter = Scenes.Obj("Shooter", null, 0f, -0.4f);
            shooter.AddComponent<AudioSource>();
            fire = shooter.AddComponent<MirrorFire>();
            fire.mainCamera = cam;
            fire.pointArrowPrefab = Scenes.Obj("Aim marker", shooter);
            red = Raven<RavenVisibilityMirror>();
            red.isRed = true;
            blue = Raven<RavenVisibilityMirror>();
        });
        Challenge(7, 11, 11, 30);
        var cam = fire.mainCamera;
        // A point right of world centre lands in the left half of the screen, so the view is
        // flipped horizontally.
        Assert.True(cam.WorldToScreenPoint(new Vector3(0.3f, 0f, 0f)).x < Screen.width / 2f);
        // Culling is inverted between the pre-cull and pre-render messages and is off again once
        // the frame is done.
        Assert.False(probe.atPreCull);
        Assert.True(probe.atPreRender);
        Assert.False(GL.invertCulling);

        // the angle is not negated
        Engine.Run(3f);
        Input.SetMouse(700f, 200f, true);
        Engine.Step();
        // The touch point in world space relative to the bow; the flipped view puts it to the
        // left.
        Vector3 finger = cam.ScreenToWorldPoint(Input.mousePosition) - fire.transform.position;
        Assert.True(finger.x < 0f);
        // The expected angle is compared to two decimals. Since -finger.x is positive, Atan2 gives
        // a value between 0 and 180, which lies in the same range as eulerAngles.z.
        Assert.Equal(Mathf.Atan2(-finger.x, -finger.y) * Mathf.Rad2Deg, fire.transform.rotation.eulerAngles.z, 2);

        // on screen: red loses past the right edge (world left), blue past the left edge (world right)
        Move(red, 0.9f);
        Move(blue, -0.9f);
        Assert.Equal(0, Advertisement.shown);
        // Each raven is brought back to the middle before it crosses its losing edge; each such
        // crossing adds one ad, and after the second the game-over panel is up.
        Move(red, 0f);
        Move(red, -0.9f);
        Assert.Equal(1, Advertisement.shown);
        Move(blue, 0f);
        Move(blue, 0.9f);
        Assert.Equal(2, Advertisement.shown);
        Assert.True(PanelController.instance.gameOverPanel.activeSelf);
    }

    [Fact]
    public void StoneRavensTakeTwoHits()
    {
        RavenVisibilityStone stone = null;
        Engine.RegisterScene(16, () =>
        {
            ChallengeParts<ScoreHandlerChallenges>(out var text).scoreText = text;
            stone = Raven<RavenVisibilityStone>();
        });
        Challenge(16, 12, 12, 15);
        var raven = stone.transform.parent.gameObject;
        var arrow = Arrow();
        // The first hit leaves the raven up and puts the smoke at the arrow, not at the raven.
        arrow.transform.position = new Vector3(0.2f, 0.1f, 0f);
        Program.Hit(stone.gameObject, arrow);
        Assert.True(raven.activeSelf);
        Assert.Equal(arrow.transform.position, Smoke().transform.position);
        // The smoke animation is ended before the next hit.
        Smoke().GetComponent<Animator>().ExitState();
        Program.Hit(stone.gameObject, Arrow());
        Assert.False(raven.activeSelf);
        Assert.Equal("1", ScoreHandlerChallenges.instance.scoreText.text);

        // out of view, the hits are forgotten
        raven.SetActive(true);
        // One hit in view, then a trip out of view and back; the next hit counts as a first hit
        // again, so the raven needs two more.
        Move(stone, 0f);
        Program.Hit(stone.gameObject, Arrow());
        Move(stone, -0.9f);
        Move(stone, 0f);
        Program.Hit(stone.gameObject, Arrow());
        Assert.True(raven.activeSelf);
        Program.Hit(stone.gameObject, Arrow());
        Assert.False(raven.activeSelf);
    }

    [Fact]
    public void WrongGameScoresEscapesAndLosesOnHits()
    {
        RavenVisibilityWrong escaping = null, hit = null;
        Engine.RegisterScene(17, () =>
        {
            ChallengeParts<ScoreHandlerChallenges>(out var text).scoreText = text;
            escaping = Raven<RavenVisibilityWrong>();
            hit = Raven<RavenVisibilityWrong>();
            hit.isRed = true;
        });
        Challenge(17, 15, 15, 10);
        // A raven that escapes past the edge scores a point and is switched off.
        Move(escaping, 0.9f);
        Assert.Equal("1", ScoreHandlerChallenges.instance.scoreText.text);
        Assert.False(escaping.transform.parent.gameObject.activeSelf);

        var arrow = Arrow();
        // Hitting the red raven switches off both arrow and raven, puts smoke at the raven root,
        // ends the game and pauses it.
        Program.Hit(hit.gameObject, arrow);
        Assert.False(arrow.activeSelf);
        Assert.False(hit.transform.parent.gameObject.activeSelf);
        Assert.Equal(hit.transform.parent.position, Smoke().transform.position);
        Assert.True(PanelController.instance.gameOverPanel.activeSelf);
        Assert.Equal(0f, Time.timeScale);
    }

    [Fact]
    public void GoldenRavenComesTwelfthAndTakesThreeHits()
    {
        Engine.RegisterScene(9, () =>
        {
            ChallengeParts<ScoreHandlerChallenges>(out var text).scoreText = text;
            // The short blue repeat and the late red start are set before the scene starts; the
            // blue pool is expandable, so the twelve ravens of this test can be out together.
            var control = Scenes.Make<FlightControlGolden>("Flight control");
            control.Flights = Scenes.Paths();
            control.getReady = Scenes.Obj("Get ready");
            control.invokeRepeatBlue = 0.1f;
            control.invokeStartRed = 100f;
            control.goldenRaven = GoldenRaven(true);
            var pool = Scenes.Make<PoolRavenBlue>("Blue ravens");
            pool.objectToPool = GoldenRaven(false);
            pool.expandable = true;
        });
        Challenge(9, 22, 22, 1);
        // Steps frame by frame until the golden raven is out.
        while (Active<RavenVisibilityGolden>(v => v.isGolden).Length == 0)
            Engine.Step();
        // The count of active ravens includes the golden one, so 11 others came before it and it
        // is the twelfth.
        Assert.Equal(11, Active<RavenVisibilityGolden>().Length - 1);
        var golden = Active<RavenVisibilityGolden>(v => v.isGolden)[0];
        Assert.Equal(FlightControlGolden.instance.Flights[4].pathSequence[0].position, golden.transform.position);
        // in a wider view its path ends in sight, and it stays at the last point
        Object.FindObjectOfType<Camera>().orthographicSize = 2f;
        golden.transform.parent.GetComponent<RavenFlightGolden>().ravenSpeed = 100f;
        Engine.Step(3);
        Assert.Equal(FlightControlGolden.instance.Flights[4].pathSequence[^1].position, golden.transform.position);

        var raven = Active<RavenVisibilityGolden>(v => !v.isGolden)[0];
        // Hitting an ordinary raven here switches it off but leaves the score at 0.
        Program.Hit(raven, Arrow());
        Assert.False(raven.activeInHierarchy);
        Assert.Equal("0", ScoreHandlerChallenges.instance.scoreText.text);
        Smoke().GetComponent<Animator>().ExitState();

        // The first two golden hits leave it flying and put the smoke at each arrow's position,
        // 0.1 and then 0.2 along x; the third downs it, scores 1 and meets the goal of 1.
        for (int hit = 1; hit <= 2; hit++)
        {
            var arrow = Arrow();
            arrow.transform.position = new Vector3(0.1f * hit, 0f, 0f);
            Program.Hit(golden, arrow);
            Assert.True(golden.activeInHierarchy);
            Assert.Equal(arrow.transform.position, Smoke().transform.position);
            Smoke().GetComponent<Animator>().ExitState();
        }
        Program.Hit(golden, Arrow());
        Assert.False(golden.activeInHierarchy);
        Assert.Equal("1", ScoreHandlerChallenges.instance.scoreText.text);
        Assert.True(PanelController.instance.successPanel.activeSelf);
    }

    [Fact]
    public void LuckyShotSendsOneRavenAfterSixSeconds()
    {
        Engine.RegisterScene(14, () =>
        {
            ChallengeParts<ScoreHandlerChallenges>(out var text).scoreText = text;
            var control = Scenes.Make<FlightControlLucky>("Flight control");
            control.Flights = Scenes.Paths();
            control.getReady = Scenes.Obj("Get ready");
            var raven = Scenes.Obj("Raven");
            raven.AddComponent<RavenFlightLucky>();
            Scenes.Body(raven).AddComponent<RavenVisibilityChallenges>();
            Scenes.Make<PoolRavenBlue>("Blue ravens").objectToPool = Engine.Prefab(raven);
        });
        Challenge(14, 24, 24, 1);
        // No raven in the first 5.9 seconds; stepping then brings exactly one, starting at the
        // first point of one of the first four flights.
        Engine.Run(5.9f);
        Assert.Empty(Active<RavenFlightLucky>());
        while (Active<RavenFlightLucky>().Length == 0)
            Engine.Step();
        var paths = FlightControlLucky.instance.Flights.Take(4).Select(f => f.pathSequence[0].position);
        Assert.Contains(Active<RavenFlightLucky>().Single().transform.position, paths);
        // Half a second later it is still the only one.
        Engine.Run(0.5f);
        Assert.Single(Active<RavenFlightLucky>());
        // in a wider view it ends its path in sight and stays there
        Object.FindObjectOfType<Camera>().orthographicSize = 2f;
        Engine.Run(1.5f);
        Assert.Contains(Active<RavenFlightLucky>().Single().transform.position, FlightControlLucky.instance.Flights.Select(f => f.pathSequence[^1].position));
    }

    [Fact]
    public void GodModeDownsRavensByClicks()
    {
        RavenVisibilityGod raven = null;
        Engine.RegisterScene(19, () =>
        {
            var score = ChallengeParts<ScoreHandlerGod>(out var text);
            score.scoreText = text;
            score.aud = score.gameObject.AddComponent<AudioSource>();
            raven = Raven<RavenVisibilityGod>();
        });
        Challenge(19, 16, 16, 1);
        // A click reaches the body as an OnMouseDown message; the raven root goes off, the score
        // and sound fire once, smoke appears at the root, and playing 16 unlocks 17.
        raven.gameObject.SendMessage("OnMouseDown");
        Assert.False(raven.transform.parent.gameObject.activeSelf);
        Assert.Equal("1", ScoreHandlerGod.instance.scoreText.text);
        Assert.Equal(1, ScoreHandlerGod.instance.aud.played);
        Assert.Equal(raven.transform.parent.position, Smoke().transform.position);
        Assert.Equal(17, Persistence.instance.playableChallenge);
        Assert.True(PanelController.instance.successPanel.activeSelf);
    }

    [Fact]
    public void StuckBowShootsAtItsOwnRotation()
    {
        FireStuck bow = null;
        Engine.RegisterScene(18, () =>
        {
            ChallengeParts<ScoreHandlerChallenges>(out var text).scoreText = text;
            var shooter = Scenes.Obj("Shooter", null, 0f, -0.4f);
            // The bow's own rotation is 30 degrees around z; it has no parent, so rotation is read
            // back exactly as set.
            shooter.transform.rotation = Quaternion.Euler(0f, 0f, 30f);
            shooter.AddComponent<AudioSource>();
            bow = shooter.AddComponent<FireStuck>();
            bow.pointArrowPrefab = Scenes.Obj("Aim marker", shooter);
        });
        Challenge(18, 13, 13, 20);
        Engine.Run(3f);
        // After the three-second wait a touch shows the aim marker but leaves the rotation
        // unchanged.
        Input.SetMouse(700f, 200f, true);
        Engine.Step();
        Assert.True(bow.pointArrowPrefab.activeSelf);
        Assert.Equal(Quaternion.Euler(0f, 0f, 30f), bow.transform.rotation);
        // The shot arrow is active and copies the bow's rotation exactly.
        var arrow = Program.Shoot();
        Assert.True(arrow.activeSelf);
        Assert.Equal(bow.transform.rotation, arrow.transform.rotation);
    }

    [Fact]
    public void FlappyFlapsScoresAndDies()
    {
        Flappy bird = null;
        Engine.RegisterScene(20, () =>
        {
            Scenes.MainCamera();
            Scenes.Make<TimeController>("Time");
            Scenes.Panels();
            var go = Scenes.Obj("Bird");
            go.AddComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Kinematic;
            go.AddComponent<Animator>();
            bird = go.AddComponent<Flappy>();
            bird.tapToBeginText = Scenes.Obj("Tap to begin");
            bird.audScore = go.AddComponent<AudioSource>();
            bird.audHit = go.AddComponent<AudioSource>();
            bird.audFlap = go.AddComponent<AudioSource>();
            var pipe = Scenes.Obj("Pipe");
            pipe.AddComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Kinematic;
            pipe.AddComponent<ScrollingObjectFlappy>();
            Scenes.Make<PoolTube>("Pipes").objectToPool = Engine.Prefab(pipe);
            var score = Scenes.Make<ScoreHandlerFlappy>("Score");
            score.scoreText = Scenes.Make<TextMeshProUGUI>("Score text", score.gameObject);
            score.smileFace = Scenes.Obj("Smile");
            score.smileFace.SetActive(false);
        });
        // The flappy scene is 20, with 30 as both the playing and the unlocked challenge and 0 as
        // the last argument.
        Challenge(20, 30, 30, 0);
        // Before the first tap no pipe scrolls in, even after three seconds.
        Engine.Run(3f);
        Assert.Empty(Active<ScrollingObjectFlappy>());
        // The button is held for one frame and then released. The tap hides the prompt, turns the
        // bird dynamic, sends it upward and plays the flap once.
        Input.SetMouse(540f, 960f, true);
        Engine.Step();
        Input.SetMouse(540f, 960f, false);
        var body = bird.GetComponent<Rigidbody2D>();
        Assert.False(bird.tapToBeginText.activeSelf);
        Assert.Equal(RigidbodyType2D.Dynamic, body.bodyType);
        Assert.True(body.velocity.y > 0f);
        Assert.Equal(1, bird.audFlap.played);

        // The first pipe appears between 1.9 and 2.1 seconds after the tap, at one of seven
        // heights from -0.3 to 0.3 in steps of 0.1; two seconds later there are two.
        Engine.Run(1.9f);
        Assert.Empty(Active<ScrollingObjectFlappy>());
        Engine.Run(0.2f);
        var pipe = Active<ScrollingObjectFlappy>().Single();
        Assert.Contains(pipe.transform.position.y, new[] { 0.3f, 0.2f, 0.1f, 0f, -0.1f, -0.2f, -0.3f });
        Engine.Run(2f);
        Assert.Equal(2, Active<ScrollingObjectFlappy>().Length);

        // Leaving a collider on layer 13 adds one to the score and plays the score sound once.
        var gap = Scenes.Make<BoxCollider2D>("Gap");
        gap.gameObject.layer = 13;
        bird.gameObject.SendMessage("OnTriggerExit2D", gap);
        Assert.Equal("1", ScoreHandlerFlappy.instance.scoreText.text);
        Assert.Equal(1, bird.audScore.played);

        // A layer 12 trigger and then a layer 14 collision both reach the bird; it dies, the hit
        // sound plays once, and only one ad is shown.
        var tube = Scenes.Make<BoxCollider2D>("Pipe");
        tube.gameObject.layer = 12;
        bird.gameObject.SendMessage("OnTriggerEnter2D", tube);
        var ground = Scenes.Obj("Ground");
        ground.layer = 14;
        bird.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D(ground));
        Assert.True(bird.isDead);
        Assert.Equal(1, bird.audHit.played);
        // One frame after death the pipe's velocity is zero.
        Engine.Step();
        Assert.Equal(Vector2.zero, pipe.GetComponent<Rigidbody2D>().velocity);
        // The game-over panel appears between 0.9 and 1.1 seconds after the death.
        Engine.Run(0.9f);
        Assert.False(PanelController.instance.gameOverPanel.activeSelf);
        Engine.Run(0.2f);
        Assert.True(PanelController.instance.gameOverPanel.activeSelf);
        // the pipe and then the ground end the game once
        Assert.Equal(1, Advertisement.shown);

        // 999
        ScoreHandlerFlappy.instance.scoreCounter = 998;
        // One increment from 998 reaches 999, which shows the smile face and writes 999 to the
        // save file; the time scale is still 0.
        ScoreHandlerFlappy.instance.ScoreInc();
        Assert.True(ScoreHandlerFlappy.instance.smileFace.activeSelf);
        Assert.Contains("999", SaveFile());
        Assert.Equal(0f, Time.timeScale);
    }

    [Fact]
    public void SceneryScrollsAndRepeats()
    {
        ScrollingObject cloud = null;
        RepeatingBackground back = null, front = null;
        Engine.Build(() =>
        {
            var go = Scenes.Obj("Cloud");
            go.AddComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Kinematic;
            cloud = go.AddComponent<ScrollingObject>();
            cloud.scrollSpeed = -0.5f;
            back = Background(-2.1f, false);
            front = Background(2.1f, true);
        });
        // At scroll speed -0.5 one second moves the cloud to x -0.5, checked to two decimals.
        Engine.Run(1f);
        Assert.Equal(-0.5f, cloud.transform.position.x, 2);
        cloud.gameObject.SetActive(false);
        // The velocity is zeroed while the cloud is off; reaching -1 after another second shows
        // the scroll starts again on re-enable.
        cloud.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        cloud.gameObject.SetActive(true);
        Engine.Run(1f);
        Assert.Equal(-1f, cloud.transform.position.x, 2);
        // Each background has moved by twice its collider width of 2: -2.1 + 4 = 1.9 for the back
        // one, and 2.1 - 4 = -1.9 for the forward one, which moves the other way.
        Assert.Equal(1.9f, back.transform.position.x, 3);
        Assert.Equal(-1.9f, front.transform.position.x, 3);
    }

    static RepeatingBackground Background(float x, bool forward)
    {
        // Each background sits at x on the ground line with a 2 by 1 box collider, whose width
        // sets how far it jumps.
        var go = Scenes.Obj("Background", null, x);
        go.AddComponent<BoxCollider2D>().size = new Vector2(2f, 1f);
        var background = go.AddComponent<RepeatingBackground>();
        background.forward = forward;
        return background;
    }

    [Fact]
    public void PathsDrawTheirSegments()
    {
        FlightPath[] paths = null;
        FlightPath single = null, empty = null;
        Engine.Build(() =>
        {
            paths = Scenes.Paths();
            single = Scenes.Make<FlightPath>("One point");
            single.pathSequence = new[] { paths[0].pathSequence[0] };
            empty = Scenes.Make<FlightPath>("No points");
        });
        var points = paths[0].pathSequence.Select(t => t.position).ToArray();
        // Gizmo drawing is delivered as a message here; Gizmos.lines collects every line drawn.
        paths[0].gameObject.SendMessage("OnDrawGizmos");
        single.gameObject.SendMessage("OnDrawGizmos");
        empty.gameObject.SendMessage("OnDrawGizmos");
        // The first path gives lines from point 0 to 1 and from 1 to 2, while the one-point and
        // empty paths add none.
        Assert.Equal(new[] { (points[0], points[1]), (points[1], points[2]) }, Gizmos.lines);
    }
}
