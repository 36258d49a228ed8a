// A stand-in for the Unity engine: its Transform, a place in the scene's hierarchy.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        internal static readonly List<Transform> roots = new();
        internal readonly List<Transform> children = new();
        internal Vector3 localPosition;
        internal Quaternion localRotation = Quaternion.identity;
        private Transform parentTransform;

        // Setting it keeps the world position and rotation.
        public Transform parent
        {
            get { return this.parentTransform; }
            set
            {
                Vector3 position = this.position;
                Quaternion rotation = this.rotation;
                (this.parentTransform?.children ?? roots).Remove(this);
                this.parentTransform = value;
                (value?.children ?? roots).Add(this);
                this.position = position;
                this.rotation = rotation;
            }
        }

        public Vector3 position
        {
            // This stub has no scale, so a parent's rotation and position place the child, unlike
            // Unity, where a parent's scale also stretches the child's offset.
            get { return this.parent == null ? this.localPosition : this.parent.position + this.parent.rotation * this.localPosition; }
            set { this.localPosition = this.parent == null ? value : Quaternion.Inverse(this.parent.rotation) * (value - this.parent.position); }
        }

        public Quaternion rotation
        {
            get { return this.parent == null ? this.localRotation : this.parent.rotation * this.localRotation; }
            set { this.localRotation = this.parent == null ? value : Quaternion.Inverse(this.parent.rotation) * value; }
        }

        public Vector3 localEulerAngles
        {
            get { return this.localRotation.eulerAngles; }
            set { this.localRotation = Quaternion.Euler(value.x, value.y, value.z); }
        }

        public Vector3 forward => this.rotation * Vector3.forward;

        public Transform GetChild(int index) => this.children[index];
    }
}
