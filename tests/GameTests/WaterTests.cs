/*
 * Checks the water effects around a swimming player: bubbles that vanish above the surface, and a
 * spawner placed elsewhere. It also covers the water particles, shrinking swooshes and a sea
 * surface that moves and fades with the player's height. The shadow must follow the player and
 * take the main light's rotation. Objects are found by type or tag across the whole scene.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class WaterTests : SceneTest
{
    [Fact]
    public void BubblesParticlesAndSwooshesFollowTheSwimmingFish()
    {
        SwimLevel();
        BubbleController[] bubbles = new BubbleController[0];
        // Runs up to 1000 frames until any BubbleController exists.
        for (int i = 0; i < 1000 && bubbles.Length == 0; i++)
        {
            Host.Frame();
            bubbles = Object.FindObjectsOfType(typeof(BubbleController)).Cast<BubbleController>().ToArray();
        }
        Assert.NotEmpty(bubbles);
        BubbleController bubble = bubbles[0];
        // A bubble moved one unit above WaterHeight is inactive after one frame.
        bubble.transform.position = new Vector3(0, GameScene.WaterHeight + 1, 0);
        Host.Frame();
        Assert.False(bubble.gameObject.activeSelf);
        // A second spawner at x 50 reuses the player's bubble prefab. The wait ends once any
        // bubble sits exactly at x 50.
        BubbleSpawner quiet = Place("Quiet Bubbles", new Vector3(50, 0, 0)).AddComponent<BubbleSpawner>();
        quiet.bubblePrefab = scene.Player.GetComponent<BubbleSpawner>().bubblePrefab;
        for (int i = 0; i < 1000 && !Object.FindObjectsOfType(typeof(BubbleController)).Any(b => ((Component)b).transform.position.x == 50); i++) Host.Frame();
        Assert.Contains(Object.FindObjectsOfType(typeof(BubbleController)), b => ((Component)b).transform.position.x == 50);

        WaterParticle[] particles = Object.FindObjectsOfType(typeof(WaterParticle)).Cast<WaterParticle>().ToArray();
        // Twenty particles are expected. After 1.2 s they move between frames, and at least one
        // lies 9.4 to 10.1 units behind the player's z.
        Assert.Equal(20, particles.Length);
        Host.Seconds(1.2f);
        Vector3 before = particles[0].transform.position;
        Host.Frame();
        Assert.NotEqual(before, particles[0].transform.position);
        Assert.Contains(particles, p => p.transform.position.z > PlayerPosition.z - 10.1f && p.transform.position.z < PlayerPosition.z - 9.4f);

        Shrink[] swooshes = Object.FindObjectsOfType(typeof(Shrink)).Cast<Shrink>().ToArray();
        Assert.NotEmpty(swooshes);
        // The largest swoosh by scale magnitude is picked. After 0.3 s its size must be between
        // half and nine tenths of that.
        Transform swoosh = swooshes.OrderByDescending(w => w.transform.localScale.magnitude).First().transform;
        float scale = swoosh.localScale.magnitude;
        Host.Seconds(0.3f);
        Assert.InRange(swoosh.localScale.magnitude, scale * 0.5f, scale * 0.9f);
    }

    [Fact]
    public void TheSurfaceStepsAlongAndClearsAsTheFishRisesAndTheShadowShowsUnderWater()
    {
        Transform surface = GameObject.FindGameObjectWithTag("SeaSurface").transform;
        Material water = surface.GetChild(0).GetComponent<MeshRenderer>().material;
        Host.Frame();
        // (byte)(0.1f * 255) truncates 25.5 to 25, the alpha before the player moves. With the
        // player at WaterHeight + 0.6 and z -25, the surface is expected at z -20 with alpha 76,
        // from 0.3.
        Assert.Equal((byte)(0.1f * 255), ((Color32)water.GetColor("_Color")).a);
        scene.Player.transform.position = new Vector3(0, GameScene.WaterHeight + 0.6f, -25);
        Host.Frame();
        Assert.Equal(-20, surface.position.z);
        Assert.Equal((byte)(0.3f * 255), ((Color32)water.GetColor("_Color")).a);

        Transform shadow = Object.FindObjectOfType<ShadowController>().transform;
        // The shadow sits on the player and its child is hidden at that height. At y 1 the child
        // shows and the shadow matches the main light's rotation.
        Assert.Equal(PlayerPosition, shadow.position);
        Assert.False(shadow.GetChild(0).gameObject.activeSelf);
        scene.Player.transform.position = new Vector3(0, 1, -25);
        Host.Frame();
        Assert.True(shadow.GetChild(0).gameObject.activeSelf);
        Assert.Equal(GameObject.FindGameObjectWithTag("MainLight").transform.rotation.eulerAngles, shadow.eulerAngles);
    }
}
