/*
 * Checks the settings screen and its controls: the stepping buttons and their limits, and sliders
 * that write player prefs, the audio mixer and the player's movement values. It also covers the
 * older drag-driven slider, the Escape back button and a tap-driven screen swap. Mixer levels are
 * read back through Mixer, and labels through Shown, which reads the Text on a named child of the
 * settings screen. The mixer values expected here drop by 4 for each step below 10: 9 gives -4, 7
 * gives -12 and 1 gives -36.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SettingsTests : SceneTest
{
    /// <summary>
    /// Transform.Find looks only among the settings screen's children, so each label must sit
    /// directly under it under that name.
    /// </summary>
    string Shown(string label) { return scene.SettingsScreen.transform.Find(label).GetComponent<Text>().text; }

    float Mixer(string name)
    {
        // The bool from GetFloat is discarded, so only the out value reaches the assertions.
        scene.Mixer.GetFloat(name, out float value);
        return value;
    }

    [Fact]
    public void SettingsStartAtTheirDefaultsAndStepWithinOneToTen()
    {
        scene.Home.OnSettingsButtonClick();
        Host.Frame();
        // After the settings button and one frame, neither the home screen nor the title is
        // active. The defaults read 4 for Baseline, 1 for the default fish and 10 for both
        // volumes.
        Assert.False(scene.HomeScreen.activeSelf || scene.Title.activeSelf);
        Assert.Equal(4, PlayerPrefs.GetInt("Baseline"));
        Assert.Equal(1, PlayerPrefs.GetInt("Default Fish Purchased"));
        Assert.Equal(new[] { "4", "10", "10" }, new[] { Shown("Baseline"), Shown("MusicVolume"), Shown("SFXVolume") });

        // Adding at 10 leaves MusicVolume at 10, so 10 is the top step. The click still plays on
        // the first audio source of Sounds.
        scene.Settings.OnPlayerPrefsAddButtonClick("MusicVolume");
        Assert.Equal(10, PlayerPrefs.GetInt("MusicVolume"));
        Assert.True(scene.Sounds.GetComponents<AudioSource>()[0].isPlaying);
        scene.Settings.OnPlayerPrefsSubtractButtonClick("MusicVolume");
        Assert.Equal(-4, Mixer("VolumeMusic"));
        Assert.Equal("9", Shown("MusicVolume"));
        // Twelve subtractions from 10 stop at 1, the bottom step, with the SFX mixer at -36.
        for (int i = 0; i < 12; i++) scene.Settings.OnPlayerPrefsSubtractButtonClick("SFXVolume");
        Assert.Equal(1, PlayerPrefs.GetInt("SFXVolume"));
        Assert.Equal(-36, Mixer("VolumeSFX"));
        Assert.Equal("1", Shown("SFXVolume"));

        scene.Home.OnBackButtonClick();
        Assert.True(scene.HomeScreen.activeSelf);
        Assert.False(scene.SettingsScreen.activeSelf);
    }

    [Fact]
    public void SlidersSetTheMixerThePlayerAndTheirLabels()
    {
        // The MusicVolume slider is preset to 5 before its SliderController is added, and after
        // one frame the pref holds 5. A move to 7 followed by UpdateSlider writes 7 and sets the
        // mixer to -12.
        GameObject music = Place("MusicVolume", Vector3.zero, typeof(Slider));
        music.GetComponent<Slider>().value = 5;
        SliderController controller = music.AddComponent<SliderController>();
        controller.masterMixer = scene.Mixer;
        Host.Frame();
        Assert.Equal(5, PlayerPrefs.GetInt("MusicVolume"));
        music.GetComponent<Slider>().value = 7;
        controller.UpdateSlider();
        Assert.Equal(7, PlayerPrefs.GetInt("MusicVolume"));
        Assert.Equal(-12, Mixer("VolumeMusic"));
        // SFXVolume is stored before its slider exists. The new slider, left at its default value,
        // is therefore expected to read 3 from the pref and set the mixer to -28.
        PlayerPrefs.SetInt("SFXVolume", 3);
        GameObject sfx = Place("SFXVolume", Vector3.zero, typeof(Slider));
        sfx.AddComponent<SliderController>().masterMixer = scene.Mixer;
        Host.Frame();
        Assert.Equal(3, sfx.GetComponent<Slider>().value);
        Assert.Equal(-28, Mixer("VolumeSFX"));

        Text valueLabel = Place("Value", Vector3.zero, typeof(Text)).GetComponent<Text>();
        GameObject swim = Place("Swim", Vector3.zero, typeof(Slider));
        SwimSlider swimSlider = swim.AddComponent<SwimSlider>();
        JumpSlider jumpSlider = Place("Jump", Vector3.zero, typeof(Slider)).AddComponent<JumpSlider>();
        GravitySlider gravitySlider = Place("Gravity", Vector3.zero, typeof(Slider)).AddComponent<GravitySlider>();
        DragSlider dragSlider = Place("Drag", Vector3.zero, typeof(Slider)).AddComponent<DragSlider>();
        // All four player sliders share one label. Drag is set to 2.5 before the frame, and the
        // label is expected to show that drag value.
        swimSlider.player = jumpSlider.player = gravitySlider.player = dragSlider.player = scene.PlayerController;
        swimSlider.valueLabel = jumpSlider.valueLabel = gravitySlider.valueLabel = dragSlider.valueLabel = valueLabel;
        // SliderTest on the swim slider is expected to log a changed value, which Log captures as
        // the text plus a newline.
        SliderTest printer = swim.AddComponent<SliderTest>();
        printer.slider = swim.GetComponent<Slider>();
        scene.PlayerController.drag = 2.5f;
        Host.Frame();
        Assert.Equal(scene.PlayerController.moveSpeed, swimSlider.slider.value);
        Assert.Equal(scene.PlayerController.jumpForce, jumpSlider.slider.value);
        Assert.Equal(-scene.PlayerController.gravity.y, gravitySlider.slider.value);
        Assert.Equal("2.5", valueLabel.text);

        Assert.Equal("8" + System.Environment.NewLine, Log(() => swimSlider.slider.value = 8));
        scene.PlayerController.SetMoveSpeed(swimSlider.slider);
        gravitySlider.slider.value = 20;
        scene.PlayerController.SetGravity(gravitySlider.slider);
        // SetJumpForce and SetDrag are both given the swim slider, so both take its value of 8.
        // Gravity alone comes from the gravity slider at 20, which makes Physics.gravity (0, -20,
        // 0).
        scene.PlayerController.SetJumpForce(swimSlider.slider);
        scene.PlayerController.SetDrag(swimSlider.slider);
        Assert.Equal(8, scene.PlayerController.moveSpeed);
        Assert.Equal(new Vector3(0, -20, 0), Physics.gravity);
        Assert.Equal(8, scene.PlayerController.jumpForce);
        Assert.Equal(8, scene.PlayerController.drag);
        // SliderValueLabel gets one frame before GetValueFromSlider writes the gravity slider's 20
        // into the label.
        valueLabel.gameObject.AddComponent<SliderValueLabel>();
        Host.Frame();
        valueLabel.GetComponent<SliderValueLabel>().GetValueFromSlider(gravitySlider.slider);
        Assert.Equal("20", valueLabel.text);
    }

    [Fact]
    public void TheDeprecatedSliderFollowsADragThatStartsOnIt()
    {
        Transform cam = scene.MainCamera.transform;
        // The slider is placed 10 units straight ahead of the main camera, tagged settings, 100
        // wide, with a Slider child, so a touch at the screen Center can land on it.
        GameObject sfx = Place("SFXVolume", cam.position + cam.rotation * new Vector3(0, 0, 10), typeof(BoxCollider), typeof(RectTransform));
        sfx.tag = "settings";
        sfx.GetComponent<RectTransform>().sizeDelta = new Vector2(100, 10);
        GameScene.Make("Slider", sfx.transform, Vector3.zero, typeof(RectTransform));
        SliderControllerDeprecated slider = sfx.AddComponent<SliderControllerDeprecated>();
        slider.startValue = 6;
        slider.masterMixer = scene.Mixer;
        Host.Frame();
        Assert.Equal(6, PlayerPrefs.GetFloat("SFXVolume"));
        // With startValue 6 the pref becomes 6 and the Slider child's offsetMax.x is -40.
        Assert.Equal(-40, sfx.transform.Find("Slider").GetComponent<RectTransform>().offsetMax.x);

        // This drag begins at (540, 1500), away from the slider, and moves 20 pixels left, yet the
        // value stays 6.
        Host.Touch(new Vector2(540, 1500));
        Host.Frame();
        Host.Touch(new Vector2(520, 1500), TouchPhase.Moved, new Vector2(-20, 0));
        Host.Frame();
        Assert.Equal(6, PlayerPrefs.GetFloat("SFXVolume"));

        // The same 20-pixel leftward drag starting at Center lowers the value by 2. The value goes
        // from 6 to 4, offsetMax.x from -40 to -60, and the mixer reads -24.
        Host.Touch(Center);
        Host.Frame();
        Host.Touch(Center - new Vector2(20, 0), TouchPhase.Moved, new Vector2(-20, 0));
        Host.Frame();
        Assert.Equal(4, PlayerPrefs.GetFloat("SFXVolume"));
        Assert.Equal(-60, sfx.transform.Find("Slider").GetComponent<RectTransform>().offsetMax.x);
        Assert.Equal(-24, Mixer("VolumeSFX"));
    }

    [Fact]
    public void BackGoesToThePreviousScreenOrQuitsAndButtonsSwapScreens()
    {
        scene.Home.OnSettingsButtonClick();
        // Settings gets a back button that returns to the home screen, and home gets one that
        // quits. Both are added after the settings screen is already shown.
        MenuBackButton back = scene.SettingsScreen.AddComponent<MenuBackButton>();
        back.previousScreen = new[] { scene.HomeScreen };
        MenuBackButton quit = scene.HomeScreen.AddComponent<MenuBackButton>();
        quit.exitApp = true;
        Host.Frame();
        // Escape is held for 30 frames, yet only one step back happens: home returns and the app
        // does not quit.
        Host.Hold(KeyCode.Escape, true);
        Host.Frames(30);
        Host.Hold(KeyCode.Escape, false);
        Assert.True(scene.HomeScreen.activeSelf);
        Assert.False(scene.SettingsScreen.activeSelf);
        Assert.False(Host.HasQuit);
        // A single Escape press on home has not quit within 20 frames but has by 30.
        Host.Press(KeyCode.Escape);
        Host.Frames(20);
        Assert.False(Host.HasQuit);
        Host.Frames(10);
        Assert.True(Host.HasQuit);
    }

    [Fact]
    public void AnEnablerDisablerButtonSwapsItsObjectsWhenTapped()
    {
        GameObject button = Button3D(typeof(GameObjectEnablerDisablerButton), Vector3.zero);
        GameObjectEnablerDisablerButton swap = button.GetComponent<GameObjectEnablerDisablerButton>();
        swap.gameObjectToEnable = new[] { scene.SettingsScreen };
        swap.gameObjectToDisable = new[] { scene.HomeScreen };
        Host.Frame();
        TapOn(button);
        Assert.True(scene.SettingsScreen.activeSelf);
        Assert.False(scene.HomeScreen.activeSelf);
    }
}
