/*
 * Follows a run from the home screen. Starting a game copies the chosen character model under the
 * player and sets its physics values, and the tutorial holds time still until taps move it along.
 * Taps push the fish forward and up, with different results under and above water. Each model
 * animates one part and its pitch, a seagull can be ridden until the next tap, and pearls are
 * collected on contact.
 */
using UnityEngine;
using Xunit;

public class PlayTests : SceneTest
{
    [Fact]
    public void PlayCopiesTheSelectedModelUnderThePlayerAndRunsTheTutorialOnce()
    {
        // Store offset 6 with "Turtle Purchased" set picks character 2; Refresh lets that
        // character's store entry see the purchase before the start click.
        scene.Store.transform.localPosition = new Vector3(0, 0, 6);
        PlayerPrefs.SetInt("Turtle Purchased", 1);
        scene.Store.characters[2].GetComponent<PurchaseController>().Refresh();
        Host.Frame();
        scene.Home.OnStartGameButtonClick();
        Assert.Equal(2, PlayerPrefs.GetInt("Character"));
        Assert.True(scene.PlayerController.enabled && scene.Game.enabled);
        Assert.True(scene.Player.GetComponent<BubbleSpawner>().enabled && scene.Player.GetComponent<WaterParticleCreator>().enabled);
        Transform model = scene.PlayerController.characterModel;
        Assert.Same(scene.Player.transform, model.parent);
        Assert.IsType<TurtleFlop>(scene.PlayerController.flop);
        // These are the turtle's own values; after a restart with the store at offset 0, global
        // gravity is back to -9.81.
        Assert.Equal(450, scene.PlayerController.jumpForce);
        Assert.Equal(-11.81f, scene.PlayerController.gravity.y, 3);
        Assert.Equal(6, scene.PlayerController.moveSpeed);
        Assert.False(scene.HomeScreen.activeSelf);

        Host.Seconds(0.6f);
        Assert.False(scene.PauseButton.activeSelf);
        Assert.True(scene.TutorialScreen.activeSelf);
        Assert.Equal("Tap anywhere!", scene.TutorialText.text);
        // While the tutorial shows, the time scale is 0, so the player stays exactly where it was
        // for the next second.
        Assert.Equal(0, Time.timeScale);
        Vector3 held = PlayerPosition;
        Host.Seconds(1);
        Assert.Equal(held, PlayerPosition);

        // Each tap resumes time and advances the tutorial text; after the third it closes and the
        // pause button appears.
        Tap();
        Assert.Equal(1, Time.timeScale);
        Assert.False(scene.TutorialScreen.activeSelf);
        Host.Seconds(0.6f);
        Assert.Equal("Great! Again!", scene.TutorialText.text);
        Tap();
        Host.Seconds(0.6f);
        Assert.Equal("Just keep tapping!", scene.TutorialText.text);
        Tap();
        Host.Seconds(0.6f);
        Assert.True(scene.PauseButton.activeSelf);
        Assert.False(scene.TutorialScreen.activeSelf);

        scene.GameOver.OnRestartButtonClick(true);
        scene.Store.transform.localPosition = Vector3.zero;
        Host.Frames(2);
        scene.Home.OnStartGameButtonClick();
        Assert.Equal(-9.81f, Physics.gravity.y, 3);
    }

    [Fact]
    public void PlayIsIgnoredBeforeTheStoresFirstTenthOfASecondAndTheTutorialComesOnce()
    {
        Host.Reset();
        // A scene of its own is built so the start click can be tried two frames after loading,
        // when it is ignored. Five frames later it is accepted and, with SawTutorial set, no
        // tutorial shows.
        GameScene fresh = GameScene.Build();
        Host.Frames(2);
        fresh.Home.OnStartGameButtonClick();
        Assert.True(fresh.HomeScreen.activeSelf);
        Assert.False(fresh.PlayerController.enabled);

        PlayerPrefs.SetInt("SawTutorial", 1);
        Host.Frames(5);
        fresh.Home.OnStartGameButtonClick();
        Assert.False(fresh.HomeScreen.activeSelf);
        Host.Seconds(1);
        Assert.False(fresh.TutorialScreen.activeSelf);
        Assert.True(fresh.PauseButton.activeSelf);
    }

    [Fact]
    public void TapsStartTheRunAndJumpTheFishForward()
    {
        Play();
        Assert.False(scene.Game.gameStarted);
        Tap();
        Assert.True(scene.Game.gameStarted);
        Assert.True(PlayerBody.useGravity);
        Assert.True(scene.Player.GetComponent<BubbleSpawner>().enabled);
        Assert.True(scene.PlayerController.characterModel.GetComponent<WaterSwoosh>().enabled);
        Assert.True(scene.Player.GetComponents<AudioSource>()[2].isPlaying);
        Host.Frame();
        // Under water the fish moves at about 4.8 to 5 units per second toward -z, with drag 1.5.
        Assert.InRange(PlayerBody.velocity.z, -5, -4.8f);
        Assert.Equal(1.5f, PlayerBody.drag);
        Assert.True(PlayerBody.velocity.y > 5);

        Tap();
        Host.Press(KeyCode.Space);
        Host.Frame();
        Assert.True(scene.Game.gameStarted);
        // A further tap followed by Space must not push the upward speed past maxVerticalVelocity.
        Assert.True(PlayerBody.velocity.y <= scene.PlayerController.maxVerticalVelocity);
        float z = PlayerPosition.z;
        Host.Seconds(1);
        Assert.InRange(PlayerPosition.z, z - 5, z - 4.8f);

        // The loop stops after 500 frames, so a fish that never surfaces fails the assertion
        // instead of running forever.
        for (int i = 0; i < 500 && PlayerPosition.y < GameScene.WaterHeight; i++) Host.Frame();
        Assert.True(scene.Player.GetComponents<AudioSource>()[3].isPlaying);
        scene.Player.transform.position = new Vector3(0, GameScene.WaterHeight + 3, PlayerPosition.z);
        PlayerBody.velocity = Vector3.zero;
        Host.Frame();
        Assert.Equal(0, PlayerBody.drag);
        float before = PlayerBody.velocity.y;
        Tap();
        Host.Frame();
        float gravityStep = -9.81f * Time.fixedDeltaTime;
        // Above water the drag is 0. The tap's effect is checked as the earlier speed plus 400/15
        // times one fixed step, less two fixed steps of gravity at 9.81.
        Assert.Equal(before + 400 / 15f * Time.fixedDeltaTime + 2 * gravityStep, PlayerBody.velocity.y, 3);

        // Once the fish is 1.5 below the water line, sound 4 and sound 1 play and the particle
        // system has emitted.
        for (int i = 0; i < 500 && PlayerPosition.y > GameScene.WaterHeight - 1.5f; i++) Host.Frame();
        Assert.True(scene.Player.GetComponents<AudioSource>()[4].isPlaying);
        Assert.True(scene.Player.GetComponentInChildren<ParticleSystem>().emitted > 0);
        Assert.True(scene.Player.GetComponents<AudioSource>()[1].isPlaying);
    }

    [Theory]
    [InlineData(0, "RearFin")]
    [InlineData(1, "SquidTentacles")]
    [InlineData(2, "FrontLeftFin")]
    [InlineData(3, "LeftFinPivot")]
    public void EachModelMovesItsFinsAndBody(int character, string part)
    {
        PlayerPrefs.SetInt(GameScene.CharacterNames[character] + " Purchased", 1);
        // A store offset of 3 × character selects the model. Its named part must change rotation
        // or scale between frames 3 and 8, and the body's pitch must be nonzero.
        scene.Store.transform.localPosition = new Vector3(0, 0, 3 * character);
        Host.Seconds(0.5f);
        Play();
        Transform fin = scene.PlayerController.characterModel.Find(part);
        Tap();
        Host.Frames(3);
        Quaternion first = fin.localRotation;
        Vector3 firstScale = fin.localScale;
        Host.Frames(5);
        Assert.True(first.eulerAngles != fin.localRotation.eulerAngles || firstScale != fin.localScale);
        Assert.NotEqual(0, scene.PlayerController.characterModel.eulerAngles.x);
    }

    [Fact]
    public void TouchingASeagullRidesItUntilAJump()
    {
        Play();
        Tap();
        Transform gull = scene.Chunks[0].Find("Seagull");
        gull.position = PlayerPosition + new Vector3(0, 0, -1);
        Host.Frames(5);
        Assert.Same(gull, scene.PlayerController.riding);
        Assert.False(scene.Game.gameOver);
        // While riding, the player stays within 0.2 of a point 0.5 above the gull.
        Assert.InRange(Vector3.Distance(gull.position + new Vector3(0, 0.5f, 0), PlayerPosition), 0, 0.2f);

        Tap();
        Assert.Null(scene.PlayerController.riding);
    }

    [Fact]
    public void SwimmingIntoAPearlCollectsIt()
    {
        Play();
        Tap();
        Transform pearl = scene.Chunks[0].Find("Pearl0");
        pearl.position = PlayerPosition + new Vector3(0, 0, -1);
        Host.Frames(5);
        Assert.False(pearl.gameObject.activeSelf);
        // Touching one pearl counts one for the run and plays the player's first AudioSource.
        Assert.Equal(1, scene.Game.pearlsCollectedThisGame);
        Assert.True(scene.Player.GetComponents<AudioSource>()[0].isPlaying);
    }
}
