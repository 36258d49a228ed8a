// A stand-in for the Unity engine: its GameObject, which holds a transform and components.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class GameObject : Object
    {
        private readonly List<Component> components = new();
        private bool activeSelf = true;

        public GameObject(string name)
        {
            this.name = name;
            this.transform = this.AddComponent<Transform>();
            Transform.roots.Add(this.transform);
        }

        public Transform transform { get; }

        /// <summary>
        /// Only sets the flag here, unlike Unity, which also calls OnEnable or OnDisable on the
        /// object's scripts.
        /// </summary>
        public void SetActive(bool value)
        {
            this.activeSelf = value;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            this.components.Add(component);
            return component;
        }

        public T GetComponent<T>() => this.components.OfType<T>().FirstOrDefault();

        // A path of names from the top of the scene, such as "Mine/Player(Clone)"; only active objects are found.
        public static GameObject Find(string name)
        {
            // A name without a slash matches only top-level objects in this stub, unlike Unity,
            // which searches the whole scene for it.
            IEnumerable<Transform> candidates = Transform.roots;
            Transform found = null;
            foreach (var part in name.Split('/'))
            {
                found = candidates.FirstOrDefault(candidate => candidate.gameObject.activeSelf && candidate.gameObject.name == part);
                if (found == null) { return null; }
                candidates = found.children;
            }

            return found.gameObject;
        }

        internal IEnumerable<Component> ActiveComponents() => this.activeSelf
            ? this.components.Concat(this.transform.children.SelectMany(child => child.gameObject.ActiveComponents()))
            : Enumerable.Empty<Component>();

        // Copies this object, its place, its components' fields and its children, under the parent.
        internal GameObject Copy(string name, Transform parent)
        {
            var copy = new GameObject(name) { activeSelf = this.activeSelf };
            copy.transform.parent = parent;
            copy.transform.localPosition = this.transform.localPosition;
            copy.transform.localRotation = this.transform.localRotation;
            copy.components.AddRange(this.components.Skip(1).Select(component => component.CopyTo(copy)));
            foreach (var child in this.transform.children)
            {
                child.gameObject.Copy(child.gameObject.name, copy.transform);
            }

            return copy;
        }
    }
}
