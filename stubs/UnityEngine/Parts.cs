// Stand-in for the Unity engine's rendering, animation, audio and physics components. Nothing is
// drawn or heard: they keep their state; animations advance and sample, rigidbodies integrate.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum CameraClearFlags { Skybox = 1, SolidColor = 2, Depth = 3, Nothing = 4 }

    public sealed class Camera : Behaviour
    {
        public CameraClearFlags clearFlags = CameraClearFlags.Skybox;
        public Color backgroundColor = Color.black;

        public static Camera[] allCameras
        {
            get { return Engine.objects.SelectMany(o => o.components).OfType<Camera>().Where(c => c.live).ToArray(); }
        }

        public static Camera main { get { return allCameras.FirstOrDefault(c => c.tag == "MainCamera"); } }

        /// <summary>UI is laid out in screen pixels here, so a world point is its own screen point.</summary>
        public Vector3 WorldToScreenPoint(Vector3 position) { return position; }
    }

    /// <summary>A clip is a length and, where the scene gives one, what sampling it at a time does.</summary>
    public sealed class AnimationClip : Object
    {
        public float length = 1f;
        public Action<float> sample;
    }

    public sealed class AnimationState
    {
        internal AnimationClip clip;
        internal bool playing;
        public float speed = 1f, time;
        public float length { get { return clip.length; } }
    }

    public sealed class Animation : Behaviour
    {
        readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
        string first;

        public AnimationState this[string name] { get { return states[name]; } }
        public bool isPlaying { get { return states.Values.Any(s => s.playing); } }

        public void AddClip(AnimationClip clip, string newName)
        {
            states[newName] = new AnimationState { clip = clip };
            if (first == null) first = newName;
        }

        public bool Play() { return Play(first); }

        public bool Play(string animation)
        {
            foreach (AnimationState s in states.Values) s.playing = false;
            states[animation].playing = true;
            return true;
        }

        /// <summary>Advances the playing state and samples it; at either end it stops and rewinds.</summary>
        internal override void FrameStep()
        {
            foreach (AnimationState s in states.Values.Where(s => s.playing))
            {
                s.time += Time.deltaTime * s.speed;
                bool done = s.time >= s.length || s.time <= 0;
                float t = Mathf.Clamp(s.time, 0, s.length);
                if (done) { s.playing = false; s.time = 0; }
                if (s.clip.sample != null) s.clip.sample(t);
            }
        }
    }

    public sealed class AudioClip : Object
    {
        internal float length;

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, length = (float)lengthSamples / frequency };
        }
    }

    public sealed class AudioSource : Behaviour
    {
        float startedAt = float.MinValue;
        public float volume = 1f;
        public AudioClip clip;

        public void Play() { startedAt = Time.unscaledTime; }
        public bool isPlaying { get { return clip != null && Time.unscaledTime - startedAt < clip.length; } }
    }

    public enum LightShadows { None, Hard, Soft }

    public sealed class Light : Behaviour
    {
        public LightShadows shadows = LightShadows.Soft;
    }

    public sealed class Sprite : Object { }

    public sealed class Material : Object
    {
        readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();
        public Vector2 GetTextureOffset(string name) { Vector2 v; return offsets.TryGetValue(name, out v) ? v : Vector2.zero; }
        public void SetTextureOffset(string name, Vector2 value) { offsets[name] = value; }
    }

    public class Renderer : Component
    {
        Material own;
        /// <summary>Meshes here are unit sized, so the bounds are centred on the object.</summary>
        public Bounds bounds { get { return new Bounds(transform.position); } }
        public Material material { get { return own ?? (own = new Material()); } }
    }

    public sealed class MeshRenderer : Renderer { }

    public enum ForceMode { Force }

    public sealed class Rigidbody : Component
    {
        Vector3 force;
        public Vector3 velocity;
        public float mass = 1f, drag, angularDrag = 0.05f;

        public void AddForce(Vector3 force, ForceMode mode) { this.force += force; }

        /// <summary>Forces since the last step accelerate the body; drag slows it; it moves.</summary>
        internal override void FixedStep()
        {
            float dt = Time.fixedDeltaTime;
            velocity = (velocity + force / mass * dt) * Mathf.Clamp01(1 - drag * dt);
            force = Vector3.zero;
            transform.position += velocity * dt;
        }
    }

    public class Collider : Component
    {
        public bool isTrigger;
    }

    public sealed class SphereCollider : Collider
    {
        public float radius = 0.5f;
    }

    /// <summary>A contact as the physics engine reports it to the other body's scripts.</summary>
    public sealed class Collision
    {
        public Collision(Collider collider) { this.collider = collider; }
        public Collider collider { get; private set; }
        public GameObject gameObject { get { return collider.gameObject; } }
        public Transform transform { get { return collider.transform; } }
    }

    public struct RaycastHit
    {
        public Vector3 normal;
    }

    public struct LayerMask
    {
        public int value;
        public static implicit operator int(LayerMask mask) { return mask.value; }
    }

    /// <summary>There is no collision geometry here, so a ray meets nothing.</summary>
    public static class Physics
    {
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = default(RaycastHit);
            return false;
        }
    }
}
