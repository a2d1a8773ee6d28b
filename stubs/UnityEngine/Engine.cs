// Not part of the Unity engine: the one class the start program and the tests use to play the
// engine's part here (register scene builders, make prefab assets outside any scene, run frames).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>
        /// Every frame lasts exactly this long in unscaled time, whatever the wall clock does,
        /// unlike Unity, where the frame length is measured. So Time.unscaledTime after n frames is
        /// n/60, and fixed steps fall due as FrameTime times timeScale builds up past each
        /// Time.fixedDeltaTime.
        /// </summary>
        public const float FrameTime = 1f / 60f;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        internal static bool building, makingAsset, inFixed;
        internal static int frameCount;
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static string pendingScene;
        static float fixedTime;

        /// <summary>Script exceptions, each also printed, as the engine logs them and goes on.</summary>
        public static readonly List<Exception> exceptions = new List<Exception>();
        public static bool quitRequested { get; internal set; }
        public static string activeScene { get; private set; }
        public static event Action<string> sceneLoaded;

        public static GameObject[] Objects() { return objects.ToArray(); }

        public static void RegisterScene(string name, Action build) { scenes[name] = build; }

        internal static void RequestScene(string name)
        {
            // A scene that was never registered throws here, at the request and before anything is
            // unloaded, whereas Unity's scene loading reports an error in the log and leaves the
            // current scene in place.
            if (!scenes.ContainsKey(name)) throw new ArgumentException("Scene '" + name + "' is not in the build");
            pendingScene = name;
        }

        /// <summary>A prefab: an object outside any scene, which gets no messages until instantiated.</summary>
        public static GameObject MakeAsset(string name, params Type[] components)
        {
            makingAsset = true;
            try { return new GameObject(name, components); }
            finally { makingAsset = false; }
        }

        /// <summary>The key is down in the next frame and released in the one after.</summary>
        public static void PressKey(KeyCode key) { Input.held.Add(key); }
        public static void Tilt(Vector3 acceleration) { Input.acceleration = acceleration; }

        public static void Report(Exception e)
        {
            exceptions.Add(e);
            Console.WriteLine(e);
        }

        /// <summary>One frame: a pending scene load, Start, fixed steps, Update, coroutines, LateUpdate, destruction.</summary>
        public static void Frame()
        {
            if (pendingScene != null) LoadPending();
            frameCount++;
            bool started = true;
            while (started)
            {
                started = false;
                Each(c => { MonoBehaviour m = c as MonoBehaviour; if (m != null && !m.started) { m.started = started = true; m.Send("Start", null); } }, true);
            }
            fixedTime += FrameTime * Time.timeScale;
            inFixed = true;
            for (; fixedTime >= Time.fixedDeltaTime; fixedTime -= Time.fixedDeltaTime) Each(c => c.FixedStep(), false);
            inFixed = false;
            Time.time += Time.deltaTime;
            Time.timeSinceLevelLoad += Time.deltaTime;
            Time.unscaledTime += FrameTime;
            Each(c => c.FrameStep(), false);
            Each(c => { MonoBehaviour m = c as MonoBehaviour; if (m != null) m.RunCoroutines(); }, false);
            Each(c => c.Send("LateUpdate", null), false);
            Input.released = Input.held;
            Input.held = new HashSet<KeyCode>();
            foreach (Object o in destroyQueue.ToArray()) DestroyNow(o);
            destroyQueue.Clear();
        }

        static void Each(Action<Component> action, bool unstarted)
        {
            foreach (GameObject go in objects.ToArray())
                foreach (Component c in go.components.ToArray())
                {
                    MonoBehaviour m = c as MonoBehaviour;
                    if (c.live && !c.destroyed && (unstarted || m == null || m.started)) action(c);
                }
        }

        static void LoadPending()
        {
            string name = pendingScene;
            pendingScene = null;
            foreach (GameObject go in objects.Where(o => o.transform.parent == null && !o.keep).ToArray()) DestroyNow(go);
            activeScene = name;
            Time.timeSinceLevelLoad = 0;
            building = true;
            try { scenes[name](); }
            finally { building = false; }
            foreach (GameObject go in objects.ToArray())
                foreach (Component c in go.components.ToArray())
                    if (!go.destroyed && go.activeInHierarchy) c.Wake();
            if (sceneLoaded != null) sceneLoaded(name);
        }

        /// <summary>Ends the run: every object goes, kept ones too, and time and input start again.</summary>
        public static void Reset()
        {
            foreach (GameObject go in objects.Where(o => o.transform.parent == null).ToArray()) DestroyNow(go);
            destroyQueue.Clear();
            exceptions.Clear();
            pendingScene = null;
            quitRequested = false;
            Time.timeScale = 1;
            Time.time = Time.timeSinceLevelLoad = Time.unscaledTime = fixedTime = 0;
            Input.held.Clear();
            Input.released.Clear();
            Input.acceleration = Vector3.zero;
        }

        internal static void Activation(GameObject go, bool on)
        {
            foreach (Component c in go.components.ToArray())
            {
                if (on && !go.activeInHierarchy) return;
                if (on) c.Wake(); else c.Sleep();
            }
            foreach (Transform child in go.transform.children.ToArray())
                if (child.gameObject.activeSelf) Activation(child.gameObject, on);
        }

        internal static GameObject Clone(GameObject original, Transform parent)
        {
            bool was = building;
            building = true;
            GameObject copy = new GameObject(original.name + (parent == null ? "(Clone)" : ""));
            copy.tag = original.tag;
            copy.layer = original.layer;
            copy.SetActive(original.activeSelf);
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.localRotation = original.transform.localRotation;
            copy.transform.localScale = original.transform.localScale;
            copy.transform.SetParent(parent, false);
            foreach (Component c in original.components)
                if (!(c is Transform)) copy.components.Add(c.CloneFor(copy));
            foreach (Transform child in original.transform.children) Clone(child.gameObject, copy.transform);
            building = was;
            return copy;
        }

        static void DestroyNow(Object o)
        {
            if (o.destroyed) return;
            GameObject go = o as GameObject;
            if (go == null)
            {
                End((Component)o);
                ((Component)o).gameObject.components.Remove((Component)o);
                return;
            }
            foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
            foreach (Component c in go.components) End(c);
            go.destroyed = true;
            go.transform.SetParent(null, false);
            objects.Remove(go);
        }

        /// <summary>OnDisable, then OnDestroy where the component ever woke.</summary>
        static void End(Component c)
        {
            c.Sleep();
            if (c.awoken) c.Send("OnDestroy", null);
            c.destroyed = true;
        }
    }
}
