/*
 * Covers the end of a run and what follows it. A crash into a chunk's wall ends the game exactly
 * once, credits the collected pearls and the high-score table, and switches screens and sounds.
 * Restart and the store then bring the player, course and camera back. CrashWith starts a run,
 * lays pearls in the fish's path and moves the wall in front of it, so every crash test begins
 * from the same collision.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameOverTests : SceneTest
{
    /// <summary>
    /// Sound indexes the player's AudioSources in component order; these tests use 5 for the crash
    /// and 6 for the delayed new-best cue.
    /// </summary>
    AudioSource Sound(int index) { return scene.Player.GetComponents<AudioSource>()[index]; }

    // Swims into the first chunk's wall, collecting the pearls placed in the way.
    void CrashWith(int pearls)
    {
        Play();
        Tap();
        // The fish swims toward -z, so pearl p is put 0.5 + p ahead of it and is met during the 20
        // frames before the wall arrives.
        for (int p = 0; p < pearls; p++) scene.Chunks[0].Find("Pearl" + p).position = PlayerPosition + new Vector3(0, 0, -0.5f - p);
        Host.Frames(20);
        scene.Chunks[0].Find("Wall").position = PlayerPosition + new Vector3(0, 0, -1);
        Host.Frames(10);
    }

    [Fact]
    public void HittingAnObstacleEndsTheGameOnce()
    {
        PlayerPrefs.SetInt("Pearls", 10);
        // A store offset of 6 selects character 2, the turtle, using the 3-per-character spacing
        // seen in PlayTests; hence the TurtleFlop below.
        scene.Store.transform.localPosition = new Vector3(0, 0, 6);
        Host.Frame();
        CrashWith(2);
        Assert.True(scene.Game.gameOver);
        Assert.IsType<TurtleFlop>(scene.PlayerController.flop);
        Assert.Equal("Score: 2", scene.ScoreLabel.text);
        Assert.True(scene.ScoreLabel.gameObject.activeInHierarchy);
        // The 10 saved pearls plus 2 collected make 12, and the run's score of 2 becomes the first
        // table entry.
        Assert.Equal(12, PlayerPrefs.GetInt("Pearls"));
        Assert.Equal(2, PlayerPrefs.GetInt("HighScore0"));
        Assert.Equal("name", PlayerPrefs.GetString("HighScoreName0"));
        Assert.True(Sound(5).isPlaying);
        Assert.True(scene.GameOverScreen.activeSelf);
        Assert.False(scene.InGameScreen.activeSelf);
        Flop flop = scene.PlayerController.flop;
        Assert.False(flop.RightEye.activeSelf);
        Assert.True(flop.RedX.activeSelf);
        Assert.False(scene.Player.GetComponent<BubbleSpawner>().enabled);
        Assert.False(scene.PlayerController.characterModel.GetComponent<WaterSwoosh>().enabled);
        Assert.False(scene.NewHighScoreLabel.activeSelf);

        // The new-best label and its sound appear only after a delay; right after the crash the
        // label is still off.
        Host.Seconds(2.1f);
        Assert.True(scene.NewHighScoreLabel.activeSelf);
        Assert.True(Sound(6).isPlaying);

        float y = PlayerPosition.y;
        Host.Seconds(2);
        Assert.True(PlayerPosition.y > y);
        Assert.True(flop.bodyZDir > 0);

        // A second contact with the wall after game over must change neither the pearls nor the
        // table's second entry.
        scene.Chunks[0].Find("Wall").position = PlayerPosition;
        Host.Frames(5);
        Assert.Equal(12, PlayerPrefs.GetInt("Pearls"));
        Assert.Equal(0, PlayerPrefs.GetInt("HighScore1"));
    }

    [Fact]
    public void NoGameOverFromANonGameOverColliderNorWhileInvincibleAndNoLabelWithoutANewBest()
    {
        Play();
        Tap();
        scene.Chunks[0].Find("Seagull").position = PlayerPosition + new Vector3(0, 0, -1);
        Host.Frames(5);
        Assert.False(scene.Game.gameOver);

        scene.Game.invincible = true;
        scene.Chunks[0].Find("Wall").position = PlayerPosition;
        Host.Frames(5);
        Assert.False(scene.Game.gameOver);

        scene.Game.invincible = false;
        PlayerPrefs.SetInt("HighScore0", 5);
        // Moving the wall away for two frames ends the earlier contact, so putting it back is a
        // fresh collision now that invincibility is off.
        scene.Chunks[0].Find("Wall").position = PlayerPosition + new Vector3(0, 30, 0);
        Host.Frames(2);
        scene.Chunks[0].Find("Wall").position = PlayerPosition;
        Host.Frames(5);
        Assert.True(scene.Game.gameOver);
        Assert.Null(scene.PlayerController.riding);
        Host.Seconds(3);
        // The run scored 0, below the saved 5, so no new-best label or sound follows.
        Assert.False(scene.NewHighScoreLabel.activeSelf);
        Assert.False(Sound(6).isPlaying);
    }

    [Fact]
    public void TheHighScoreScreenListsTheTableAndTheLabelShowsTheBest()
    {
        var table = new HighScores();
        table.Load();
        table.AddEntry("Ann", 7);
        table.AddEntry("Bob", 12);
        table.Save();
        scene.Home.OnHighscoreButtonClick();
        Host.Frame();
        Assert.True(scene.HighScoresScreen.activeSelf);
        Assert.False(scene.HomeScreen.activeSelf);
        Text Column(string name) { return scene.HighScoresScreen.transform.Find(name).GetComponent<Text>(); }
        // Each column is one text with one newline-terminated line per stored entry, best score
        // first.
        Assert.Equal("1st\n2nd\n", Column("EntryPlaceLabel").text);
        Assert.Equal("Bob\nAnn\n", Column("EntryNameLabel").text);
        Assert.Equal("12\n7\n", Column("EntryScoreLabel").text);

        scene.Home.OnBackButtonClick();
        Host.Frame();
        Assert.True(scene.HomeScreen.activeSelf);
        Assert.False(scene.HighScoresScreen.activeSelf);
        Assert.Equal("12", scene.HighScoreLabel.text);
    }

    [Fact]
    public void RestartTakesThePlayerAndTheCourseBackHomeOnlyAfterTwoSeconds()
    {
        PlayerPrefs.SetInt("Pearls", 100);
        Vector3 start = PlayerPosition;
        Vector3 camera = scene.MainCamera.transform.position;
        CrashWith(1);
        Transform pearl = scene.Chunks[0].Find("Pearl0");
        Assert.False(pearl.gameObject.activeSelf);

        // A restart click right after the crash is ignored; only the click after two seconds goes
        // home.
        scene.GameOver.OnRestartButtonClick();
        Assert.True(scene.GameOverScreen.activeSelf);
        Host.Seconds(2);
        scene.GameOver.OnRestartButtonClick();
        Host.Frame();
        Assert.True(scene.HomeScreen.activeSelf && scene.HomeCanvas.activeSelf);
        Assert.False(scene.GameOverScreen.activeSelf);
        Assert.False(scene.InGameScreen.activeSelf);
        Assert.Equal(start, PlayerPosition);
        Assert.Equal(Vector3.zero, PlayerBody.velocity);
        Assert.True(scene.PlayerController.characterModel == null);
        Assert.False(scene.PlayerController.enabled || scene.Game.enabled);
        Assert.False(scene.Game.gameOver);
        Assert.True(pearl.gameObject.activeSelf);
        // The collected pearl comes back active at its starting local spot, and the second chunk
        // returns to its start.
        Assert.Equal(new Vector3(0, 3, -15), pearl.localPosition);
        Assert.Equal(new Vector3(0, 0, -40), scene.Chunks[1].position);
        Assert.InRange(Vector3.Distance(camera, scene.MainCamera.transform.position), 0, 0.5f);
        Assert.False(scene.NewHighScoreLabel.activeInHierarchy);

        scene.Store.transform.localPosition = new Vector3(0, 0, 3);
        Host.Frames(2);
        scene.Home.OnPurchaseCharacterButtonClick();
        CrashWith(2);
        // The 100 saved plus 1 from the first crash make 101; buying the character at store offset
        // 3 costs 25, and the second crash adds 2.
        Assert.Equal(101 - 25 + 2, PlayerPrefs.GetInt("Pearls"));
    }

    [Fact]
    public void RestartGameButtonGoesBackToTheStoreAfterASecond()
    {
        GameObject button = Place("Restart", Vector3.zero);
        button.AddComponent<RestartGameButton>().store = scene.Store.transform.parent.gameObject;
        CrashWith(0);
        Host.Seconds(1.1f);
        // Space acts as the press on the restart button, a second after the crash.
        Host.Press(KeyCode.Space);
        Host.Frame();
        Assert.False(scene.Game.gameOver);
        Assert.Equal(new Vector3(0, 2, 0), PlayerPosition);
        Assert.False(scene.PlayerController.enabled);
        Assert.False(PlayerBody.useGravity);
    }
}
