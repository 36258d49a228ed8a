// A stand-in for the Unity engine: the components that the scene's objects carry, and the assets that they use.
using System;

namespace UnityEngine
{
    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => this.gameObject.transform;

        public T GetComponent<T>() => this.gameObject.GetComponent<T>();

        internal Component CopyTo(GameObject owner)
        {
            var copy = (Component)this.MemberwiseClone();
            copy.gameObject = owner;
            return copy;
        }
    }

    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;
    }

    // PlayerLoop calls its Awake, Start and Update.
    public class MonoBehaviour : Behaviour
    {
    }

    public class SpriteRenderer : Component
    {
    }

    // No colliders, but a flat floor at world height 0: a move that would go below it stops on it, grounded.
    public class CharacterController : Component
    {
        public bool isGrounded { get; private set; }

        public void Move(Vector3 motion)
        {
            Vector3 position = this.transform.position + motion;
            this.isGrounded = position.y <= 0;
            if (this.isGrounded) { position.y = 0; }
            this.transform.position = position;
        }
    }

    // Its states are named after the clips that its controller holds, which the scene gives.
    public class Animator : Behaviour
    {
        public AnimationClip[] clips = { };
        private AnimationClip state;
        private float stateStartTime;

        // The state that is already playing goes on; another starts from 0.
        public void Play(string stateName)
        {
            if (this.state?.name == stateName) { return; }
            this.state = Array.Find(this.clips, clip => clip.name == stateName);
            this.stateStartTime = Time.time;
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) =>
            new() { normalizedTime = this.state == null ? 0 : (Time.time - this.stateStartTime) / this.state.length };
    }

    public struct AnimatorStateInfo
    {
        public float normalizedTime { get; internal set; }
    }

    public class AnimationClip : Object
    {
        public float length { get; set; }
    }

    public class Sprite : Object
    {
    }
}
