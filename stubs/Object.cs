// Stand-in for the part of the Unity engine's API that src/ calls, so that the scripts build and
// run here: UnityEngine.Object, with copying into and removing from the scene.
namespace UnityEngine
{
    public class Object
    {
        public string name { get; set; }

        // The copy keeps the prefab's name and tag, stands at the position and is in the scene.
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var copy = new GameObject(original.name) { tag = original.tag };
            copy.transform.position = position;
            GameObject.scene.Add(copy);
            return copy;
        }

        public static void DestroyImmediate(Object obj, bool allowDestroyingAssets)
        {
            GameObject.scene.Remove(obj as GameObject);
        }
    }

    public class MonoBehaviour : Object
    {
    }

    public struct Quaternion
    {
        public static Quaternion identity => new Quaternion();
    }
}
