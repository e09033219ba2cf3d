// Stand-in for Unity's vector and bounds types, so that the scripts build and run here.
namespace UnityEngine
{
    public record struct Vector2Int(int x, int y)
    {
        public static Vector2Int zero => new Vector2Int(0, 0);
        public static Vector2Int up => new Vector2Int(0, 1);
        public static Vector2Int down => new Vector2Int(0, -1);
        public static Vector2Int left => new Vector2Int(-1, 0);
        public static Vector2Int right => new Vector2Int(1, 0);

        public static Vector2Int operator +(Vector2Int a, Vector2Int b) => new Vector2Int(a.x + b.x, a.y + b.y);

        public static implicit operator Vector2(Vector2Int v) => new Vector2(v.x, v.y);

        public static explicit operator Vector3Int(Vector2Int v) => new Vector3Int(v.x, v.y, 0);
    }

    public record struct Vector3Int(int x, int y, int z)
    {
        // Halves round to the even integer, as Mathf.RoundToInt does.
        public static Vector3Int RoundToInt(Vector3 v) =>
            new Vector3Int((int)System.MathF.Round(v.x), (int)System.MathF.Round(v.y), (int)System.MathF.Round(v.z));

        public static implicit operator Vector3(Vector3Int v) => new Vector3(v.x, v.y, v.z);

        public static explicit operator Vector2Int(Vector3Int v) => new Vector2Int(v.x, v.y);
    }

    /// <summary>
    /// Only Distance is kept here; Unity's Vector2 also has arithmetic operators and many more
    /// members.
    /// </summary>
    public record struct Vector2(float x, float y)
    {
        public static float Distance(Vector2 a, Vector2 b) => System.MathF.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y));
    }

    public record struct Vector3(float x, float y, float z);

    public struct BoundsInt
    {
        public Vector3Int position, size;

        public BoundsInt(Vector3Int position, Vector3Int size)
        {
            this.position = position;
            this.size = size;
        }

        public Vector3Int min => position;

        // Exclusive: the first cell past the bounds.
        public Vector3Int max => new Vector3Int(position.x + size.x, position.y + size.y, position.z + size.z);

        public Vector3 center => new Vector3(position.x + size.x / 2f, position.y + size.y / 2f, position.z + size.z / 2f);
    }
}
