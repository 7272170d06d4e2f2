/*
 * Builds the complete game scene in code and keeps its objects and scripts in public fields, so a
 * driver can read labels and press buttons directly. Build creates an inactive root with an
 * inactive Prefabs holder for templates, runs the five builders, registers three in-app products
 * and only then activates the root. The builders fill the scripts' fields with objects made
 * earlier in the same pass, so the scripts find their references already set when they wake.
 * Character data is kept in parallel, by index, across names, costs, player models and store
 * items.
 */
using System;
using System.Collections.Generic;
using com.meltetro.client.purchase;
using GalraZo;
using GalraZo.Payments;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;

// The game's scene, built in code as the editor's scene held it: the host's part of a scene load.
public class GameScene
{
    /// <summary>
    /// Height of the sea surface: the ocean sits at it, the camera one unit below it, the store
    /// three units above it and the seagulls four units above it.
    /// </summary>
    public const float WaterHeight = 5;
    /// <summary>
    /// This index order is shared by costs, the player's model list, each model's tuning in Model
    /// and the store items, and its length of five sizes those arrays.
    /// </summary>
    public static readonly string[] CharacterNames = { "Default Fish", "Squid", "Turtle", "Manta Ray", "Golden Fish" };
    /// <summary>
    /// Pearl price per character, parallel to CharacterNames: index 0, the default fish, costs
    /// nothing, and the last, Golden Fish, costs 400.
    /// </summary>
    static readonly int[] costs = { 0, 25, 80, 150, 400 };

    public GameObject Root, Prefabs, Player, MainCamera, HomeCanvas, HomeScreen, Title, InGameScreen, PauseButton, GameOverScreen,
        NewHighScoreLabel, TutorialScreen, SettingsScreen, HighScoresScreen, PurchasePearlsScreen, PurchasePearlsButtons, WaitingScreen,
        PurchaseButton, PlayButton;
    public PlayerController PlayerController;
    public GameController Game;
    public StoreController Store;
    public HomeScreenButtons Home;
    public GameOverScreenButtons GameOver;
    public SettingsScreenButtons Settings;
    public PurchasePearlsScreenButtons PurchasePearls;
    public HighScoreScreen HighScoreScreen;
    public UISoundEffects Sounds;
    public IAPClient IAP;
    public ChunkPooler ChunkPooler;
    public Transform[] Chunks;
    public TiltHolographicEffect Tilt;
    public Text ScoreLabel, PearlsLabel, TutorialText, PurchasePearlsLabel, HighScoreLabel;
    public AudioMixer Mixer = new AudioMixer();

    public static GameScene Build()
    {
        var s = new GameScene();
        s.Root = new GameObject("Scene");
        // The root stays inactive while objects and scripts are added, so the scripts do not wake
        // until Build has wired their fields.
        s.Root.SetActive(false);
        s.Prefabs = Make("Prefabs", s.Root.transform, Vector3.zero);
        // Prefabs is switched off on its own, so templates placed under it stay inactive, with
        // their scripts not running, even after the root is turned on.
        s.Prefabs.SetActive(false);
        // These calls cannot be reordered: BuildPlayer reads MainCamera, BuildScreens reads Game
        // and the player's CameraFollow, and BuildStore reads HomeCanvas, HomeScreen, Sounds and
        // the screens.
        s.BuildWorld();
        s.BuildPlayer();
        s.BuildScreens();
        s.BuildStore();
        s.BuildCourse();
        // The three product IDs match Store.itemSKUs set in BuildStore, and they are registered
        // before the root is activated.
        IAPFragment.AddProduct("Pearls100", "100 Pearls", "A handful of pearls", "$0.99");
        IAPFragment.AddProduct("Pearls500", "500 Pearls", "A bag of pearls", "$3.99");
        IAPFragment.AddProduct("Pearls1000", "1000 Pearls", "A chest of pearls", "$6.99");
        // Activating the root wakes the scripts on active objects; screens created inactive wake
        // only when they are later shown.
        s.Root.SetActive(true);
        return s;
    }

    /// <summary>
    /// Creates a named child of parent at the given local position and adds the listed component
    /// types in order; with no types, the object has only its Transform.
    /// </summary>
    public static GameObject Make(string name, Transform parent, Vector3 localPosition, params Type[] components)
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent);
        go.transform.localPosition = localPosition;
        foreach (Type t in components) go.AddComponent(t);
        return go;
    }

    static T Add<T>(GameObject go) where T : Component { return go.AddComponent<T>(); }

    static Text Label(string name, Transform parent)
    {
        return Add<Text>(Make(name, parent, Vector3.zero));
    }

    /// <summary>
    /// Switches an object off and returns it, so it can wrap a Make call inline.
    /// </summary>
    static GameObject Inactive(GameObject go)
    {
        go.SetActive(false);
        return go;
    }

    void BuildWorld()
    {
        // With WaterHeight 5, this puts the camera at (-20, 4, -4); the 90 degree yaw turns its
        // forward from +z to +x, so it looks sideways across the course, which runs along z.
        MainCamera = Make("Main Camera", Root.transform, new Vector3(-20, WaterHeight - 1, -4), typeof(Camera), typeof(MeltetroCamera));
        MainCamera.tag = "MainCamera";
        MainCamera.transform.rotation = Quaternion.Euler(0, 90, 0);
        MainCamera.GetComponent<MeltetroCamera>().BaselineScaling = 4;
        // The tilt effect's three sliders and three labels are loose objects under this holder at
        // the origin, not under any canvas.
        Transform debug = Make("Tilt Debug", Root.transform, Vector3.zero).transform;
        Tilt = Add<TiltHolographicEffect>(MainCamera);
        Tilt.tiltSlider = Add<Slider>(Make("TiltSlider", debug, Vector3.zero));
        Tilt.adaptFOVSlider = Add<Slider>(Make("AdaptFOVSlider", debug, Vector3.zero));
        Tilt.adaptFOVScalarSlider = Add<Slider>(Make("AdaptFOVScalarSlider", debug, Vector3.zero));
        Tilt.tiltLabel = Label("TiltLabel", debug);
        Tilt.adaptFOVLabel = Label("AdaptFOVLabel", debug);
        Tilt.adaptFOVScalarLabel = Label("AdaptFOVScalarLabel", debug);

        GameObject ocean = Make("Ocean Surface", Root.transform, new Vector3(0, WaterHeight, 0), typeof(OceanSurfaceController));
        ocean.tag = "SeaSurface";
        Make("Water", ocean.transform, Vector3.zero, typeof(MeshRenderer));
        GameObject light = Make("Directional Light", Root.transform, new Vector3(0, 20, 0));
        light.tag = "MainLight";
        light.transform.rotation = Quaternion.Euler(50, -30, 0);
    }

    void BuildPlayer()
    {
        // The player starts at (0, 2, 0), three units below the surface, with a Rigidbody and a
        // box collider.
        Player = Make("PlayerFish", Root.transform, new Vector3(0, 2, 0), typeof(Rigidbody), typeof(BoxCollider));
        Player.tag = "Player";
        for (int i = 0; i < 7; i++) Add<AudioSource>(Player);
        Make("Splash", Player.transform, Vector3.zero, typeof(ParticleSystem));

        CameraFollow follow = Add<CameraFollow>(Player);
        follow.cam = MainCamera.GetComponent<Camera>();
        follow.followYScale = 1;

        // The shadow is not parented to the player; ShadowController is given the player's
        // transform instead.
        GameObject shadow = Make("Shadow", Root.transform, Vector3.zero);
        Add<ShadowController>(shadow).obj = Player.transform;
        Make("ShadowPlane", shadow.transform, Vector3.zero, typeof(MeshRenderer));

        CharacterModelSetter models = Add<CharacterModelSetter>(Player);
        models.shadow = shadow;
        // The swoosh is built under Prefabs, so it exists only as an inactive template.
        models.waterSwoosh = Make("WaterSwoosh", Prefabs.transform, Vector3.zero, typeof(MeshRenderer), typeof(Shrink)).transform;
        models.characterModels = new Transform[CharacterNames.Length];
        // characterModels[i] must line up with CharacterNames[i], since the store and the models
        // share the character index.
        for (int i = 0; i < CharacterNames.Length; i++) models.characterModels[i] = Model(i);

        PlayerController = Add<PlayerController>(Player);
        Game = Add<GameController>(Player);
        Game.usesGravity = true;

        BubbleSpawner bubbles = Add<BubbleSpawner>(Player);
        GameObject bubble = Make("Bubble", Prefabs.transform, Vector3.zero, typeof(Rigidbody), typeof(BubbleController));
        bubble.GetComponent<Rigidbody>().useGravity = false;
        bubbles.bubblePrefab = bubble.transform;
        bubbles.bubblesPerSecond = 4;
        bubbles.playsSound = true;

        WaterParticleCreator particles = Add<WaterParticleCreator>(Player);
        particles.particlePrefab = Make("WaterParticle", Prefabs.transform, Vector3.zero, typeof(WaterParticle)).transform;
        particles.particlePrefab.GetComponent<WaterParticle>().moveSpd = 0.2f;
        particles.totalParticles = 20;
        particles.isEnabled = true;

        Add<CollectPearl>(Player);
        Add<PlayerResetter>(Player);
    }

    // One model prefab per store character, in store order.
    Transform Model(int index)
    {
        // Golden Fish, the last entry, reuses FishFlop, so it gets the same four fish parts; the
        // types in this array must follow the order of CharacterNames.
        Type[] flops = { typeof(FishFlop), typeof(SquidFlop), typeof(TurtleFlop), typeof(MantaRayFlop), typeof(FishFlop) };
        GameObject model = Make(CharacterNames[index] + " Model", Prefabs.transform, Vector3.zero);
        Transform t = model.transform;
        // Exactly one of the four branches below builds the child parts, chosen by the model's
        // Flop type, and each part is a bare object at the model's origin.
        if (flops[index] == typeof(FishFlop)) foreach (string part in new[] { "FishBody", "RearFin", "LeftFin", "RightFin" }) Make(part, t, Vector3.zero);
        if (flops[index] == typeof(SquidFlop))
        {
            GameObject body = Make("SquidBody", t, Vector3.zero);
            Make("RightFin", body.transform, Vector3.zero);
            Make("LeftFin", body.transform, Vector3.zero);
            // The tentacles hang from a holder offset half a unit along z from the model's origin.
            GameObject tentacles = Make("SquidTentacles", t, new Vector3(0, 0, 0.5f));
            for (int i = 0; i < 4; i++) Make("Tentacle" + i, tentacles.transform, Vector3.zero);
        }
        if (flops[index] == typeof(TurtleFlop)) foreach (string part in new[] { "RearLeftFin", "RearRightFin", "FrontLeftFin", "FrontRightFin" }) Make(part, t, Vector3.zero);
        if (flops[index] == typeof(MantaRayFlop)) foreach (string part in new[] { "Body", "TailPivot", "LeftFinPivot", "RightFinPivot" }) Make(part, t, Vector3.zero);
        var flop = (Flop)model.AddComponent(flops[index]);
        // Tuning grows with the index: the Manta Ray (3) gets gravity 12.81, jumpForce 475 and
        // swimSpeed 6.5, while the default fish (0) gets 9.81, 400 and 5.
        flop.gravity = 9.81f + index;
        flop.drag = 1.5f;
        flop.jumpForce = 400 + 25 * index;
        flop.swimSpeed = 5 + index * 0.5f;
        // RedX starts hidden, while RightEye is left active.
        flop.RedX = Inactive(Make("RedX", t, Vector3.zero, typeof(MeshRenderer)));
        flop.RightEye = Make("RightEye", t, Vector3.zero, typeof(MeshRenderer));
        return t;
    }

    void BuildScreens()
    {
        GameObject ui = Make("UISoundEffects", Root.transform, Vector3.zero);
        for (int i = 0; i < 3; i++) Add<AudioSource>(ui);
        Sounds = Add<UISoundEffects>(ui);
        IAP = Add<IAPClient>(Make("IAPClient", Root.transform, Vector3.zero));

        // HomeCanvas holds the title and the home screen here, and BuildStore also puts the store
        // under it.
        HomeCanvas = Make("Home Canvas", Root.transform, Vector3.zero);
        Title = Make("Title", HomeCanvas.transform, Vector3.zero, typeof(Text));
        HomeScreen = Make("Home Screen", HomeCanvas.transform, Vector3.zero);
        PearlsLabel = Label("Pearls Count", HomeScreen.transform);
        PearlsLabel.gameObject.tag = "ScoreText";
        Add<PearlsCountLabel>(PearlsLabel.gameObject);
        HighScoreLabel = Label("Best", HomeScreen.transform);
        Add<HighScoreLabel>(HighScoreLabel.gameObject);
        PlayButton = Make("Play Button", HomeScreen.transform, Vector3.zero, typeof(Button));
        PurchaseButton = Make("Purchase Button", HomeScreen.transform, Vector3.zero, typeof(Button));
        Label("Cost", PurchaseButton.transform);

        // Of the screens, only the home screen and the in-game screen start active; the game over,
        // tutorial, settings, high scores and purchase pearls screens start hidden.
        InGameScreen = Make("In-Game Screen", Root.transform, Vector3.zero);
        PauseButton = Make("Pause Button", InGameScreen.transform, Vector3.zero, typeof(Button));
        GameOverScreen = Inactive(Make("Game Over Screen", Root.transform, Vector3.zero));
        ScoreLabel = Label("Score", GameOverScreen.transform);
        NewHighScoreLabel = Inactive(Make("New High Score", GameOverScreen.transform, Vector3.zero, typeof(Text)));
        TutorialScreen = Inactive(Make("Tutorial Screen", Root.transform, Vector3.zero));
        TutorialText = Label("Tutorial Text", TutorialScreen.transform);

        SettingsScreen = Inactive(Make("Settings Screen", Root.transform, Vector3.zero));
        HighScoresScreen = Inactive(Make("High Scores Screen", Root.transform, Vector3.zero));
        PurchasePearlsScreen = Inactive(Make("Purchase Pearls Screen", Root.transform, Vector3.zero));

        // scoreLabel is given the label's GameObject, not its Text component.
        Game.newHighScoreLabel = NewHighScoreLabel;
        Game.inGameScreen = InGameScreen;
        Game.gameOverScreen = GameOverScreen;
        Game.scoreLabel = ScoreLabel.gameObject;
        Game.homeScreen = HomeScreen;
        Game.tutorialScreen = TutorialScreen;
        Game.pauseBtn = PauseButton;
        Game.tutorialText = TutorialText;

        GameOver = Add<GameOverScreenButtons>(GameOverScreen);
        GameOver.uiSfx = Sounds;
        GameOver.homeScreen = HomeScreen;
        GameOver.homeScreenUI = HomeCanvas;
        GameOver.ingameUI = InGameScreen;
        GameOver.cameraFollow = Player.GetComponent<CameraFollow>();

        Settings = Add<SettingsScreenButtons>(SettingsScreen);
        Settings.uiSfx = Sounds;
        Settings.masterMixer = Mixer;
        Settings.baselineLabel = Label("Baseline", SettingsScreen.transform).gameObject;
        Settings.musicVolumeLabel = Label("MusicVolume", SettingsScreen.transform).gameObject;
        Settings.SFXVolumeLabel = Label("SFXVolume", SettingsScreen.transform).gameObject;

        // Program finds these three labels by child name and splits their text into rows, so the
        // names must stay as written.
        foreach (string entry in new[] { "EntryNameLabel", "EntryPlaceLabel", "EntryScoreLabel" }) Label(entry, HighScoresScreen.transform);
        HighScoreScreen = Add<HighScoreScreen>(HighScoresScreen);

        PurchasePearlsLabel = Label("Pearls Label", PurchasePearlsScreen.transform);
        PurchasePearlsButtons = Make("Purchase Pearls Buttons", PurchasePearlsScreen.transform, Vector3.zero);
        // The waiting screen is a hidden child of the purchase screen, so it can only appear while
        // that screen is active.
        WaitingScreen = Inactive(Make("Waiting Screen", PurchasePearlsScreen.transform, Vector3.zero));
        PurchasePearls = Add<PurchasePearlsScreenButtons>(PurchasePearlsScreen);
        PurchasePearls.pearlsLabelText = PurchasePearlsLabel.gameObject;
        PurchasePearls.homeScreenPearlsLabelText = PearlsLabel.gameObject;
        PurchasePearls.waitingScreen = WaitingScreen;
        PurchasePearls.purchasePearlsButtons = PurchasePearlsButtons.transform;
        PurchasePearls.uiSfx = Sounds;
    }

    void BuildStore()
    {
        // With WaterHeight 5, the store sits at (-10, 8, 0) under HomeCanvas, so it is shown and
        // hidden along with the home canvas.
        GameObject storeObj = Make("Store", HomeCanvas.transform, new Vector3(-10, WaterHeight + 3, 0));
        GameObject controller = Make("StoreController", storeObj.transform, Vector3.zero, typeof(AudioSource));
        for (int i = 0; i < CharacterNames.Length; i++)
        {
            // The items line up along -z three units apart: index 0 at z 0 and Golden Fish (4) at
            // z -12.
            GameObject character = Make(CharacterNames[i], controller.transform, new Vector3(0, 0, -3 * i));
            character.tag = "Buyable";
            Make("Model", character.transform, Vector3.zero, typeof(MeshRenderer));
            // The label shows the price as text, for example "150" for the Manta Ray, and
            // PurchaseController gets the same number.
            Make("CostLabel", character.transform, Vector3.zero, typeof(TextMesh)).GetComponent<TextMesh>().text = "" + costs[i];
            Make("Pearl", character.transform, Vector3.zero, typeof(MeshRenderer));
            PurchaseController purchase = Add<PurchaseController>(character);
            purchase.itemName = CharacterNames[i];
            purchase.costPearls = costs[i];
            Add<Spinner>(character);
        }
        // The StoreController goes on the parent of all five items and is added after them; its
        // SKUs are the pearl packs registered in Build.
        Store = Add<StoreController>(controller);
        Store.itemSKUs = new List<string> { "Pearls100", "Pearls500", "Pearls1000" };

        Home = Add<HomeScreenButtons>(HomeScreen);
        Home.uiSfx = Sounds;
        Home.storeTransform = controller.transform;
        Home.purchaseButton = PurchaseButton;
        Home.playButton = PlayButton;
        Home.homeScreen = HomeScreen;
        Home.settingsScreen = SettingsScreen;
        Home.highScoresScreen = HighScoresScreen;
        Home.gameOverScreen = GameOverScreen;
        Home.purchasePearlsScreen = PurchasePearlsScreen;
        Home.homeCanvas = HomeCanvas;
        Home.title = Title;
        Home.storeObj = storeObj;
    }

    // The course: chunks of 40 along -z, each with pearls, an obstacle, a spawn zone and sea life.
    void BuildCourse()
    {
        // The pooler object is tagged now, but its script is added only after all chunks exist.
        GameObject pooler = Make("ChunkPooler", Root.transform, Vector3.zero);
        pooler.tag = "ChunkPooler";
        // A single Rock template under Prefabs is shared by every chunk's spawn zone.
        GameObject obstacle = Make("Rock", Prefabs.transform, Vector3.zero, typeof(BoxCollider), typeof(ObstacleResetter));
        Chunks = new Transform[4];
        for (int c = 0; c < Chunks.Length; c++)
        {
            // All four chunks start at the origin as live children of Root, not under Prefabs, and
            // hold their contents at fixed offsets along -z.
            Transform chunk = Make("Chunk" + c, Root.transform, Vector3.zero, typeof(ChunkResetter)).transform;
            Chunks[c] = chunk;
            for (int p = 0; p < 2; p++)
            {
                // Two trigger spheres of radius 1 at height 3, at z -15 and z -25 within the
                // chunk.
                GameObject pearl = Make("Pearl" + p, chunk, new Vector3(0, 3, -15 - 10 * p), typeof(SphereCollider), typeof(ObjectResetter));
                pearl.GetComponent<SphereCollider>().isTrigger = true;
                pearl.GetComponent<SphereCollider>().radius = 1;
            }
            // The wall at z -30 gets a 2 by 10 by 1 box; centred at y 1, it spans y -4 to 6 and so
            // crosses the water height of 5.
            GameObject wall = Make("Wall", chunk, new Vector3(0, 1, -30), typeof(ObjectResetter));
            Add<BoxCollider>(wall).size = new Vector3(2, 10, 1);

            GameObject zone = Make("SpawnZone", chunk, new Vector3(0, -4, -20), typeof(MeshRenderer));
            Add<RandomSpawner>(zone).obstaclePrefab = new[] { obstacle.transform };
            Add<SpawnZoneResetter>(zone);

            GameObject gull = Make("Seagull", chunk, new Vector3(3, WaterHeight + 4, -25), typeof(NonGameOverCollider), typeof(BoxCollider));
            for (int i = 0; i < 5; i++) Add<AudioSource>(gull);
            Make("RightWing", gull.transform, Vector3.zero);
            Make("LeftWing", gull.transform, Vector3.zero);
            Add<SeagullController>(gull);
            Add<SeagullResetter>(gull);

            GameObject shark = Make("Shark", chunk, new Vector3(3, 1, -15), typeof(AudioSource));
            Make("SharkBody", shark.transform, Vector3.zero, typeof(Animation));
            Add<SharkController>(shark);

            GameObject crab = Make("Crab", chunk, new Vector3(3, -1, -35), typeof(Rigidbody), typeof(AudioSource));
            crab.GetComponent<Rigidbody>().useGravity = false;
            Make("CrabBody", crab.transform, Vector3.zero, typeof(Animation));
            CrabController crabController = Add<CrabController>(crab);
            crabController.distanceToPlayerBeforeJump = 4;
            crabController.jumpVelocity = new Vector3(0, 3, 0);
            Add<CrabResetter>(crab);

            // The jellyfish, at z -5, comes first in each chunk; further along -z come the shark
            // and first pearl at -15, the spawn zone at -20, the seagull and second pearl at -25,
            // the wall at -30 and the crab at -35.
            GameObject jelly = Make("Jellyfish", chunk, new Vector3(3, 3, -5), typeof(BoxCollider), typeof(AudioSource));
            Make("JellyBody", jelly.transform, Vector3.zero, typeof(MeshRenderer));
            Make("ZapLight", jelly.transform, Vector3.zero);
            Add<JellyfishController>(jelly).isVoxelModel = true;
            Add<JellyfishResetter>(jelly);
        }
        ChunkPooler = Add<ChunkPooler>(pooler);
        // The pooler gets its own array holding the same four chunk transforms, so replacing an
        // entry in one array does not change the other.
        ChunkPooler.chunkPrefab = (Transform[])Chunks.Clone();
    }
}
