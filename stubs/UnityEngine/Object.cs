// A stand-in for the Unity engine: its Object, with the creating, finding and destroying of scene objects.
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name { get; set; }

        // A deep copy, named with "(Clone)", at the top of the scene.
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var clone = original.Copy(original.name + "(Clone)", null);
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            return clone;
        }

        // The object leaves the scene and its parent at once.
        public static void Destroy(GameObject obj)
        {
            (obj.transform.parent?.children ?? Transform.roots).Remove(obj.transform);
        }

        public static T[] FindObjectsOfType<T>() where T : Object =>
            Transform.roots.SelectMany(root => root.gameObject.ActiveComponents()).OfType<T>().ToArray();
    }
}
