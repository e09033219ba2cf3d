/*
 * Spawns prefabs by list index at cell positions, points a Cinemachine virtual camera at a spawned
 * object, and destroys objects by tag. The string-keyed tables give each key a prefab index, a
 * footprint size and a ring width, which the generator reads when placing objects. Start fills
 * tagsClear with defaults when it is empty, and Clear then destroys every active object carrying
 * any listed tag.
 */
using Cinemachine;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PrefabVisualizer : MonoBehaviour
{
    [SerializeField]
    private List<GameObject> prefabList;

    [SerializeField]
    [Tooltip("预制体对照表")]
    public Dictionary<string, int> indexToPrefab = new Dictionary<string, int>
    {
        {"player", 0 },
        { "pleasure", 1 },
        { "shilamu",2 },
        { "pig",3 }
    };

    //PS 预制体暂时都用块状大小生成（传Tilemaps距离也会是1）,做两个对照表防止万一有大小不一致的
    public Dictionary<string, Vector2Int> sizeToPalu = new Dictionary<string, Vector2Int>
    {
        { "shilamu", new(1,1) }, //石峈木帕鲁大小
        { "pig",new(1,1)}
    };

    public Dictionary<string, int> ringToPalu = new Dictionary<string, int>
    {
        {"shilamu", 2 }, //一个石峈木帕鲁光环
        { "pig",2}
    };


    public List<string> tagsClear;//清除物品，防止多生成物体类型


    //生成指定GameObject预制体
    public GameObject ObjectInstance(Vector3Int position, int indexPrefab)
    {
        // Only the entry count of indexToPrefab bounds the index: with the four default entries,
        // index 4 or more returns null and nothing is spawned.
        if (indexPrefab >= indexToPrefab.Count)
        {
            return null;
        }
        return Instantiate(prefabList[indexPrefab], position, Quaternion.identity);
    }

    //绑定摄像头
    public void ObjectBindCamera(GameObject playerInstance, CinemachineVirtualCamera virtualCamera)
    {
        // A null instance throws here; otherwise Follow and LookAt take the same transform, so the
        // camera tracks and aims at that object.
        Transform playerTransform = playerInstance.transform;
        virtualCamera.Follow = playerTransform;
        virtualCamera.LookAt = playerTransform;
    }
    private void Start()
    {
        // The default tags apply when none are given: the inspector leaves an empty list, not null.
        if (tagsClear == null || tagsClear.Count == 0)
        {
            tagsClear = new List<string>();
            tagsClear.Add("Player");
            tagsClear.Add("Enemy");
            tagsClear.Add("Treasure");
        }
    }
    //清除当前生成物件
    public void Clear()
    {
        foreach (var tag in tagsClear)
        {
            ClearGameObjectsWithTag(tag);
        }
    }
    public void ClearGameObjectsWithTag(string tag)
    {
        // 查找所有带有指定标签的游戏对象
        GameObject[] objectsWithTag = GameObject.FindGameObjectsWithTag(tag);

        // 遍历游戏对象数组
        foreach (GameObject obj in objectsWithTag)
        {
            // DestroyImmediate removes each object at once instead of at frame end, and the true
            // argument also allows asset objects to be destroyed.
            DestroyImmediate(obj, true); // 销毁所有带有指定标签的游戏对象
        }
    }
}
