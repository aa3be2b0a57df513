using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>
/// Menu and main game jobs of ../shared/JOBS.md.
/// </summary>
public class GameTests : GameTest
{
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
        Time.timeScale = 0f;

        GameManager.instance.SceneToLoad(3);
        Engine.Step(2);
        Assert.NotNull(Object.FindObjectOfType<ScoreHandlerChallenges>());
        Assert.Null(Object.FindObjectOfType<ChallengeSelector>());
        Assert.Equal(1f, Time.timeScale);

        GameManager.instance.SceneToLoad(0);
        Engine.Step(2);
        Assert.Equal(kept, new Object[] { GameManager.instance, Persistence.instance, AdsManager.instance });
        Assert.Single(Object.FindObjectsOfType<GameManager>());
        Assert.Single(Object.FindObjectsOfType<Persistence>());
        Assert.Single(Object.FindObjectsOfType<AdsManager>());
        Assert.True(kept[0] && kept[1] && kept[2]);
    }

    [Fact]
    public void ProgressSurvivesARestart()
    {
        Engine.Build(Scenes.Managers);
        Assert.True(Persistence.instance.firstGame);
        Assert.Equal(1, Persistence.instance.playableChallenge);
        Assert.Equal(0, Persistence.instance.bfscore);
        Persistence.instance.firstGame = false;
        Persistence.instance.playableChallenge = 12;
        Persistence.instance.bfscore = 999;
        Persistence.instance.SaveData();

        Engine.Reset();
        Engine.Build(Scenes.Managers);
        Assert.False(Persistence.instance.firstGame);
        Assert.Equal(12, Persistence.instance.playableChallenge);
        Assert.Equal(999, Persistence.instance.bfscore);
    }
}
