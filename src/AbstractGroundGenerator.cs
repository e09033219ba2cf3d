/*
 * Base component for ground generators: GenerateGround clears the prefab visualizer, then the
 * tilemap visualizer, and only then calls the generation step each subclass supplies.
 */
using UnityEngine;

public abstract class AbstractGroundGenerator : MonoBehaviour
{
    [SerializeField]
    protected TilemapVisualizer tilemapVisualizer = null;

    [SerializeField]
    protected PrefabVisualizer prefabVisualizer = null;

    [SerializeField]
    protected Vector2Int startPosition = Vector2Int.zero; //区域的起始点

    protected abstract void RunProceduralGeneration();
    
    public void GenerateGround()
    {
        prefabVisualizer.Clear();
        tilemapVisualizer.Clear();

        RunProceduralGeneration();

    }
}
