// Stand-in for the Unity engine (UnityEngine): objects, components and their messages, written from
// the game's calls so that its scripts run outside Unity. Not Unity's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; } = "";
        internal bool destroyed;
        internal virtual bool Gone => destroyed;

        static bool IsNull(Object o) => o is null || o.Gone;
        // A destroyed object compares equal to null, as in Unity.
        public static bool operator ==(Object a, Object b) => IsNull(a) ? IsNull(b) : !IsNull(b) && ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => ReferenceEquals(this, other);
        public override int GetHashCode() => System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
        public override string ToString() => name + " (" + GetType().FullName + ")";

        /// <summary>
        /// The rotation argument is ignored, since the stub has no rotation; Unity applies it to
        /// the copy.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            GameObject copy = Copy(original, null);
            copy.transform.position = position;
            GameObject.WakeTree(copy);
            return copy;
        }

        public static GameObject Instantiate(GameObject original, Transform parent)
        {
            GameObject copy = Copy(original, parent);
            GameObject.WakeTree(copy);
            return copy;
        }

        /// <summary>
        /// Copies the hierarchy; references to objects inside it, also in events' listeners, are
        /// pointed at the copies.
        /// </summary>
        static GameObject Copy(GameObject original, Transform parent)
        {
            var map = new Dictionary<object, object>();
            GameObject copy = CopyTree(original, parent, map);
            copy.name = original.name + "(Clone)";
            foreach (object c in map.Values.ToList())
                if (c is Component && c is not Transform) Remap(c, map);
            return copy;
        }

        static GameObject CopyTree(GameObject source, Transform parent, Dictionary<object, object> map)
        {
            var go = new GameObject(source.name) { activeSelf = source.activeSelf };
            map[source] = go;
            map[source.transform] = go.transform;
            go.transform.SetParent(parent, false);
            go.transform.localPosition = source.transform.localPosition;
            go.transform.localScale = source.transform.localScale;
            foreach (Component c in source.components.Skip(1))
            {
                // MemberwiseClone is shallow, so lists, arrays and other reference fields not in
                // the map stay shared with the original, where Unity gives the clone its own
                // copies of serialized ones.
                var copy = (Component)c.MemberwiseClone();
                copy.gameObject = go;
                copy.awoken = copy.started = false;
                go.components.Add(copy);
                map[c] = copy;
            }
            foreach (Transform child in source.transform.children)
                CopyTree(child.gameObject, go.transform, map);
            return go;
        }

        internal static object Remap(object o, Dictionary<object, object> map)
        {
            for (Type t = o.GetType(); t != typeof(Component) && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object value = f.GetValue(o);
                    if (value != null && map.TryGetValue(value, out object copy)) f.SetValue(o, copy);
                    else if (value is Events.UnityEvent e) f.SetValue(o, e.Copy(map));
                }
            return o;
        }

        /// <summary>
        /// Destruction here is immediate, whereas Unity waits until the end of the current frame; a
        /// destroyed component also stays in its object's component list, so GetComponent can still
        /// return it, though it compares equal to null.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (obj is GameObject go)
            {
                foreach (Transform child in go.transform.children.ToList()) Destroy(child.gameObject);
                go.transform.parent?.children.Remove(go.transform);
                SceneManager.objects.Remove(go);
            }
            if (obj is not null) obj.destroyed = true;
        }

        public static T FindFirstObjectByType<T>() where T : Object =>
            SceneManager.objects.Where(go => go.activeInHierarchy).Select(go => go.GetComponent<T>()).FirstOrDefault(c => c is not null);

        public static T FindObjectOfType<T>() where T : Object => FindFirstObjectByType<T>();
    }

    public class GameObject : Object
    {
        public bool activeSelf { get; internal set; } = true;
        public Transform transform;
        internal List<Component> components = new List<Component>();

        /// <summary>
        /// A new object belongs to the loaded scene; AsPrefab takes it out, as an asset to copy.
        /// </summary>
        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            SceneManager.objects.Add(this);
        }

        public GameObject AsPrefab()
        {
            SceneManager.objects.Remove(this);
            foreach (Transform child in transform.children) child.gameObject.AsPrefab();
            return this;
        }

        public bool activeInHierarchy => activeSelf && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T { gameObject = this };
            components.Add(c);
            if (!SceneManager.building && activeInHierarchy) c.Wake();
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        /// <summary>
        /// Components on inactive objects are found too, unlike Unity's form without
        /// includeInactive, which skips them.
        /// </summary>
        public T GetComponentInChildren<T>() =>
            GetComponent<T>() ?? transform.children.Select(c => c.gameObject.GetComponentInChildren<T>()).FirstOrDefault(c => c != null);

        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            activeSelf = value;
            if (!was && !SceneManager.building) WakeTree(this);
        }

        /// <summary>
        /// Awake for each component of the active hierarchy not yet awake, and Start before its next frame.
        /// </summary>
        internal static void WakeTree(GameObject go)
        {
            if (!go.activeInHierarchy) return;
            foreach (Component c in go.components.ToList()) c.Wake();
            foreach (Transform child in go.transform.children.ToList()) WakeTree(child.gameObject);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        internal bool awoken, started;
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

        internal override bool Gone => destroyed || gameObject.destroyed;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();

        internal void Wake()
        {
            if (awoken) return;
            awoken = true;
            PlayerLoop.toStart.Add(this);
            Message("Awake");
        }

        /// <summary>
        /// Calls a message such as Awake by name, private or not; an exception is logged and the game goes on.
        /// </summary>
        internal void Message(string method)
        {
            if (!messages.TryGetValue((GetType(), method), out MethodInfo m))
                messages[(GetType(), method)] = m = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
            if (m is null) return;
            try { m.Invoke(this, null); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
        }
    }

    public class Transform : Component
    {
        public Transform parent { get; private set; }
        internal List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;

        /// <summary>
        /// Only offsets are added: parent scale and rotation, which Unity's position includes, are
        /// ignored.
        /// </summary>
        public Vector3 position
        {
            get => parent is null ? localPosition : parent.position + localPosition;
            set => localPosition = parent is null ? value : value - parent.position;
        }

        public Transform GetChild(int index) => children[index];

        public void SetParent(Transform newParent) => SetParent(newParent, true);

        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            Vector3 world = position;
            parent?.children.Remove(this);
            parent = newParent;
            newParent?.children.Add(this);
            if (worldPositionStays) position = world;
        }
    }

    public class Behaviour : Component { }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var c = new Coroutine { owner = this, body = routine };
            PlayerLoop.routines.Add(c);
            c.Advance();
            return c;
        }
    }

    /// <summary>
    /// A running coroutine; it waits on null (a frame), WaitForSeconds or another Coroutine.
    /// </summary>
    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator body;
        internal bool done;
        object wait;
        double resume;

        internal void Step()
        {
            if (owner.Gone || !owner.gameObject.activeInHierarchy) Finish();
            else if (wait is WaitForSeconds && PlayerLoop.time < resume - 1e-6 || wait is Coroutine c && !c.done) return;
            else Advance();
        }

        internal void Advance()
        {
            bool more;
            try { more = body.MoveNext(); }
            catch (Exception e) { Debug.LogException(e); more = false; }
            if (!more) { Finish(); return; }
            wait = body.Current;
            if (wait is WaitForSeconds w) resume = PlayerLoop.time + w.seconds;
        }

        void Finish()
        {
            done = true;
            PlayerLoop.routines.Remove(this);
        }
    }

    public class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject, new() => new T();
    }

    /// <summary>A blank placeholder that has only its name.</summary>
    public class Sprite : Object
    {
        public Sprite(string name) { this.name = name; }
    }

    /// <summary>A blank placeholder that has only its name.</summary>
    public class AudioClip : Object
    {
        public AudioClip(string name) { this.name = name; }
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public Vector2 size;
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
    }

    public class Rigidbody2D : Component
    {
        public Vector2 linearVelocity;
    }

    /// <summary>
    /// Plays nothing aloud: it keeps what it plays, lastPlayed for a one-shot or a Play.
    /// </summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public AudioClip lastPlayed;
        public bool loop;
        public float pitch = 1;
        public bool isPlaying { get; private set; }

        public void Play() { isPlaying = true; lastPlayed = clip; }
        public void Stop() => isPlaying = false;
        /// <summary>
        /// volumeScale is ignored; Unity scales the one-shot's volume by it.
        /// </summary>
        public void PlayOneShot(AudioClip clip, float volumeScale) => lastPlayed = clip;
    }

    public struct Quaternion
    {
        public static Quaternion identity => new Quaternion();
    }

    public static class Debug
    {
        public static void Log(object message) => Console.Error.WriteLine(message);
        public static void LogError(object message) => Console.Error.WriteLine("Error: " + message);
        public static void LogException(Exception e) => Console.Error.WriteLine("Exception: " + e);
    }

    public static class Application
    {
        /// <summary>
        /// Only sets a flag; Unity ends the running player.
        /// </summary>
        public static void Quit() => PlayerLoop.quit = true;
    }

    public static class Random
    {
        static System.Random random = new System.Random();
        public static void InitState(int seed) => random = new System.Random(seed);
        public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
        // The int form excludes max.
        public static int Range(int min, int max) => max > min ? random.Next(min, max) : min;
    }

    public static class Mathf
    {
        // min is tested first, so with min above max the result is min or max, never an error.
        public static float Clamp(float value, float min, float max) => value < min ? min : value > max ? max : value;
        public static int Abs(int value) => Math.Abs(value);
        public static int Min(int a, int b) => Math.Min(a, b);
        public static int FloorToInt(float f) => (int)Math.Floor(f);
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class CreateAssetMenuAttribute : Attribute
    {
        public string fileName, menuName;
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }
}
