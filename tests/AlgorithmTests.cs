using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class AlgorithmTests
{
    [Fact]
    public void BinarySpacePartitioning_GivesDisjointRoomsInsideTheSpace()
    {
        // The splits are random, so a few partitions take different branches. A 20x12 space
        // mostly splits into one room and a dropped piece, which the partition must not return.
        var spaces = new[]
        {
            new BoundsInt(new Vector3Int(5, -3, 0), new Vector3Int(60, 45, 0)),
            new BoundsInt(new Vector3Int(0, 0, 0), new Vector3Int(20, 12, 0))
        };
        // Ten runs per space, so a random branch that breaks a rule rarely slips through.
        for (int run = 0; run < 20; run++)
        {
            var space = spaces[run % 2];
            var rooms = ProceduralGenerationAlgorithms.BinarySpacePartitioning(space, 10, 8);

            // Both spaces are bigger than the minimum room in each axis, so neither may come back
            // as exactly one room.
            Assert.NotEqual(1, rooms.Count);
            // One set for all rooms of a run: Add returns false on a repeated cell, so any overlap
            // between rooms fails.
            var cells = new HashSet<Vector2Int>();
            foreach (var room in rooms)
            {
                Assert.True(room.size.x >= 10 && room.size.y >= 8);
                Assert.True(room.min.x >= space.min.x && room.min.y >= space.min.y);
                // max is exclusive, so a room reaching the far edge has the same max as the space.
                Assert.True(room.max.x <= space.max.x && room.max.y <= space.max.y);
                for (int x = room.min.x; x < room.max.x; x++)
                {
                    for (int y = room.min.y; y < room.max.y; y++)
                    {
                        Assert.True(cells.Add(new Vector2Int(x, y)));
                    }
                }
            }
        }
    }

    [Fact]
    public void BinarySpacePartitioning_SpaceTooSmallToSplitGivesNoRoomOrItself()
    {
        // 9 wide is under the 10 minimum, so no room fits. 15x19 fits 10x10 but is under 20 in
        // both axes, so it cannot split and comes back whole.
        var space = new BoundsInt(new Vector3Int(0, 0, 0), new Vector3Int(9, 30, 0));
        var oneRoom = new BoundsInt(new Vector3Int(0, 0, 0), new Vector3Int(15, 19, 0));

        Assert.Empty(ProceduralGenerationAlgorithms.BinarySpacePartitioning(space, 10, 10));
        Assert.Equal(oneRoom, Assert.Single(ProceduralGenerationAlgorithms.BinarySpacePartitioning(oneRoom, 10, 10)));
    }

    [Fact]
    public void RandomWalkCorridor_IsAStraightRunFromTheStart()
    {
        var start = new Vector2Int(3, -2);

        var corridor = ProceduralGenerationAlgorithms.RandomWalkCorridor(start, 6);

        // Six steps plus the start cell.
        Assert.Equal(7, corridor.Count);
        Assert.Equal(start, corridor[0]);
        // The first step sets the direction for the whole run.
        var step = new Vector2Int(corridor[1].x - start.x, corridor[1].y - start.y);
        Assert.Contains(step, Direction2D.cardinalDirectionsList);
        for (int i = 1; i < corridor.Count; i++)
        {
            Assert.Equal(corridor[i - 1] + step, corridor[i]);
        }
    }

    [Fact]
    public void AreaHashAndComplement_CoverTheBoundWithItsMaxEdge()
    {
        var bound = new BoundsInt(new Vector3Int(-1, 2, 0), new Vector3Int(3, 2, 0));
        var taken = new HashSet<Vector2Int> { new Vector2Int(-1, 2), new Vector2Int(2, 4), new Vector2Int(9, 9) };

        var area = ProceduralGenerationAlgorithms.GeneraterAreaHash(bound);
        var complement = ProceduralGenerationAlgorithms.GetComplementCoordinates(taken, bound);

        var expected = new HashSet<Vector2Int>();
        // The expected area includes the max edge: x from -1 to 2 and y from 2 to 4 gives 4x3 = 12
        // cells, not the 3x2 of size. (9,9) lies outside, so ExceptWith removes only two cells.
        for (int x = -1; x <= 2; x++)
        {
            for (int y = 2; y <= 4; y++)
            {
                expected.Add(new Vector2Int(x, y));
            }
        }
        Assert.True(expected.SetEquals(area));
        expected.ExceptWith(taken);
        Assert.True(expected.SetEquals(complement));
    }
}
