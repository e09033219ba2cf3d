/*
 * Builds one area: paints base ground over the bound, partitions it into rooms, paints a wall ring
 * outside the bound and a fence rectangle inset by offset in each room, then links room centers
 * with widened corridors, always moving to the nearest unlinked center. The player spawns in a
 * random start room with the camera bound to it, and the 'pleasure' prefab in the last room
 * linked. Decoration tiles are then scattered outside room interiors and corridors, and prefabs
 * from sizeToPalu over room interiors away from fences, corridors and the start room. Each
 * placement grows a shared blocked-cell set by its footprint plus a ring.
 */
using Cinemachine;
using System.Collections.Generic;
using UnityEngine;


//房间优先生成算法,区域类型
public class RoomFirstAreaGenerator : AbstractGroundGenerator
{
    [SerializeField]
    public int areaWidth = 80; //区域大小

    [SerializeField]
    public int areaHeight = 80;

    [SerializeField]
    private int minRoomWidth = 10; //房间最小生成大小
    
    [SerializeField]
    private int minRoomHeight = 10;

    [SerializeField, Range(0, 10)]
    private int offset = 2; //地图（Ground）装饰物范围偏移

    /// <summary>
    /// Every corridor path cell becomes a square of side 2 × this + 1, so 1 gives roads 3 cells
    /// wide.
    /// </summary>
    [SerializeField]
    [Tooltip("道路往外延展宽度")]
    private int roadExtandWidth = 1;

    /// <summary>
    /// Each free candidate anchor draws one random value in [0,1] and gets an item only if the
    /// value is at or below its type's density.
    /// </summary>
    [SerializeField]
    [Tooltip("装饰生成密度")]
    [Range(0, 1)]
    private float decorativeDensity = 0.9f; //装饰物生成密度

    [SerializeField]
    [Tooltip("帕鲁生成密度")]
    [Range(0, 1)]
    private float paluDensity = 0.15f; //帕鲁生成密度

    [SerializeField]
    [Tooltip("绑定主角的摄像头")]
    private CinemachineVirtualCamera virtualCamera;


    protected override void RunProceduralGeneration()
    {
        CreateRooms();
    }

    /// <summary>
    /// 生成区域
    /// </summary>
    private void CreateRooms()
    {
        // The z size is 0, which is fine for 2D. BoundsInt.max is exclusive, but the painters
        // include it, so the grass covers x from startPosition.x to startPosition.x + areaWidth.
        BoundsInt areaBounds = new BoundsInt((Vector3Int)startPosition, new Vector3Int(areaWidth, areaHeight, 0));

        tilemapVisualizer.PaintBaseGroundTiles(areaBounds);
        // An area under the minimum on either axis yields no rooms, and ConnectRooms then indexes
        // an empty list and throws.
        var rooms = ProceduralGenerationAlgorithms.BinarySpacePartitioning(areaBounds, minRoomWidth, minRoomHeight);

        // floor starts as just the fence cells; it later gains corridors and room interiors and
        // becomes the decoration barrier.
        HashSet<Vector2Int> floor = CreateSimpleRooms(rooms); //房间内部围栏

        // The wall sits one cell beyond min and max, enclosing the grass painted from min to max
        // inclusive: for an area from 0 to 80 it runs along -1 and 81.
        HashSet<Vector2Int> areaWall = GeneratorWall(areaBounds); //地图围墙生成
        tilemapVisualizer.PaintGroundTiles(areaWall, tilemapVisualizer.indexToTile["wall"]);

        List<Vector2Int> roomCenters = new List<Vector2Int>(); //房间中心点
        HashSet<Vector2Int> roomsPoint = new HashSet<Vector2Int>(); //房间所有点
        foreach (var room in rooms)
        {
            roomsPoint.UnionWith(RoomPointToHash(room));
            // Centers are added in room order, so roomCenters[k] belongs to rooms[k], which the
            // start-room lookup relies on. A room at (0,0) of size 15 by 20 has center (7.5, 10),
            // rounded to (8, 10).
            roomCenters.Add((Vector2Int)Vector3Int.RoundToInt(room.center));
        }
        tilemapVisualizer.PaintGroundTiles(floor, tilemapVisualizer.indexToTile["fence"]); //el房间内部围栏 生成

        // Removing fences leaves the interior cells on both sides of the fence line.
        roomsPoint.ExceptWith(floor);
        //地图道路生成
        int startRoomIndex = 0;
        // ConnectRooms consumes roomCenters by removing entries and writes the chosen start room's
        // index back into startRoomIndex.
        HashSet<Vector2Int> corridors = ConnectRooms(roomCenters, roadExtandWidth, ref startRoomIndex);//将路径也纳入到tileRemove,避免路上生成东西
        tilemapVisualizer.PaintGroundTiles(corridors, tilemapVisualizer.indexToTile["road"]);

        // With fences, corridors and room interiors all blocked, decorations land only on cells
        // outside room interiors and off corridors.
        floor.UnionWith(corridors);
        floor.UnionWith(roomsPoint);
        //装饰物生成
        GeneratorDecoration(floor, areaBounds, tilemapVisualizer.indexToTile, tilemapVisualizer.sizeToTile,
            tilemapVisualizer.ringToTile, "tile");

        //帕鲁生成
        roomsPoint.ExceptWith(corridors);
        // No prefab spawns inside the player's start room.
        roomsPoint.ExceptWith(ProceduralGenerationAlgorithms.GeneraterAreaHash(rooms[startRoomIndex]));
        // The complement flips eligibility: every area cell that is not a free interior cell
        // becomes a barrier, so prefabs land only on the remaining interior cells.
        HashSet<Vector2Int> fillFloor = ProceduralGenerationAlgorithms.GetComplementCoordinates(roomsPoint, areaBounds);

        // fillFloor is shared across rooms, so rings from earlier rooms keep blocking cells for
        // later ones.
        foreach (var room in rooms)
        {
            GeneratorDecoration(fillFloor, room, prefabVisualizer.indexToPrefab,
                prefabVisualizer.sizeToPalu, prefabVisualizer.ringToPalu, "palu");
        }

    }

    /// <summary>
    /// 装饰物生成
    /// </summary>
    /// <param name="barrier"></param>
    private void GeneratorDecoration(HashSet<Vector2Int> barrier, BoundsInt world, Dictionary<string, int> indexToDic,
         Dictionary<string, Vector2Int> sizeToDic, Dictionary<string, int> ringToDic, string type)
    {
        // Entries are handled in table order, and each placed item grows barrier at once, so later
        // anchors and later entries both avoid earlier items.
        foreach (var prefabSizeD in sizeToDic)
        {
           
            // Keys 'player' and 'pleasure' are never scattered here; ConnectRooms places those
            // two.
            if (prefabSizeD.Key == "player" || prefabSizeD.Key == "pleasure")
            {
                continue; //跳过角色与主角生成
            }
            int extandX = prefabSizeD.Value.x;
            int extandY = prefabSizeD.Value.y;
          
            // Anchors stop before max - size: for a world with max x 80 and an item 1 wide, the
            // last anchor x is 78.
            for (int i = world.min.x; i < world.max.x - extandX; i++) 
            {
                for (int j = world.min.y; j < world.max.y - extandY; j++)
                {
                    bool isAllAreaEmpty = CheckTileArea(barrier, world, new Vector2Int(i, j), prefabSizeD);

                    float randomValue = UnityEngine.Random.Range(0f, 1f);
                    // A type other than 'tile' or 'palu' skips both filters, including the
                    // free-space check, and the test below then uses paluDensity.
                    if (type == "tile")
                    {
                        if (!isAllAreaEmpty || randomValue > decorativeDensity) continue; //装饰物生成密度过滤
                    }
                    else if (type == "palu")
                    {
                        if (!isAllAreaEmpty || randomValue > paluDensity) continue; //帕鲁生成
                    }

                    // The same randomValue is held to the density of its type: with defaults of
                    // 0.9 and 0.15, a free decoration spot is painted with chance 0.9.
                    if (randomValue <= (type == "tile" ? decorativeDensity : paluDensity)) //对于装饰物,过两遍滤网（isAllAreaEmpty、decorativeDensity）
                    {
                        // The returned set is the footprint plus its ring, added to the caller's
                        // own set, which keeps it after this call returns.
                        var updateArea = DrawTileArea(new Vector2Int(i, j), prefabSizeD, indexToDic, ringToDic, type);
                        barrier.UnionWith(updateArea);
                    }
                    
                }
            }
        }
    }

    /// <summary>
    /// 检查区域内指定物件是否有空间生成
    /// </summary>
    /// <param name="barrier"></param>
    /// <param name="world"></param>
    /// <param name="startPosition"></param>
    /// <param name="prefabSizeD"></param>
    /// <returns></returns>
    private bool CheckTileArea(HashSet<Vector2Int> barrier, BoundsInt world, Vector2Int startPosition, KeyValuePair<string, Vector2Int> prefabSizeD)
    {
        //防止生成的物件超出地图
        int extandX = prefabSizeD.Value.x;
        int extandY = prefabSizeD.Value.y;
        // Both loops stop on the first blocked cell; a size of (1,1) checks only the anchor cell.
        bool value = true;
        for (int i = startPosition.x; value && i < startPosition.x + extandX; i++)
        {
            for (int j = startPosition.y; value && j < startPosition.y + extandY; j++)
            {
                if (barrier.Contains(new Vector2Int(i, j)))
                {
                    value = false;
                }
            }
        }
        return value;
    }
    /// <summary>
    /// 相应区域区域生成 (可以分离方法但是我们把Prefab方法写前面了)
    /// </summary>
    /// <param name="startPosition"></param>
    /// <param name="prefabSizeD"></param>
    /// <param name="indexToDic"></param>
    /// <param name="ringToDic"></param>
    /// <param name="type"></param>
    private HashSet<Vector2Int> DrawTileArea(Vector2Int startPosition, KeyValuePair<string, Vector2Int> prefabSizeD,
                Dictionary<string, int> indexToDic,
                Dictionary<string, int> ringToDic, string type)
    {
        HashSet<Vector2Int> removeArea = new HashSet<Vector2Int>();

        int extandX = prefabSizeD.Value.x;
        int extandY = prefabSizeD.Value.y;
        for (int i = startPosition.x; i < startPosition.x + extandX; i++)
        {
            for (int j = startPosition.y; j < startPosition.y + extandY; j++)
            {
                removeArea.Add(new Vector2Int(i, j));
            }
        }
        //指定物品生成
        if (type == "tile")
        {
            // indexToDic must contain the key or the lookup throws KeyNotFoundException; the same
            // holds for ringToDic below.
            tilemapVisualizer.PaintGroundTiles(removeArea, indexToDic[prefabSizeD.Key]);
        }
        else if (type == "palu")
        {
            prefabVisualizer.ObjectInstance(new Vector3Int(startPosition.x, startPosition.y, 0),
                indexToDic[prefabSizeD.Key]);  
        }

        //产生一个指定范围的光环
        int ringValue = ringToDic[prefabSizeD.Key];
        // The ring widens the blocked square by ringValue on every side: anchor (5,5), size 1 and
        // ring 2 block x and y from 3 to 7, 25 cells.
        for (int i = startPosition.x - ringValue; i < startPosition.x + extandX + ringValue; i++)
        {
            for (int j = startPosition.y - ringValue; j < startPosition.y + extandY + ringValue; j++)
            {
                removeArea.Add(new Vector2Int(i, j));
            }
        }
        return removeArea;
    }

    /// <summary>
    /// 将每个房间每一块遍历填充hashSet中
    /// </summary>
    /// <param name="room"></param>
    /// <returns></returns>
    private HashSet<Vector2Int> RoomPointToHash(BoundsInt room)
    {
        HashSet<Vector2Int> roomHash = new HashSet<Vector2Int>();
        // Cells from min + 1 to max - 2 are kept, as max is exclusive: a room from x 0 with width
        // 15 yields x 1 to 13.
        for (int i = room.min.x + 1; i < room.max.x - 1; i++) //房间内部，所以+-1
        {
            for (int j = room.min.y + 1; j < room.max.y - 1; j++)
            {

                roomHash.Add(new Vector2Int(i, j));
            }
        }
        return roomHash;
    }

    //房间连接生成
    private HashSet<Vector2Int> ConnectRooms(List<Vector2Int> roomCenters, int extandWidth, ref int firstRoomIndex)
    {
        //玩家出生
        HashSet<Vector2Int> connectRoom = new HashSet<Vector2Int>();
        firstRoomIndex = UnityEngine.Random.Range(0, roomCenters.Count);
        Vector2Int currentRoomCenter = roomCenters[firstRoomIndex];
        roomCenters.Remove(currentRoomCenter); //将起始房间从中删除

        var playerInstance = prefabVisualizer.ObjectInstance(new Vector3Int(currentRoomCenter.x, currentRoomCenter.y, 0), 
                            prefabVisualizer.indexToPrefab["player"]);
        prefabVisualizer.ObjectBindCamera(playerInstance, virtualCamera);

        // Greedy chaining: each step links the current center to the nearest remaining one and
        // moves there, so rooms join in one chain. With a single room the loop never runs, so no
        // 'pleasure' prefab is spawned and no corridor is made.
        while (roomCenters.Count > 0)
        {
            Vector2Int closestPoint = FindClosestPointTo(currentRoomCenter, roomCenters);
            roomCenters.Remove(closestPoint);

            HashSet<Vector2Int> corridor = CreateCorridor(currentRoomCenter, closestPoint, extandWidth);
            currentRoomCenter = closestPoint;
            connectRoom.UnionWith(corridor);

            //设置最后一个房间为奖励区
            if (roomCenters.Count == 0)
            {
                prefabVisualizer.ObjectInstance(new Vector3Int(currentRoomCenter.x, currentRoomCenter.y, 0),
                            prefabVisualizer.indexToPrefab["pleasure"]);
            }
        }
        return connectRoom;
    }


    //生成走廊
    private HashSet<Vector2Int> CreateCorridor(Vector2Int currentRoomCenter, Vector2Int destination, int extandWidth)
    {
        HashSet<Vector2Int> corridor = new HashSet<Vector2Int>();
        var position = currentRoomCenter;
        // The start cell is widened too, so the corridor covers the full square around both
        // centers.
        corridor.UnionWith(ExtandLengthToHash(position, extandWidth));

        //左右走廊
        while (position.y != destination.y)
        {
            // y is walked to the target first, then x, giving an L-shaped path: (0,0) to (2,3)
            // goes up to (0,3), then right to (2,3).
            if (destination.y > position.y)
            {
                position += Vector2Int.up;
            }
            else if (destination.y < position.y)
            {
                position += Vector2Int.down;
            }
            corridor.UnionWith(ExtandLengthToHash(position, extandWidth));
        }
        //上下走廊
        while (position.x != destination.x)
        {
            if (destination.x > position.x)
            {
                position += Vector2Int.right;
            }
            else if (destination.x < position.x)
            {
                position += Vector2Int.left;
            }
            corridor.UnionWith(ExtandLengthToHash(position, extandWidth));
        }
        return corridor;
    }

    //扩展走廊通行
    private HashSet<Vector2Int> ExtandLengthToHash(Vector2Int currentPoint, int Width)
    {
        HashSet<Vector2Int> corridor = new HashSet<Vector2Int>();
        // Width w gives a square of side 2w + 1 centered on the point: 1 gives 9 cells, 0 the
        // point alone, and a negative width an empty set.
        for (int i = -Width; i <= Width; i++)
        {
            for (int j = -Width; j <= Width; j++)
            {
                Vector2Int correspondPoint = new Vector2Int(currentPoint.x + i, currentPoint.y + j);
                corridor.Add(correspondPoint);
            }
        }
        return corridor;
    }

    //寻找最近走廊
    private Vector2Int FindClosestPointTo(Vector2Int currentRoomCenter, List<Vector2Int> roomCenters)
    {
        Vector2Int closest = Vector2Int.zero;
        float distance = float.MaxValue;
        foreach (var position in roomCenters)
        {
            // Straight-line distance; the strict comparison keeps the earlier center on ties. An
            // empty list returns (0,0), but ConnectRooms only calls this while centers remain.
            float currentDistance = Vector2.Distance(position, currentRoomCenter);
            if (currentDistance < distance)
            {
                distance = currentDistance;
                closest = position;
            }
        }
        return closest;
    }

    /// <summary>
    /// 房间墙体生成(顶点也要生成Corner)
    /// </summary>
    /// <param name="roomsList"></param>
    /// <returns></returns>
    private HashSet<Vector2Int> CreateSimpleRooms(List<BoundsInt> roomsList)
    {
        HashSet<Vector2Int> fences = new HashSet<Vector2Int>();
        foreach (var room in roomsList)
        {
            //横向
            for (int col = offset + room.min.x; col <= room.max.x - offset; col++)
            {
                fences.Add(new Vector2Int(col, room.min.y + offset));
                fences.Add(new Vector2Int(col, room.max.y - offset));
            }

            //纵向
            for (int row = offset + room.min.y; row <= room.max.y - offset; row++)
            {
                fences.Add(new Vector2Int(room.min.x + offset, row));
                fences.Add(new Vector2Int(room.max.x - offset, row));
            }
        }
        return fences;
    }

    private HashSet<Vector2Int> GeneratorWall(BoundsInt area)
    {
        HashSet<Vector2Int> wall = new HashSet<Vector2Int>();
        //横向生成
        for (int col = area.min.x - 1; col <= area.max.x + 1; col++)
        {
            wall.Add(new Vector2Int(col, area.min.y - 1));
            wall.Add(new Vector2Int(col, area.max.y + 1));
        }
        //竖向生成
        for (int row = area.min.y - 1; row <= area.max.y + 1; row++)
        {
            wall.Add(new Vector2Int(area.min.x - 1, row));
            wall.Add(new Vector2Int(area.max.x + 1, row));
        }
        return wall;
    }

    //寻找指定房间外侵犯区间
    private HashSet<Vector2Int> FindInfringeSet(BoundsInt room, HashSet<Vector2Int> corridors)
    {
        // Comparisons are strict, so only corridor cells with x and y from min + 1 to max - 1
        // count; cells on the min row or column do not.
        HashSet<Vector2Int> infringeSet = new HashSet<Vector2Int>();
        foreach (var corridorPoint in corridors)
        {
            if (room.max.x > corridorPoint.x && room.max.y > corridorPoint.y &&
            room.min.x < corridorPoint.x && room.min.y < corridorPoint.y)
            {
                infringeSet.Add(corridorPoint);
            }
        }
        return infringeSet;
    }
}
