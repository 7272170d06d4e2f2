/*
 * Each test builds on a scene prepared by SceneTest and advances it frame by frame through Host,
 * then checks the positions and activity of the objects the course scripts create. The first test
 * follows the player down the course to see chunks move ahead in steps of 40 and come back with
 * their pearls reset. The second restarts a chunk many times to see how often its spawn zone's
 * obstacle is shown as playing time grows. The third attaches each generator to a fresh object,
 * points it at one block prefab and counts and locates the clones it places.
 */
using System.Linq;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

public class CourseTests : SceneTest
{
    [Fact]
    public void ChunksComeAheadFortyApartThreeAtATimeAndComeBackReset()
    {
        SwimLevel();
        scene.PlayerController.moveSpeed = 20;
        // The player is put on the pearl, and two frames later the pearl is expected to be
        // inactive.
        Transform pearl = scene.Chunks[0].Find("Pearl0");
        pearl.position = PlayerPosition;
        Host.Frames(2);
        Assert.False(pearl.gameObject.activeSelf);

        // The loop stops after 1000 frames, so a player that stops moving makes the assertions
        // below fail instead of the test spinning forever.
        for (int i = 0; i < 1000 && PlayerPosition.z > -50; i++) Host.Frame();
        Assert.False(scene.Chunks[0].gameObject.activeSelf);
        Assert.Equal(3, scene.Chunks.Count(c => c.gameObject.activeSelf));
        // Chunks 1 to 3 sit 40 apart, at z values of -40, -80 and -120.
        Assert.Equal(new[] { -40f, -80f, -120f }, new[] { 1, 2, 3 }.Select(c => scene.Chunks[c].position.z));
        Assert.True(pearl.gameObject.activeSelf);
        // The pearl taken earlier is active again and back at its local spot, which shows that
        // bringing a chunk back resets its contents.
        Assert.Equal(new Vector3(0, 3, -15), pearl.localPosition);

        for (int i = 0; i < 1000 && PlayerPosition.z > -90; i++) Host.Frame();
        Assert.True(scene.Chunks[0].gameObject.activeSelf);
        // Once the player passes z -90, chunk 0 comes back 40 beyond the last chunk at -120, which
        // is -160.
        Assert.Equal(-160, scene.Chunks[0].position.z);
        Assert.False(scene.Chunks[1].gameObject.activeSelf);
    }

    [Fact]
    public void SpawnZonesHoldARandomObstacleShownMoreOftenTheLongerThePlay()
    {
        Transform zone = scene.Chunks[0].Find("SpawnZone");
        Assert.Equal(1, zone.childCount);
        Transform obstacle = zone.GetChild(0);
        Assert.Equal("Rock(Clone)", obstacle.name);
        Assert.Equal(zone.position, obstacle.position);
        Assert.False(zone.GetComponent<MeshRenderer>().enabled);

        ChunkResetter chunk = scene.Chunks[0].GetComponent<ChunkResetter>();
        int shown = 0;
        for (int i = 0; i < 20; i++)
        {
            chunk.Restart();
            if (obstacle.gameObject.activeSelf) shown++;
        }
        // With the default playing time, the obstacle must be shown at least once and hidden at
        // least once in 20 restarts.
        Assert.InRange(shown, 1, 19);

        // After 60 seconds of play, every restart must show the obstacle.
        scene.Game.timePlayed = 60;
        for (int i = 0; i < 20; i++)
        {
            chunk.Restart();
            Assert.True(obstacle.gameObject.activeSelf);
        }
    }

    [Fact]
    public void TheOtherGeneratorsPlaceWhatTheirFieldsName()
    {
        scene.Player.transform.position = new Vector3(20, 2, 0);
        // The prefab carries a BoxCollider so its clones can be found through FindObjectsOfType.
        // Blocks() keeps only the ones named "Block(Clone)", which leaves out the prefab itself.
        Transform block = GameScene.Make("Block", scene.Prefabs.transform, Vector3.zero, typeof(BoxCollider)).transform;
        SpawnZoneCreator creator = Place("SpawnZoneCreator", Vector3.zero).AddComponent<SpawnZoneCreator>();
        creator.spawnZonePrefab = block;
        ChunkGenerator generator = Place("ChunkGenerator", Vector3.zero).AddComponent<ChunkGenerator>();
        generator.ChunkPrefab = new[] { block, block };
        generator.startChunk = 1;
        MapSpawner map = Place("MapSpawner", Vector3.zero).AddComponent<MapSpawner>();
        map.objectToSpawn = block;
        map.minSpawnInterval = map.maxSpawnInterval = 100;
        map.minX = map.maxX = 7;
        LevelSpawner level = Place("LevelSpawner", Vector3.zero).AddComponent<LevelSpawner>();
        level.pearlPrefab = block;
        level.decorations = new[] { block };
        level.rows = level.cols = 4;
        PastAttempts attempts = Place("PastAttempts", Vector3.zero).AddComponent<PastAttempts>();
        attempts.bonesPrefab = block;
        Host.Frame();
        Transform[] Blocks() { return Object.FindObjectsOfType(typeof(BoxCollider)).Select(c => ((Component)c).transform).Where(t => t.name == "Block(Clone)").ToArray(); }

        // 39 clones are expected after the first frame.
        Assert.Equal(30 + 2 + 6 + 1, Blocks().Length);
        Assert.Contains(Blocks(), b => b.position == new Vector3(0, 12.5f, 25));
        Assert.Contains(Blocks(), b => b.position == new Vector3(0, 0, -40));

        scene.Player.transform.position = new Vector3(20, 2, -10);
        Host.Frame();
        Assert.Contains(Blocks(), b => b.position == new Vector3(0, 0, -80));

        // minX and maxX are both 7, so the only block at x 7 is the one MapSpawner placed.
        Transform moving = Blocks().Single(b => b.position.x == 7);
        float z = moving.position.z;
        // Seconds(1) runs Round(1 / 0.02), which is 50 frames. Over them the block must advance 3
        // in z, checked to 3 decimal places.
        Host.Seconds(1);
        Assert.Equal(z + 3, moving.position.z, 3);
        Host.Seconds(20);
        // The Object == overload counts a destroyed object as null, so this checks that the block
        // was destroyed.
        Assert.True(moving == null);

        attempts.AddAttempt(new Vector3(1, 2, 3));
        Assert.Equal(new Vector3(1, 2, 3), attempts.attempts.Single());
        Assert.Contains(Blocks(), b => b.position == new Vector3(1, 2, 3));

        ChunkGenerator single = Place("Single Chunk Generator", Vector3.zero).AddComponent<ChunkGenerator>();
        single.ChunkPrefab = new[] { block };
        single.generateRandomely = true;
        // The frames run on a worker task with a 5 second limit, so if the one-prefab random
        // generator never finishes, the test fails instead of hanging.
        Assert.True(Task.Run(() => Host.Frames(2)).Wait(5000));
        Assert.Equal(2, Blocks().Count(b => b.position == new Vector3(0, 0, -80)));
    }
}
