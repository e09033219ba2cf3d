// Stand-in for Unity's UnityEngine.Tilemaps and UnityEngine.UI, so that the scripts build and run here.
using System.Collections.Generic;

namespace UnityEngine.Tilemaps
{
    public class TileBase : Object
    {
    }

    // A tilemap at the origin with cells of size 1, holding one tile a cell.
    public class Tilemap
    {
        private readonly Dictionary<Vector3Int, TileBase> tiles = new Dictionary<Vector3Int, TileBase>();

        public Vector3Int WorldToCell(Vector3 position) =>
            new Vector3Int((int)System.MathF.Floor(position.x), (int)System.MathF.Floor(position.y), (int)System.MathF.Floor(position.z));

        public TileBase GetTile(Vector3Int position) => tiles.GetValueOrDefault(position);

        // A null tile removes the cell's tile.
        public void SetTile(Vector3Int position, TileBase tile)
        {
            if (tile == null)
            {
                tiles.Remove(position);
            }
            else
            {
                tiles[position] = tile;
            }
        }

        public void ClearAllTiles()
        {
            tiles.Clear();
        }
    }
}

// PrefabVisualizer names this namespace; nothing in it is used.
namespace UnityEngine.UI
{
}
