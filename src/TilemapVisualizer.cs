/*
 * Paints tiles onto Unity tilemaps, picking each tile from the serialized groundTileList by
 * integer index. String keys in indexToTile give those indices by name. The base-area method fills
 * a region of baseTilemap with grass. The ground overloads paint either a set of positions or a
 * region onto groundTilemap or onto a tilemap passed in. Every paint goes through PaintSingleTile,
 * and Clear empties both tilemaps.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Tilemaps;

public class TilemapVisualizer : MonoBehaviour
{

    [SerializeField]
    public Tilemap groundTilemap, baseTilemap;
    [SerializeField]
    private List<TileBase> groundTileList;

    [SerializeField]
    [Tooltip("贴图类型对照表")]
    public Dictionary<string, int> indexToTile = new Dictionary<string, int>() {
        { "fence", 0 }, { "road", 1 }, { "water", 2 }, { "slope", 3}, {"grass", 4},{ "wall", 5 }, {"tree", 6 }, {"treeRoot", 7 },{"woodenPile", 8 },{"flower", 9 },
        {"mushroom", 10 }
    };

    public Dictionary<string, Vector2Int> sizeToTile = new Dictionary<string, Vector2Int>() {
        { "water", new Vector2Int(4, 4) }, {"tree", new Vector2Int(3, 4)},{"slope", new Vector2Int(3, 3)},
        { "treeRoot", new Vector2Int(2, 2) },{"woodenPile", new Vector2Int(2, 1) },{"flower", new Vector2Int(1, 1) },{"mushroom", new Vector2Int(1, 1) }
    };

    public Dictionary<string, int> ringToTile = new Dictionary<string, int>() {
        { "water", 0 }, {"tree", 2},{"slope", 3 }, { "treeRoot", 1 },
        {"woodenPile", 2 },{ "flower", 2 },{ "mushroom", 3 }
    };

    //绘制基础地面
    public void PaintBaseGroundTiles(BoundsInt groundArea)
    {
        // The loops use <=, so max is included: a BoundsInt at (0,0) with size (2,2) has max (2,2)
        // and paints nine cells.
        for(int i = groundArea.min.x;i <= groundArea.max.x; i++)
        {
            for (int j = groundArea.min.y; j <= groundArea.max.y; j++)
            {
                PaintSingleTile(baseTilemap, groundTileList[indexToTile["grass"]], new Vector2Int(i, j));
            }
        }
    }
   
    //绘制地面
    public void PaintGroundTiles(IEnumerable<Vector2Int> groundPositions, int indexTile)
    {
        PaintTiles(groundPositions, groundTilemap, groundTileList, indexTile);
    }

    //绘制地面
    public void PaintGroundTiles(IEnumerable<Vector2Int> groundPositions, int indexTile, Tilemap tilemap)
    {
        PaintTiles(groundPositions, tilemap, groundTileList, indexTile);
    }

    //绘制地面
    public void PaintGroundTiles(BoundsInt groundArea, int indexTile)
    {
        // Unlike PaintTiles, this loop does not check indexTile, so an index past the list throws.
        for (int i = groundArea.min.x; i <= groundArea.max.x; i++)
        {
            for (int j = groundArea.min.y; j <= groundArea.max.y; j++)
            {
                PaintSingleTile(groundTilemap, groundTileList[indexTile], new Vector2Int(i, j));
            }
        }
    }

    //根据索引和坐标位置绘制瓦片
    private void PaintTiles(IEnumerable<Vector2Int> positions, Tilemap tilemap, List<TileBase> tiles, int indexTile)
    {
        foreach (var position in positions)
        {
            // An index at or past Count skips every position without painting, but a negative
            // index still throws.
            if(indexTile < tiles.Count)
            {
                PaintSingleTile(tilemap, tiles[indexTile], position);
            }
        }
    }

    //绘制瓦片
    private void PaintSingleTile(Tilemap tilemap, TileBase tile, Vector2Int position)
    {
        // The integer position is read as a world point and mapped to the cell that contains it,
        // using the tilemap's grid and transform.
        var tilePosition = tilemap.WorldToCell((Vector3Int)position);
        if(tilemap.GetTile(tilePosition) != null)
        {
            tilemap.SetTile(tilePosition, null);
        }
        tilemap.SetTile(tilePosition, tile);
    }

    public void Clear()
    {
        groundTilemap.ClearAllTiles();
        baseTilemap.ClearAllTiles();
    }
}
