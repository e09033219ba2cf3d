using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Tilemaps;
using Xunit;

// The scene is shared by the whole process, so these tests run one after another in this class.
public class SceneTests
{
    /// <summary>
    /// The test asks only that at least one of these tile names appears.
    /// </summary>
    private static readonly HashSet<string> decorations = new HashSet<string> { "water", "tree", "slope", "treeRoot", "woodenPile", "flower", "mushroom" };

    private static string TileUnder(Scene scene, GameObject obj)
    {
        var tilemap = scene.tilemapVisualizer.groundTilemap;
        // A cell with no tile gives null here, not an exception.
        return tilemap.GetTile(tilemap.WorldToCell(obj.transform.position))?.name;
    }

    [Fact]
    public void GenerateGround_PaintsGrassWallFencesRoadsAndDecorations()
    {
        var scene = new Scene();
        var generator = scene.generator;
        // Decorations keep their own density when no creatures are wanted.
        Scene.SetSerializedField(generator, "paluDensity", 0f);

        generator.GenerateGround();

        var painted = new HashSet<string>();
        // From -1 to areaWidth+1 covers the area plus a one-cell ring around it. The ring must
        // hold wall on the ground map and nothing on the base map. The area inside runs from 0 to
        // areaWidth inclusive.
        for (int x = -1; x <= generator.areaWidth + 1; x++)
        {
            for (int y = -1; y <= generator.areaHeight + 1; y++)
            {
                var cell = new Vector3Int(x, y, 0);
                var ground = scene.tilemapVisualizer.groundTilemap.GetTile(cell)?.name;
                if (x == -1 || y == -1 || x == generator.areaWidth + 1 || y == generator.areaHeight + 1)
                {
                    Assert.Equal("wall", ground);
                    Assert.Null(scene.tilemapVisualizer.baseTilemap.GetTile(cell));
                }
                else
                {
                    Assert.Equal("grass", scene.tilemapVisualizer.baseTilemap.GetTile(cell)?.name);
                    painted.Add(ground);
                }
            }
        }
        Assert.Contains("fence", painted);
        Assert.Contains("road", painted);
        Assert.DoesNotContain("wall", painted);
        Assert.True(painted.Overlaps(decorations));
    }

    [Fact]
    public void GenerateGround_SpawnsPlayerWithCameraRewardAndCreaturesInRooms()
    {
        var scene = new Scene();

        scene.generator.GenerateGround();

        var player = Assert.Single(GameObject.FindGameObjectsWithTag("Player"));
        // The camera must both follow and look at the player's own transform.
        Assert.Same(player.transform, scene.virtualCamera.Follow);
        Assert.Same(player.transform, scene.virtualCamera.LookAt);
        Assert.Equal("road", TileUnder(scene, player));
        Assert.Equal("road", TileUnder(scene, Assert.Single(GameObject.FindGameObjectsWithTag("Treasure"))));
        var creatures = GameObject.FindGameObjectsWithTag("Enemy");
        Assert.NotEmpty(creatures);
        // Room interiors hold no ground tile but fences and roads.
        Assert.All(creatures, creature => Assert.Null(TileUnder(scene, creature)));
    }

    [Fact]
    public void GenerateGround_AgainLeavesNothingOfTheEarlierLevel()
    {
        var scene = new Scene();
        scene.generator.GenerateGround();
        // This cell lies outside the area and its ring, and tiles are planted there between the
        // two runs. They must be gone after the second run.
        var stray = new Vector3Int(-9, -9, 0);
        scene.tilemapVisualizer.groundTilemap.SetTile(stray, new TileBase());
        scene.tilemapVisualizer.baseTilemap.SetTile(stray, new TileBase());

        scene.generator.GenerateGround();

        // The earlier player and treasure must be removed, not kept beside the new ones.
        Assert.Single(GameObject.FindGameObjectsWithTag("Player"));
        Assert.Single(GameObject.FindGameObjectsWithTag("Treasure"));
        Assert.Null(scene.tilemapVisualizer.groundTilemap.GetTile(stray));
        Assert.Null(scene.tilemapVisualizer.baseTilemap.GetTile(stray));
    }

    [Fact]
    public void IndexPastTheTables_PaintsAndSpawnsNothing()
    {
        var scene = new Scene();
        var cell = new Vector2Int(3, 3);

        // Count is one past the last valid index.
        scene.tilemapVisualizer.PaintGroundTiles(new[] { cell }, scene.tilemapVisualizer.indexToTile.Count);

        Assert.Null(scene.tilemapVisualizer.groundTilemap.GetTile((Vector3Int)cell));
        // An index past the prefab table gives null instead of throwing.
        Assert.Null(scene.prefabVisualizer.ObjectInstance((Vector3Int)cell, scene.prefabVisualizer.indexToPrefab.Count));
    }
}
