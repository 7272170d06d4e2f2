using System;
using System.IO;
using UnityEngine;

// Each test starts from the example's scene, a few frames after it loaded.
public abstract class SceneTest
{
    protected static readonly Vector2 Center = new Vector2(540, 960);
    protected readonly GameScene scene;

    protected SceneTest()
    {
        // Reset comes before Build so that each test starts from the same host state.
        Host.Reset();
        scene = GameScene.Build();
        // Ten frames let start-up finish; a start click within the first two frames is ignored.
        Host.Frames(10);
    }

    protected Vector3 PlayerPosition => scene.Player.transform.position;
    protected Rigidbody PlayerBody => scene.Player.GetComponent<Rigidbody>();

    // Play from the store, with the tutorial already seen.
    protected void Play()
    {
        PlayerPrefs.SetInt("SawTutorial", 1);
        scene.Home.OnStartGameButtonClick();
        Host.Frame();
    }

    // Playing, invincible, level under water: the fish swims straight ahead.
    protected void SwimLevel()
    {
        Play();
        scene.Game.invincible = true;
        Tap();
        Host.Frame();
        // Gravity and velocity are cleared after the tap, so only the forward swim moves the fish.
        PlayerBody.useGravity = false;
        PlayerBody.velocity = Vector3.zero;
    }

    // A 3D button as the editor would place one: a holder with a Label, the button's box and two faces, in the camera's view.
    protected GameObject Button3D(Type type, Vector3 offset)
    {
        Transform cam = scene.MainCamera.transform;
        // The button is placed 10 units ahead of the camera, with the offset taken in camera
        // space.
        GameObject holder = Place(type.Name, cam.position + cam.rotation * (offset + new Vector3(0, 0, 10)));
        GameScene.Make("Label", holder.transform, Vector3.zero);
        GameObject button = GameScene.Make("Button", holder.transform, Vector3.zero, typeof(BoxCollider));
        GameScene.Make("Face", button.transform, Vector3.zero, typeof(MeshRenderer));
        GameScene.Make("Text", button.transform, Vector3.zero, typeof(MeshRenderer));
        var touch = (TouchButton)button.AddComponent(type);
        touch.cam = scene.MainCamera.GetComponent<Camera>();
        return button;
    }

    protected void Tap()
    {
        Host.Touch(Center);
        Host.Frame();
    }

    // A tap where the main camera shows the object, held for a frame, then the button's press runs out.
    protected void TapOn(GameObject target)
    {
        Transform cam = scene.MainCamera.transform;
        float tan = (float)Math.Tan(scene.MainCamera.GetComponent<Camera>().fieldOfView * Mathf.Deg2Rad / 2);
        Vector3 local = Quaternion.Inverse(cam.rotation) * (target.transform.position - cam.position);
        // x/z is divided by the horizontal half-extent, tan times the aspect ratio, and mapped
        // from -1..1 to 0..width. A point on the camera axis lands at the screen centre.
        float x = (local.x / local.z / (tan * Screen.width / Screen.height) + 1) / 2 * Screen.width;
        float y = (local.y / local.z / tan + 1) / 2 * Screen.height;
        Host.Touch(new Vector2(x, y));
        // Twenty-five frames let the button's press run out.
        Host.Frames(25);
    }

    protected static string Log(Action action)
    {
        TextWriter previous = Console.Out;
        var captured = new StringWriter();
        Console.SetOut(captured);
        // Console.Out is restored even if the action throws, so later tests still write to the
        // real console.
        try { action(); }
        finally { Console.SetOut(previous); }
        return captured.ToString();
    }

    // An object of its own, placed under the scene's root, as the editor would add it.
    protected GameObject Place(string name, Vector3 position, params Type[] components)
    {
        return GameScene.Make(name, scene.Root.transform, position, components);
    }
}
