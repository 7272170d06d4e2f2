/*
 * Runs the sea creatures through hosted frames and checks what each one does. The seagull calls,
 * dives, splashes and flies off, and it drops a rider during its roll. The shark, crab and
 * jellyfish react when the player is moved next to them, and each creature's resetter puts it
 * back. The last test builds small movers by hand with Place and GameScene.Make and checks their
 * motion after one and two seconds. Creatures are looked up by name under the first chunk.
 */
using System;
using UnityEngine;
using Xunit;

public class SeaLifeTests : SceneTest
{
    /// <summary>
    /// Transform.Find matches a name among the first chunk's children, so a creature placed
    /// anywhere else comes back null.
    /// </summary>
    Transform Creature(string name) { return scene.Chunks[0].Find(name); }

    [Fact]
    public void TheSeagullCallsDivesLeavesTheWaterAndFliesAway()
    {
        SwimLevel();
        Transform gull = Creature("Seagull");
        SeagullController controller = gull.GetComponent<SeagullController>();
        AudioSource[] sounds = gull.GetComponents<AudioSource>();
        // Runs at most 500 frames, until audio source index 4 starts. The gull is then expected
        // within 8 units of the player along z and still out of the water.
        for (int i = 0; i < 500 && !sounds[4].isPlaying; i++) Host.Frame();
        Assert.InRange(gull.position.z - PlayerPosition.z, -8, 8);
        Assert.False(controller.hitWater);

        // A second wait, also capped at 500 frames, for the dive to reach the water. The splash is
        // checked on source 0, and the gull must be below GameScene.WaterHeight.
        for (int i = 0; i < 500 && !controller.hitWater; i++) Host.Frame();
        Assert.True(controller.hitWater);
        Assert.True(sounds[0].isPlaying);
        Assert.True(gull.position.y < GameScene.WaterHeight);

        // With the player halted, the gull is expected back above the water after 2.5 s. It should
        // then move toward lower z over the next second, with one of sources 1 to 3 playing.
        scene.PlayerController.moveSpeed = 0;
        Host.Seconds(2.5f);
        Assert.True(gull.position.y > GameScene.WaterHeight);
        float z = gull.position.z;
        Host.Seconds(1);
        Assert.True(gull.position.z < z);
        Assert.True(sounds[1].isPlaying || sounds[2].isPlaying || sounds[3].isPlaying);
    }

    [Fact]
    public void ASeagullsRollDropsItsRiderAndTheResetterMendsIt()
    {
        SwimLevel();
        Transform gull = Creature("Seagull");
        // One unit behind the player along z, the gull is close enough that three frames later the
        // player controller reports riding it.
        gull.position = PlayerPosition + new Vector3(0, 0, -1);
        Host.Frames(3);
        Assert.Same(gull, scene.PlayerController.riding);
        SeagullController controller = gull.GetComponent<SeagullController>();
        // Forcing hitWater and a barrelRollTimer of 7.9 skips the dive. The loop then allows up to
        // 300 frames for riding to clear, after which the gull's box collider is off.
        controller.hitWater = true;
        controller.barrelRollTimer = 7.9f;
        for (int i = 0; i < 300 && scene.PlayerController.riding != null; i++) Host.Frame();
        Assert.Null(scene.PlayerController.riding);
        Assert.False(gull.GetComponent<BoxCollider>().enabled);

        // Restart is called directly with no frame in between. Its effects are checked at once:
        // collider on, timer 0, hitWater cleared and local position (3, WaterHeight + 4, -25).
        gull.GetComponent<SeagullResetter>().Restart();
        Assert.True(gull.GetComponent<BoxCollider>().enabled);
        Assert.Equal(0, controller.barrelRollTimer);
        Assert.False(controller.hitWater);
        Assert.Equal(new Vector3(3, GameScene.WaterHeight + 4, -25), gull.localPosition);
    }

    [Fact]
    public void SharkCrabAndJellyfishAnswerAPlayerNearby()
    {
        SwimLevel();
        scene.PlayerController.moveSpeed = 0;
        Transform shark = Creature("Shark");
        // The player is put 1 up and 1.5 behind the shark. Two frames later the shark's sound
        // plays, and ten frames after that the shark sits higher than before.
        scene.Player.transform.position = shark.position + new Vector3(0, 1, -1.5f);
        Host.Frames(2);
        Assert.True(shark.GetComponent<AudioSource>().isPlaying);
        float y = shark.position.y;
        Host.Frames(10);
        Assert.True(shark.position.y > y);

        Transform crab = Creature("Crab");
        CrabController crabController = crab.GetComponent<CrabController>();
        // Five units above, the crab does not jump, while three units above it does, so its
        // trigger distance lies between the two heights.
        scene.Player.transform.position = crab.position + new Vector3(0, 5, 0);
        Host.Frames(2);
        Assert.False(crabController.hasJumped);
        scene.Player.transform.position = crab.position + new Vector3(0, 3, 0);
        Host.Frames(2);
        Assert.True(crabController.hasJumped);
        Host.Frames(2);
        // Two frames after the jump the crab has risen above -0.9 from its reset height of -1. It
        // also fidgets at animation speed 1 and loops its click.
        Assert.True(crab.localPosition.y > -0.9f);
        Assert.True(crabController.anim.isPlaying);
        Assert.Equal(1, crabController.anim["CrabFidgeting"].speed);
        AudioSource click = crab.GetComponent<AudioSource>();
        Assert.True(click.isPlaying && click.loop);
        // After 3.1 s the click has stopped and the fidget animation is frozen at speed 0. Restart
        // then clears hasJumped, the local position and the rigidbody's velocity.
        Host.Seconds(3.1f);
        Assert.False(click.isPlaying);
        Assert.Equal(0, crabController.anim["CrabFidgeting"].speed);
        crab.GetComponent<CrabResetter>().Restart();
        Assert.False(crabController.hasJumped);
        Assert.Equal(new Vector3(3, -1, -35), crab.localPosition);
        Assert.Equal(Vector3.zero, crab.GetComponent<Rigidbody>().velocity);

        Transform jelly = Creature("Jellyfish");
        JellyfishController jellyfish = jelly.GetComponent<JellyfishController>();
        Transform light = jelly.Find("ZapLight");
        // The first child's scale is sampled before five frames pass, so the check shows the body
        // changing scale before the player comes near.
        Vector3 body = jelly.GetChild(0).localScale;
        Host.Frames(5);
        Assert.NotEqual(body, jelly.GetChild(0).localScale);
        // Moving the player onto the jellyfish sets playedZap, plays its sound and shows the
        // ZapLight child, which is hidden again within 0.4 s.
        scene.Player.transform.position = jelly.position;
        Host.Frames(2);
        Assert.True(jellyfish.playedZap);
        Assert.True(jelly.GetComponent<AudioSource>().isPlaying);
        Assert.True(light.gameObject.activeSelf);
        Host.Seconds(0.4f);
        Assert.False(light.gameObject.activeSelf);
        jelly.GetComponent<JellyfishResetter>().Restart();
        Assert.False(jellyfish.playedZap);
    }

    [Fact]
    public void TheSmallMoversMoveAsTheirFieldsSay()
    {
        SwimLevel();
        // The background fish's Rigidbody has gravity off, so falling cannot account for its
        // movement. Its Fish child gets the four named parts before FishFlop is added.
        GameObject background = Place("Background Fish", new Vector3(10, 0, 0), typeof(Rigidbody));
        background.GetComponent<Rigidbody>().useGravity = false;
        GameObject flopObject = GameScene.Make("Fish", background.transform, Vector3.zero);
        foreach (string part in new[] { "FishBody", "RearFin", "LeftFin", "RightFin" }) GameScene.Make(part, flopObject.transform, Vector3.zero);
        flopObject.AddComponent<FishFlop>();
        background.AddComponent<BackgroundFishController>();
        Transform propeller = Place("Propeller", new Vector3(10, 0, 10), typeof(PropellerController)).transform;
        FishWheel wheel = Place("Wheel", new Vector3(10, 0, 20)).AddComponent<FishWheel>();
        wheel.spin = new Vector3(0, 0, 90);
        Transform floating = Place("Float", new Vector3(10, 0, 30), typeof(Float)).transform;
        Wobble wobble = Place("Wobble", new Vector3(10, 0, 40)).AddComponent<Wobble>();
        // The wobble moves at 2 along x over a distance of 2. After two seconds in all, it must be
        // within half a unit of its starting x of 10.
        wobble.velocity = new Vector3(2, 0, 0);
        wobble.distance = 2;
        Spinner spinner = Place("Spinner", new Vector3(10, 0, 50)).AddComponent<Spinner>();
        GameScene.Make("Model", spinner.transform, Vector3.zero);
        // The spinner's y angle is checked at 200 only after the second Host.Seconds call, so two
        // seconds have passed by then.
        spinner.spinSpeed = new Vector3(0, 2, 0);
        // The diving gull starts at height 9 and z -5. By the two-second mark it must be lower and
        // further toward negative z.
        SeagullDive dive = Place("Diving Gull", new Vector3(10, 9, -5)).AddComponent<SeagullDive>();
        dive.gameObject.AddComponent<BoxCollider>();
        // After one second the background fish must be at negative z and the flop direction
        // nonzero. The propeller must be at 50 degrees and the wheel at 90, matching its z spin of
        // 90. The float must have moved, but by no more than 0.2.
        Host.Seconds(1);

        Assert.True(background.transform.position.z < 0);
        Assert.NotEqual(0, flopObject.GetComponent<FishFlop>().bodyDir);
        Assert.Equal(50, propeller.eulerAngles.y, 0);
        Assert.Equal(90, wheel.transform.eulerAngles.z, 0);
        Assert.NotEqual(new Vector3(10, 0, 30), floating.position);
        Assert.InRange(Vector3.Distance(floating.position, new Vector3(10, 0, 30)), 0, 0.2f);
        Host.Seconds(1);
        Assert.InRange(wobble.transform.position.x, 9.5f, 10.5f);
        Assert.Equal(200, spinner.transform.eulerAngles.y, 0);
        Assert.True(dive.transform.position.y < 9);
        Assert.True(dive.transform.position.z < -5);
    }
}
