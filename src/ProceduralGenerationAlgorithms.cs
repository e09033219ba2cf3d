/*
 * Static grid helpers for the generators: a straight walk in one random cardinal direction, a
 * queue-driven binary space partition of a BoundsInt into room bounds, and builders for every cell
 * of a bound or the cells of a bound missing from a given set. Both set builders scan max
 * inclusively on each axis. Direction2D holds the four unit steps the walk draws from.
 */
using System.Collections.Generic;
using UnityEngine;

public static class ProceduralGenerationAlgorithms {

    /// <summary>
    /// 生成随机过道方向
    /// </summary>
    /// <param name="startPosition"></param>
    /// <param name="corridorLength"></param>
    /// <returns></returns>
    public static List<Vector2Int> RandomWalkCorridor(Vector2Int startPosition, int corridorLength)
    {
        List<Vector2Int> corridor = new List<Vector2Int>();
        // The direction is drawn once, so the corridor is a straight line of corridorLength + 1
        // cells counting the start: from (0,0), length 3, rightward gives (0,0), (1,0), (2,0),
        // (3,0).
        var direction = Direction2D.GetRandomCardinalDirection();
        var currentPosition = startPosition;
        corridor.Add(currentPosition);

        for (int i = 0; i < corridorLength; i++)
        {
            currentPosition += direction;
            corridor.Add(currentPosition);
        }
        return corridor;
    }

    /// <summary>
    /// 队列模拟二叉树地图分割
    /// </summary>
    /// <param name="spaceToSplit"></param>
    /// <param name="minWidth"></param>
    /// <param name="minHeight"></param>
    /// <returns></returns>
    public static List<BoundsInt> BinarySpacePartitioning(BoundsInt spaceToSplit, int minWidth, int minHeight)
    {
        Queue<BoundsInt> roomsQueue = new Queue<BoundsInt>();
        List<BoundsInt> roomList = new List<BoundsInt>();

        roomsQueue.Enqueue(spaceToSplit);
        // The queue gives breadth-first order. Each dequeued bound is either split into two halves
        // that go back on the queue, or kept as a room when no axis reaches twice its minimum; a
        // bound under the minimum on either axis is dropped.
        while (roomsQueue.Count > 0)
        {//模拟二叉树
            var room = roomsQueue.Dequeue();

            //条件
            if (room.size.y >= minHeight)
            {
                if (room.size.x >= minWidth)
                {
                    // About half the time the horizontal cut is tried first, else the vertical
                    // one; each falls back to the other axis when its own axis cannot hold two
                    // minimums.
                    if (Random.value < 0.5f)
                    {
                        //横切
                        if (room.size.y >= minHeight * 2)
                        {
                            SplitHorizontally(minHeight, roomsQueue, room);
                        }
                        else if (room.size.x >= minWidth * 2)
                        {
                            SplitVertically(minWidth, roomsQueue, room);
                        }
                        else if (room.size.x >= minWidth)
                        {
                            if (room.size.y >= minHeight)
                            {
                                // Neither axis reaches twice its minimum, so this bound cannot be
                                // split further and becomes a final room.
                                roomList.Add(room); //不做分割随机在 x轴上画刀子
                            }
                        }
                    }
                    else
                    {
                        //竖切
                        if (room.size.x >= minWidth * 2)
                        {
                            SplitVertically(minWidth, roomsQueue, room);
                        }
                        else if (room.size.y >= minHeight * 2)
                        {
                            SplitHorizontally(minHeight, roomsQueue, room);
                        }
                        else if (room.size.x >= minWidth)
                        {
                            if (room.size.y >= minHeight)
                            {
                                roomList.Add(room); //不做分割随机在 y轴上画刀子
                            }
                        }
                    }
                }   
            }
        }
        // A single-room result reruns the whole partition until the count differs from 1, unless
        // the space is under twice the minimum both ways and one room is all it can hold. A result
        // with zero rooms is returned as is.
        if (roomList.Count == 1 && (spaceToSplit.size.x >= minWidth * 2 || spaceToSplit.size.y >= minHeight * 2))
        {
            return BinarySpacePartitioning(spaceToSplit, minWidth, minHeight);
        }
        return roomList;
    }

    //竖切
    private static void SplitVertically(int minWidth, Queue<BoundsInt> roomsQueue, BoundsInt room)
    {
        // The int Random.Range excludes its upper bound, so xSplit is 1 to size.x - 1 and both
        // halves are non-empty but not held to the minimum: width 25 with xSplit 4 gives widths 4
        // and 21, and with minWidth 10 the 4-wide half is dropped when dequeued.
        var xSplit = Random.Range(1, room.size.x); //生成随机可以切的规格大小

        BoundsInt room1 = new BoundsInt(room.min, new Vector3Int(xSplit, room.size.y, room.size.z));
        // The second half starts where the first ends, so together they cover the original bound
        // with no gap or overlap.
        BoundsInt room2 = new BoundsInt(new Vector3Int(room.min.x + xSplit, room.min.y, room.min.z),
                    new Vector3Int(room.size.x - xSplit, room.size.y, room.size.z));
        roomsQueue.Enqueue(room1);
        roomsQueue.Enqueue(room2);
    }

    //横切
    private static void SplitHorizontally(int minHeight, Queue<BoundsInt> roomsQueue, BoundsInt room)
    {
        // Same scheme on y: height 30 with ySplit 20 gives heights 20 and 10, both still at or
        // above a minHeight of 10.
        var ySplit = Random.Range(1, room.size.y); //生成裁剪的位置
        BoundsInt room1 = new BoundsInt(room.min, new Vector3Int(room.size.x, ySplit, room.size.z));
        BoundsInt room2 = new BoundsInt(new Vector3Int(room.min.x, room.min.y + ySplit, room.min.z),
                    new Vector3Int(room.size.x, room.size.y - ySplit, room.size.z));
        roomsQueue.Enqueue(room1);
        roomsQueue.Enqueue(room2);
    }

    //获得集合的补集
    public static HashSet<Vector2Int> GetComplementCoordinates(HashSet<Vector2Int> originalSet, BoundsInt worldBound)
    {
        HashSet<Vector2Int> complement = new HashSet<Vector2Int>();

        // Both loops include max, so an 80 by 80 bound at (0,0) scans x and y from 0 to 80, 81 by
        // 81 = 6561 cells.
        for (int i = worldBound.min.x; i <= worldBound.max.x; i++)
        {
            for (int j = worldBound.min.y; j <= worldBound.max.y; j++)
            {
                Vector2Int cell = new Vector2Int(i, j);
                if (!originalSet.Contains(cell))
                {
                    complement.Add(cell);
                }
            }
        }

        return complement;
    }

    //生成一个区域所有的Hash表，减少点遍历
    public static HashSet<Vector2Int> GeneraterAreaHash(BoundsInt worldBound)
    {
        HashSet<Vector2Int> area = new HashSet<Vector2Int>();

        // Uses the same inclusive scan as the complement, so the set also holds the row and column
        // at max.
        for (int i = worldBound.min.x; i <= worldBound.max.x; i++)
        {
            for (int j = worldBound.min.y; j <= worldBound.max.y; j++)
            {
                Vector2Int cell = new Vector2Int(i, j);
                area.Add(cell);
            }
        }

        return area;
    }
}

public static class Direction2D //定义一个方向
{
    public static List<Vector2Int> cardinalDirectionsList = new List<Vector2Int>
    {
        new Vector2Int(0, 1), //UP
        new Vector2Int(1, 0), //RIGHT
        new Vector2Int(0, -1), //DOWN
        new Vector2Int(-1, 0), //LEFT
    };

    //获得方向
    public static Vector2Int GetRandomCardinalDirection()
    {
        // The int Random.Range excludes the upper bound, so indexes 0 to 3 each have an equal
        // chance.
        return cardinalDirectionsList[Random.Range(0, cardinalDirectionsList.Count)];
    }
}
