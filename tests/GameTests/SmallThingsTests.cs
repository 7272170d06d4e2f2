/*
 * Covers small scripts one at a time: the pearl, score and frame-rate labels, the Slide panel and
 * the restart button's push, and the NeverSleep and test-mode setup. It also covers 3D letter text
 * built from prefabs and the screenshot maker writing numbered PNG files. Each test builds its own
 * objects with Place and steps hosted frames or seconds before reading the results.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SmallThingsTests : SceneTest
{
    Text TextObject(string name, Type script)
    {
        Text text = Place(name, Vector3.zero, typeof(Text)).GetComponent<Text>();
        text.gameObject.AddComponent(script);
        return text;
    }

    [Fact]
    public void LabelsCountPearlsScoreAndFrames()
    {
        PlayerPrefs.SetInt("Pearls", 42);
        Text pearls = TextObject("Pearls", typeof(PearlsCountLabel));
        Text score = TextObject("Score", typeof(ScoreController));
        Text fps = TextObject("FPS", typeof(fpslabel));
        // The pearl label shows the stored 42 with a leading space as soon as it is added. After
        // 3.2 s the score reads 3 and the frame-rate label 50.
        Assert.Equal(" 42", pearls.text);
        Host.Seconds(3.2f);
        Assert.Equal("Score: 3", score.text);
        Assert.Equal("FPS: 50", fps.text);
    }

    [Fact]
    public void SlideAndRestartButtonMoveAndComeBack()
    {
        GameObject panel = Place("Panel", new Vector3(5, 0, 0));
        panel.SetActive(false);
        Slide slide = panel.AddComponent<Slide>();
        // Because the panel is disabled before doOnEnable is set, enabling it starts the slide.
        // The panel sits at zero right after and is back at its placed (5, 0, 0) half a second
        // later.
        slide.doOnEnable = true;
        slide.fromPos = new Vector3(-5, 0, 0);
        panel.SetActive(true);
        Assert.Equal(Vector3.zero, panel.transform.localPosition);
        Host.Seconds(0.5f);
        Assert.Equal(new Vector3(5, 0, 0), panel.transform.localPosition);

        RestartButtonController restart = Place("Restart", Vector3.zero).AddComponent<RestartButtonController>();
        Host.Frame();
        // onClick pushes the button past 0.1 on z within two frames. Forty frames later it is back
        // within 0.001 of 0.
        restart.onClick();
        Host.Frames(2);
        Assert.True(restart.transform.localPosition.z > 0.1f);
        Host.Frames(40);
        Assert.InRange(restart.transform.localPosition.z, 0, 0.001f);
    }

    [Fact]
    public void NeverSleepAndTestModeSetUpThePhoneAndThePlayer()
    {
        // With PlayerTestMode on the player, one Left Shift press moves it 20 to 20.3 units toward
        // lower z in a single frame. The game is invincible, so the wall moved onto the player
        // does not end it.
        Place("NeverSleep", Vector3.zero, typeof(NeverSleep), typeof(PCTest));
        scene.Player.AddComponent<PlayerTestMode>();
        Play();
        Tap();
        Assert.Equal(SleepTimeout.NeverSleep, Screen.sleepTimeout);
        Assert.True(scene.Game.invincible);
        Assert.False(PlayerBody.useGravity);
        float z = PlayerPosition.z;
        Host.Press(KeyCode.LeftShift);
        Host.Frame();
        Assert.InRange(PlayerPosition.z, z - 20.3f, z - 20);
        scene.Chunks[0].Find("Wall").position = PlayerPosition;
        Host.Frames(3);
        Assert.False(scene.Game.gameOver);
    }

    [Fact]
    public void Create3DTextPlacesALetterPerLetterSkippingSpaces()
    {
        // Twenty-six prefabs named A to Z are made under the scene's prefabs for Create3DText to
        // clone by letter.
        Transform[] letters = Enumerable.Range(0, 26).Select(i => GameScene.Make("" + (char)('A' + i), scene.Prefabs.transform, Vector3.zero).transform).ToArray();
        Create3DText text = Place("Title", Vector3.zero).AddComponent<Create3DText>();
        text.letters = letters;
        text.text = "AB C";
        text.scale = new Vector3(1, 1, 0.5f);
        Host.Frame();
        // The space yields no clone, so three children result, the third being C at (0, 0, -6)
        // with the given scale.
        Assert.Equal(new[] { "A(Clone)", "B(Clone)", "C(Clone)" }, Enumerable.Range(0, 3).Select(i => text.transform.GetChild(i).name));
        Assert.Equal(new Vector3(0, 0, -6), text.transform.GetChild(2).position);
        Assert.Equal(new Vector3(1, 1, 0.5f), text.transform.GetChild(2).localScale);
    }

    [Fact]
    public void ScreenMakerSavesNumberedScreenshotsAfterThoseThere()
    {
        string home = Environment.GetEnvironmentVariable("HOME");
        // HOME points at a fresh temporary folder, so screenshots land in its Documents/Desktop.
        // Since screenshot0.png already exists, the next file is numbered 1.
        string temp = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "screens" + Guid.NewGuid())).FullName;
        Environment.SetEnvironmentVariable("HOME", temp);
        try
        {
            string desktop = Directory.CreateDirectory(Path.Combine(temp, "Documents", "Desktop")).FullName;
            File.WriteAllText(Path.Combine(desktop, "screenshot0.png"), "");
            Place("ScreenMaker", Vector3.zero, typeof(ScreenMaker));
            Host.Frame();
            Host.Press(KeyCode.C);
            Host.Frame();
            byte[] png = File.ReadAllBytes(Path.Combine(desktop, "screenshot1.png"));
            // 0x89 followed by PNG is the start of the PNG file signature.
            Assert.Equal(0x89, png[0]);
            Assert.Equal("PNG", System.Text.Encoding.ASCII.GetString(png, 1, 3));
        }
        finally
        {
            // Runs even when an assertion fails, so HOME is always restored and the folder
            // removed.
            Environment.SetEnvironmentVariable("HOME", home);
            Directory.Delete(temp, true);
        }
    }
}
