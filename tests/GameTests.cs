/*
 * Tests that drive the menu and the main game through Engine, on the fresh world and empty save
 * folder that the GameTest constructor sets up for each test. A test builds a scene with
 * Engine.Build, or loads one by number through GameManager.SceneToLoad. It then advances time with
 * Engine.Step or Engine.Run, and presses buttons or feeds mouse input through Program helpers.
 * Last, it asserts on the singleton instances, the pools, Time.timeScale and the save file. In the
 * main game the intro billboard holds time at zero, so tests press its button twice before
 * anything moves.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using System.Linq;
using TMPro;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>
/// The menu and the main game.
/// </summary>
public class GameTests : GameTest
{
    /// <summary>
    /// The intro board needs two presses: the first turns to the how-to-play page and plays the
    /// click, and the second sets time running again.
    /// </summary>
    [Fact]
    public void IntroBoardPausesUntilStart()
    {
        Engine.Build(() => Scenes.Game(false));
        Engine.Step();
        var board = Object.FindObjectOfType<Billboard>();
        Assert.StartsWith("Archer! Pay Attention!", board.textBillboard.text);
        Assert.Equal("Next", board.textButton.text);
        Assert.Equal(0f, Time.timeScale);

        board.nextButton.Press();
        Assert.StartsWith("How to play:", board.textBillboard.text);
        Assert.Equal("Start", board.textButton.text);
        Assert.Equal(1, board.clickSound.played);

        board.nextButton.Press();
        Assert.Equal(1f, Time.timeScale);
        // Unity objects test false once destroyed, so true at 0.35 s and false at 0.45 s brackets
        // the moment the board removes itself after Start.
        Engine.Run(0.35f);
        Assert.True(board);
        Engine.Run(0.1f);
        Assert.False(board);
    }

    [Fact]
    public void RavenEscapingPastItsLosingEdgeEndsTheGame()
    {
        Engine.Build(() =>
        {
            Scenes.Managers();
            Scenes.Game(false);
        });
        Engine.Step();
        var board = Object.FindObjectOfType<Billboard>();
        // The two presses clear the intro board, which takes Time.timeScale from 0 back to 1, so
        // the raven can move.
        board.nextButton.Press();
        board.nextButton.Press();
        var raven = PoolRavenRed.current.GetPooledObject();
        raven.SetActive(true);

        // a red raven leaving past the right edge changes nothing
        raven.transform.position = new Vector3(0f, 0.5f, 0f);
        Engine.Step();
        raven.transform.position = new Vector3(0.9f, 0.5f, 0f);
        Engine.Step();
        Assert.False(PanelController.instance.gameOverPanel.activeSelf);
        Assert.Equal(1f, Time.timeScale);

        // it flies on along its path and leaves past the left edge
        for (int i = 0; i < 600 && !PanelController.instance.gameOverPanel.activeSelf; i++)
            Engine.Step();
        Assert.True(raven.transform.position.x < -0.56f);
        Assert.True(PanelController.instance.gameOverPanel.activeSelf);
        Assert.Equal(0f, Time.timeScale);
        // Game over is checked through its side effects: one banner and one ad shown, and
        // firstGame cleared. The save text starting with "False" shows that firstGame was written
        // first. SaveFile reads the only file in the folder NewWorld made for this test.
        Assert.Equal(1, Advertisement.Banner.shown);
        Assert.Equal(1, Advertisement.shown);
        Assert.False(Persistence.instance.firstGame);
        Assert.StartsWith("False", SaveFile());
    }

    [Fact]
    public void ScenesKeepTheManagersAndStartWithTimeRunning()
    {
        Engine.Build(Scenes.Menu);
        Engine.Step();
        var kept = new Object[] { GameManager.instance, Persistence.instance, AdsManager.instance };
        // Time is stopped before the load, so the assert below shows that loading scene 3 itself
        // puts timeScale back to 1.
        Time.timeScale = 0f;

        GameManager.instance.SceneToLoad(3);
        Engine.Step(2);
        Assert.NotNull(Object.FindObjectOfType<ScoreHandlerChallenges>());
        Assert.Null(Object.FindObjectOfType<ChallengeSelector>());
        Assert.Equal(1f, Time.timeScale);

        GameManager.instance.SceneToLoad(0);
        Engine.Step(2);
        // The same three manager instances must survive the trip back to scene 0. The Single
        // checks show that the menu's own copies were removed rather than kept alongside them.
        Assert.Equal(kept, new Object[] { GameManager.instance, Persistence.instance, AdsManager.instance });
        Assert.Single(Object.FindObjectsOfType<GameManager>());
        Assert.Single(Object.FindObjectsOfType<Persistence>());
        Assert.Single(Object.FindObjectsOfType<AdsManager>());
        // Unity's bool conversion is false for destroyed objects, so this checks that the kept
        // managers are still alive.
        Assert.True(kept[0] && kept[1] && kept[2]);
    }

    [Fact]
    public void ProgressSurvivesARestart()
    {
        Engine.Build(Scenes.Managers);
        // On an empty save folder Persistence starts with firstGame true, challenge 1 unlocked and
        // a zero bfscore.
        Assert.True(Persistence.instance.firstGame);
        Assert.Equal(1, Persistence.instance.playableChallenge);
        Assert.Equal(0, Persistence.instance.bfscore);
        Persistence.instance.firstGame = false;
        Persistence.instance.playableChallenge = 12;
        Persistence.instance.bfscore = 999;
        Persistence.instance.SaveData();

        // Only Engine.Reset is called, not NewWorld, so persistentDataPath still points at this
        // test's folder and the rebuilt Persistence loads the data saved above.
        Engine.Reset();
        Engine.Build(Scenes.Managers);
        Assert.False(Persistence.instance.firstGame);
        Assert.Equal(12, Persistence.instance.playableChallenge);
        Assert.Equal(999, Persistence.instance.bfscore);
    }
}

/// <summary>
/// Tests for play inside a scene: spawning, aiming and shooting, hits and scoring, the day and
/// night cycle, the 999 ending, challenge selection and text sorting.
/// </summary>
public class MainGameTests : GameTest
{
    [Fact]
    public void RavensComeOutOfTheirPoolsOnTheirPaths()
    {
        Engine.Build(Scenes.Managers);
        // Scene 3 is re-registered with greenRate set to 2. The test below relies on this to turn
        // the second blue spawn into a green one.
        Engine.RegisterScene(3, () =>
        {
            Scenes.Game(true);
            Program.Find<FlightControl>("Flight control").greenRate = 2;
        });
        GameManager.instance.SceneToLoad(3);
        Engine.Step(2);
        var control = FlightControl.instance;
        // At 2.9 s the get-ready sign is still up and no raven has been taken from a pool.
        Engine.Run(2.9f);
        Assert.True(control.getReady.activeSelf);
        Assert.Empty(Active<RavenFlight>());

        while (Active<RavenFlight>().Length < 2)
            Engine.Step();
        Assert.False(control.getReady.activeSelf);
        var blue = Active<RavenFlight>(r => r.isBlueRaven).Single();
        var red = Active<RavenFlight>(r => r.isRedRaven).Single();
        // Blue ravens start on the first point of path 0 or 1, and red ones on path 2 or 3.
        Assert.Contains(blue.transform.position, new[] { control.Flights[0], control.Flights[1] }.Select(f => f.pathSequence[0].position));
        Assert.Contains(red.transform.position, new[] { control.Flights[2], control.Flights[3] }.Select(f => f.pathSequence[0].position));
        Engine.Step();
        Assert.True(blue.transform.position.x > -1f && red.transform.position.x < 1f);

        // the second blue spawn is green
        while (Active<RavenFlight>(r => r.isGreenRaven).Length == 0)
            Engine.Step();
        Assert.Single(Active<RavenFlight>(r => r.isBlueRaven));
        Assert.Equal(control.Flights[4].pathSequence[0].position, Active<RavenFlight>(r => r.isGreenRaven)[0].transform.position);

        // The raven sprite follows FadeToNight's colour. After one step it carries exactly the
        // colour set here.
        FadeToNight.instance.spriteColor = new Color(0.2f, 0.3f, 0.4f, 0.5f);
        Engine.Step();
        Assert.Equal(FadeToNight.instance.spriteColor, blue.GetComponent<RavenFlight>().spriteRenderer.color);

        // in a wider view the paths end in sight: a raven that reaches its last point stays there
        Object.FindObjectOfType<Camera>().orthographicSize = 2f;
        // At speed 100 the blue raven reaches the end of its path within five steps. Finding it on
        // a last point shows that it stops there instead of being removed.
        blue.GetComponent<RavenFlight>().ravenSpeed = 100f;
        Engine.Step(5);
        Assert.Contains(blue.transform.position, new[] { control.Flights[0], control.Flights[1] }.Select(f => f.pathSequence[^1].position));
    }

    [Fact]
    public void ReleasingUnderTheTowerFiresAnArrow()
    {
        // the first challenge's scene: the main game's parts with time running from the start
        Challenge(3, 1, 1, 25);
        var shooter = Object.FindObjectOfType<Fire>();
        var marker = shooter.pointArrowPrefab;
        var sound = shooter.GetComponent<AudioSource>();

        // too early: the aim shows while held, and goes on release without a shot
        Input.SetMouse(700f, 200f, true);
        Engine.Step();
        Assert.True(marker.activeSelf);
        Program.Shoot();
        Assert.False(marker.activeSelf);
        Assert.Empty(Active<BoxCollider2D>(c => c.gameObject.layer == 9));

        // After 3 s shots are allowed.
        Engine.Run(3f);
        Input.SetMouse(700f, 200f, true);
        Engine.Step();
        Assert.True(marker.activeSelf);
        // the shooter turns so that its back faces the finger
        Vector3 finger = shooter.mainCamera.ScreenToWorldPoint(Input.mousePosition) - shooter.transform.position;
        Vector3 back = shooter.transform.rotation * new Vector3(0f, -1f, 0f);
        // A 2D cross product of about zero means the back and finger vectors are parallel. back.x
        // > 0 then rules out the back pointing away from the finger, which lies to the right.
        Assert.Equal(0f, back.x * finger.y - back.y * finger.x, 3);
        Assert.True(back.x > 0f);
        var arrow = Program.Shoot();
        Assert.True(arrow.activeSelf);
        // The arrow leaves with the shooter's exact position and rotation.
        Assert.Equal(shooter.transform.position, arrow.transform.position);
        Assert.Equal(shooter.transform.rotation, arrow.transform.rotation);
        Assert.Equal(1, sound.played);

        // released above the bottom quarter
        Input.SetMouse(700f, 200f, true);
        Engine.Step();
        // Released at y 600, above the 480 line: the aim hides but no second arrow appears.
        Program.Shoot(700f, 600f);
        Assert.False(marker.activeSelf);
        Assert.Single(Active<BoxCollider2D>(c => c.gameObject.layer == 9));

        // paused
        Time.timeScale = 0f;
        // With time stopped, a release neither shows the aim nor plays a shot sound.
        Program.Shoot();
        Assert.False(marker.activeSelf);
        Assert.Equal(1, sound.played);
        Time.timeScale = 1f;

        // ten arrows in the pool, the eleventh shot takes none
        for (int i = 0; i < 10; i++)
            Program.Shoot();
        // One arrow was already out. The loop's first nine shots take the other nine, and the
        // tenth finds none, so both the active count and the sound count stop at 10.
        Assert.Equal(10, Active<BoxCollider2D>(c => c.gameObject.layer == 9).Length);
        Assert.Equal(10, sound.played);
    }

    [Fact]
    public void ArrowsDownRavensAndScore()
    {
        Engine.Build(() => Scenes.Game(false));
        Engine.Step();
        var blue = PoolRavenBlue.current.GetPooledObject();
        blue.SetActive(true);
        blue.transform.position = new Vector3(0.1f, 0.5f, 0f);
        var body = Body<RavenVisibility>(blue);

        // A collision with an object that is not an arrow leaves the raven flying.
        body.SendMessage("OnCollisionEnter2D", new Collision2D(Scenes.Obj("Not an arrow")));
        Assert.True(blue.activeSelf);
        var arrow = Arrow();
        // One hit deactivates both raven and arrow, sets the score text to 1 and fires
        // ScoreTrigger on the score animator.
        Program.Hit(body, arrow);
        Assert.False(blue.activeSelf);
        Assert.False(arrow.activeSelf);
        Assert.Equal("1", ScoreHandler.instance.scoreText.text);
        Assert.Contains(Animator.StringToHash("ScoreTrigger"), ScoreHandler.instance.GetComponent<Animator>().triggers);
        var smoke = Smoke();
        Assert.Equal(blue.transform.position, smoke.transform.position);

        // the smoke goes when its animation state ends
        smoke.GetComponent<Animator>().ExitState();
        Assert.False(smoke.activeSelf);

        // a green raven takes two hits, again when it comes back from its pool
        var green = PoolRavenGreen.current.GetPooledObject();
        for (int round = 0; round < 2; round++)
        {
            green.SetActive(true);
            green.transform.position = new Vector3(0f, 0.8f, 0f);
            Engine.Step();
            body = Body<RavenVisibility>(green);
            arrow = Arrow();
            // For the green raven's first hit, the smoke is placed at the arrow, here (0.2, 0.1),
            // not at the raven.
            arrow.transform.position = new Vector3(0.2f, 0.1f, 0f);
            Program.Hit(body, arrow);
            Assert.True(green.activeSelf);
            Assert.Equal(arrow.transform.position, Smoke().transform.position);
            Smoke().GetComponent<Animator>().ExitState();
            Program.Hit(body, Arrow());
            Assert.False(green.activeSelf);
            // The score goes 2 after the first round and 3 after the second.
            Assert.Equal((round + 2).ToString(), ScoreHandler.instance.scoreText.text);
            Smoke().GetComponent<Animator>().ExitState();
            // The pool hands back the same green raven. The second round therefore checks that its
            // two-hit count starts over on reuse.
            Assert.Same(green, PoolRavenGreen.current.GetPooledObject());
        }
    }

    [Fact]
    public void DayFadesToNightAndBack()
    {
        FadeToNight fade = null;
        Engine.Build(() =>
        {
            fade = Scenes.Fade();
            fade.dayPeriod = 2f;
            fade.nightPeriod = 2f;
        });
        var sprites = new[] { fade.bush, fade.scoreboard, fade.sky };
        // day from 3 s, fading out from 5 s, night from 6 s, fading in from 8 s, day from 9 s
        float[] at = { 4f, 5.5f, 7f, 8.5f, 9.5f };
        float[] alpha = { 1f, 0.5f, 0f, 0.5f, 1f };
        for (int i = 0; i < at.Length; i++)
        {
            // Running by the gap to Time.time puts each check at an absolute time. At 5.5 s,
            // halfway through the one-second fade, alpha is about 0.5, within the 0.1 tolerance.
            Engine.Run(at[i] - Time.time);
            foreach (var sprite in sprites)
                Assert.InRange(sprite.color.a, alpha[i] - 0.1f, alpha[i] + 0.1f);
        }

        // set to day at night, from 12 s
        Engine.Run(13f - Time.time);
        // SetToDay at night sets full alpha at once, with no fade.
        fade.SetToDay();
        Assert.All(sprites, sprite => Assert.Equal(1f, sprite.color.a));
    }

    [Fact]
    public void The999thRavenEndsTheGame()
    {
        Engine.Build(() =>
        {
            Scenes.Managers();
            Scenes.Game(false);
            var fade = Program.Find<FadeToNight>("Day and night");
            fade.dayPeriod = 1f;
            fade.nightPeriod = 1f;
        });
        Engine.Step();
        var board = Object.FindObjectOfType<Billboard>();
        board.nextButton.Press();
        board.nextButton.Press();
        // With one-second periods, 5.5 s after start falls in night, as the zero sky alpha shows.
        Engine.Run(5.5f);
        var fade = FadeToNight.instance;
        Assert.Equal(0f, fade.sky.color.a);

        // With the counter at 998, one hit makes the 999th raven.
        ScoreHandler.instance.scoreCounter = 998;
        var raven = PoolRavenRed.current.GetPooledObject();
        raven.SetActive(true);
        Program.Hit(Body<RavenVisibility>(raven), Arrow());
        Assert.Equal("999", ScoreHandler.instance.scoreText.text);
        var end = ShitEnd.instance;
        // The 999th hit sets sky and bush to full alpha at once and switches off the three pools,
        // the flight controller and the arrow holder.
        Assert.Equal(1f, fade.sky.color.a);
        Assert.Equal(1f, fade.bush.color.a);
        Assert.All(new[] { end.bluePool, end.redPool, end.greenPool, end.flightController, end.pointArrowHolder }, go => Assert.False(go.activeSelf));

        // end.shitRaven appears between 1.9 and 2.1 s after the hit. By 4.1 s end.shit shows and
        // the fart has played once.
        Engine.Run(1.9f);
        Assert.False(end.shitRaven.activeSelf);
        Engine.Run(0.2f);
        Assert.True(end.shitRaven.activeSelf);
        Engine.Run(2f);
        Assert.True(end.shit.activeSelf);
        Assert.Equal(1, end.fart.played);
        // the cycle stays on day
        Assert.Equal(1f, fade.sky.color.a);
        Assert.False(PanelController.instance.gameOverPanel.activeSelf);
        // The game-over panel comes between 4.1 and 8.1 s, and time stops.
        Engine.Run(4f);
        Assert.True(PanelController.instance.gameOverPanel.activeSelf);
        Assert.Equal(0f, Time.timeScale);
    }

    [Fact]
    public void ChallengesUnlockAfterTheFirstGame()
    {
        Engine.Build(Scenes.Menu);
        Assert.False(Program.Find<UnityEngine.UI.Button>("Challenges").interactable);
        // GameOver followed by reloading the menu is what enables the Challenges button, which a
        // fresh save leaves disabled.
        GameManager.instance.GameOver();
        GameManager.instance.SceneToLoad(0);
        Engine.Step(2);
        Assert.True(Program.Find<UnityEngine.UI.Button>("Challenges").interactable);
    }

    [Fact]
    public void SelectorStepsThroughTheChallenges()
    {
        // Scene 16 is registered as a single marker object, so the later load can be seen.
        Engine.RegisterScene(16, () => Scenes.Obj("Stone ravens"));
        Engine.Build(Scenes.Menu);
        Persistence.instance.firstGame = false;
        Persistence.instance.playableChallenge = 7;
        // The menu is reloaded so the selector reads the progress set just above.
        GameManager.instance.SceneToLoad(0);
        Engine.Step();
        Program.Find<UnityEngine.UI.Button>("Challenges").Press();
        var selector = ChallengeSelector.instance;
        Assert.Equal("7", selector.tmpnumber.text);
        Assert.StartsWith("Raven season 3: Kill 75 ravens.", selector.textmp.text);

        // Challenge 8 is past the unlocked 7: the play button is disabled and the number takes the
        // disabled colour. Going back to 7 restores both.
        Program.Find<UnityEngine.UI.Button>("Right").Press();
        Assert.Equal("8", selector.tmpnumber.text);
        Assert.False(selector.challengeButton.interactable);
        Assert.Equal(selector.disabledColorReference, selector.tmpnumber.color);
        Program.Find<UnityEngine.UI.Button>("Left").Press();
        Assert.True(selector.challengeButton.interactable);
        Assert.Equal(selector.enabledColorReference, selector.tmpnumber.color);

        // Forty presses each way show the ends: past the last challenge the number reads "?", and
        // going left stops at 1.
        for (int i = 0; i < 40; i++)
            Program.Find<UnityEngine.UI.Button>("Right").Press();
        Assert.Equal("?", selector.tmpnumber.text);
        for (int i = 0; i < 40; i++)
            Program.Find<UnityEngine.UI.Button>("Left").Press();
        Assert.Equal("1", selector.tmpnumber.text);
        Assert.StartsWith("Raven season:\nKill 25 ravens.", selector.textmp.text);

        // Starting challenge 1 sets its goal of 25 and the challenge number, and the next step
        // loads a challenge scene.
        selector.challengeButton.Press();
        Assert.Equal(25, GameManager.instance.topScore);
        Assert.Equal(1, GameManager.instance.playingChallenge);
        Engine.Step();
        Assert.Single(Active<ScoreHandlerChallenges>());

        // challenge 12 loads scene 16
        Persistence.instance.playableChallenge = 12;
        GameManager.instance.SceneToLoad(0);
        Engine.Step();
        Program.Find<UnityEngine.UI.Button>("Challenges").Press();
        Program.Find<UnityEngine.UI.Button>("Challenge").Press();
        // Challenge 12 has a goal of 15 and loads scene 16.
        Assert.Equal(15, GameManager.instance.topScore);
        Engine.Step();
        Assert.NotNull(Program.Find<Transform>("Stone ravens"));
    }

    [Fact]
    public void TextsDrawOnTheTopLayer()
    {
        Renderer renderer = null;
        Engine.Build(() =>
        {
            var text = Scenes.Make<TextMeshPro>("Text");
            renderer = text.gameObject.AddComponent<Renderer>();
            text.gameObject.AddComponent<TmproFix>();
        });
        // TmproFix on a TextMeshPro object moves its renderer to the "Top" sorting layer.
        Assert.Equal("Top", renderer.sortingLayerName);
    }
}
