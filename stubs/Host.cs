// The host: runs the stand-in engine in Unity's place for the example and the tests (Unity has no such class).
using com.meltetro.client.purchase;
using GalraZo;
using UnityEngine;

public static class Host
{
    // An empty scene with default time, input, PlayerPrefs, screen, gravity, sensor and store.
    public static void Reset()
    {
        Engine.Clear();
        Time.now = 0;
        Time.timeScale = 1;
        Time.frameLength = 0.02f;
        Input.EndFrame();
        Input.held.Clear();
        Input.axes.Clear();
        Input.mouseHeld = false;
        Input.mousePosition = Vector3.zero;
        Input.acceleration = Vector3.zero;
        PlayerPrefs.DeleteAll();
        Screen.width = 1080;
        Screen.height = 1920;
        Screen.orientation = ScreenOrientation.Portrait;
        Screen.sleepTimeout = -2;
        Application.quit = false;
        UnityEngine.Physics.Reset();
        SensorHelper.Reset();
        MeltetroDisplay.Instance = new MeltetroDisplay();
        IAPFragment.Reset();
    }

    public static bool HasQuit => Application.quit;

    public static void Frame()
    {
        if (!Application.quit) Engine.Frame();
    }

    public static void Frames(int count)
    {
        for (int i = 0; i < count; i++) Frame();
    }

    public static void Seconds(float seconds)
    {
        Frames((int)System.Math.Round(seconds / Time.frameLength));
    }

    // A touch for the coming frame only.
    public static void Touch(Vector2 position, TouchPhase phase = TouchPhase.Began, Vector2 delta = default(Vector2))
    {
        Input.touchList.Add(new UnityEngine.Touch { position = position, phase = phase, deltaPosition = delta });
    }

    // A key pressed for the coming frame only: down and held in it.
    public static void Press(KeyCode key)
    {
        Input.down.Add(key);
        Input.held.Add(key);
        Input.once.Add(key);
    }

    public static void Hold(KeyCode key, bool held)
    {
        if (held && Input.held.Add(key)) Input.down.Add(key);
        if (!held) Input.held.Remove(key);
    }

    public static void Mouse(bool held, Vector2 position)
    {
        Input.mouseHeld = held;
        Input.mousePosition = position;
    }

    public static void Axis(string axisName, float value) { Input.axes[axisName] = value; }

    public static void Acceleration(Vector3 value) { Input.acceleration = value; }
}
