/*
 * Tests the level-editing components, which act during the next frame once a flag field is set.
 * LevelDesigner merges several box blocks into one scaled copy of a prefab and cuts a scaled block
 * into unit copies. Snap, RotationFixer and ColliderRemover tidy a group's children.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class EditorToolsTests : SceneTest
{
    /// <summary>
    /// Blocks carry a BoxCollider, which ColliderRemover takes away and which the split check uses
    /// to find the clones.
    /// </summary>
    Transform Block(string name, Transform parent, Vector3 position)
    {
        return GameScene.Make(name, parent, position, typeof(BoxCollider)).transform;
    }

    [Fact]
    public void LevelDesignerCombinesBlocksIntoOneAndSplitsOneIntoUnits()
    {
        Transform prefab = Block("Block", scene.Prefabs.transform, Vector3.zero);
        Transform level = Place("Level", new Vector3(100, 0, 0)).transform;
        LevelDesigner designer = level.gameObject.AddComponent<LevelDesigner>();
        designer.blockPrefab = prefab;
        designer.blocksToCombine = new[] { Block("a", level, new Vector3(0, 0, 0)), Block("b", level, new Vector3(2, 0, 0)), Block("c", level, new Vector3(2, 1, 3)) };
        designer.combine = true;
        Host.Frame();
        Transform combined = GameObject.Find("Block(Clone)").transform;
        // The expected numbers are the bounds of three unit boxes at (0,0,0), (2,0,0) and (2,1,3).
        // On x, -0.5 to 2.5 gives size 3 and centre 1, which becomes 101 after the level's 100. On
        // y the result is size 2 and centre 0.5; on z, size 4 and centre 1.5.
        Assert.Equal(new Vector3(101, 0.5f, 1.5f), combined.position);
        Assert.Equal(new Vector3(3, 2, 4), combined.localScale);
        Assert.Empty(designer.blocksToCombine);
        Assert.Equal(0, level.childCount);

        Transform big = Block("Big", level, new Vector3(0, 0.5f, 0));
        big.localScale = new Vector3(2, 1, 3);
        designer.blockToSplit = big;
        designer.split = true;
        Host.Frame();
        Transform[] units = level.GetComponentsInChildren<BoxCollider>().Select(c => c.transform).Where(t => t.name == "Block(Clone)").ToArray();
        // A 2 by 1 by 3 block yields 2 × 1 × 3 = 6 unit blocks, with centres at x 99.5 or 100.5
        // and z -1, 0 or 1.
        Assert.Equal(6, units.Length);
        Assert.Contains(units, u => u.position == new Vector3(99.5f, 0.5f, -1));
        Assert.Contains(units, u => u.position == new Vector3(100.5f, 0.5f, 1));
    }

    [Fact]
    public void SnapRotationFixerAndColliderRemoverTidyChildren()
    {
        Transform group = Place("Group", new Vector3(100, 0, 0)).transform;
        Transform rock = Block("Rock", group, new Vector3(0.123f, 1.04f, 0));
        rock.localScale = new Vector3(1.01f, 1, 1);
        rock.rotation = Quaternion.Euler(0, 30, 0);
        Transform rockFar = Block("Rock Far", group, new Vector3(50, 0, 0));
        Transform rockOutside = Block("Rock Outside", group, new Vector3(5, 0, 0));
        Transform tree = Block("Tree", group, new Vector3(0, 0, 3));
        Snap snap = group.gameObject.AddComponent<Snap>();
        snap.snapPosition = true;
        RotationFixer fixer = group.gameObject.AddComponent<RotationFixer>();
        fixer.runNow = true;
        ColliderRemover remover = group.gameObject.AddComponent<ColliderRemover>();
        remover.transformToModify = group;
        remover.nameContains = new[] { "Rock" };
        remover.nameDoesntContain = new[] { "Far" };
        remover.minX = 99;
        remover.maxX = 101;
        remover.removeColliders = true;
        Host.Frame();

        // Both values fit a 0.05 grid, with 0.123 going to 0.1 and 1.04 to 1.05; snapPosition then
        // reads false, so each setting of the flag acts once.
        Assert.Equal(new Vector3(0.1f, 1.05f, 0), rock.localPosition);
        Assert.False(snap.snapPosition);
        snap.snapScale = true;
        Host.Frame();
        Assert.Equal(new Vector3(1, 1, 1), rock.localScale);
        Assert.Equal(Vector3.zero, rock.eulerAngles);
        // Only Rock passes every filter: Rock Far contains "Far", Rock Outside sits at world x 105
        // outside 99..101, and Tree lacks "Rock".
        Assert.Null(rock.GetComponent<BoxCollider>());
        Assert.NotNull(rockFar.GetComponent<BoxCollider>());
        Assert.NotNull(rockOutside.GetComponent<BoxCollider>());
        Assert.NotNull(tree.GetComponent<BoxCollider>());
    }
}
