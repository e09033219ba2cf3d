// Stand-in for Unity's GameObject and Transform, so that the scripts build and run here.
using System.Collections.Generic;

namespace UnityEngine
{
    public class GameObject : Object
    {
        // What Instantiate put in the scene and nothing destroyed since; prefabs are assets, not in it.
        internal static readonly List<GameObject> scene = new List<GameObject>();

        public string tag { get; set; } = "Untagged";

        public Transform transform { get; } = new Transform();

        public GameObject(string name)
        {
            this.name = name;
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return scene.FindAll(obj => obj.tag == tag).ToArray();
        }
    }

    public class Transform
    {
        public Vector3 position { get; set; }
    }
}
