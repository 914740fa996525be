// Stand-in for Unity's player loop and UnityEngine.SceneManagement: the host steps frames of
// simulated time and gives the build list of scenes. Not Unity's code.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>
    /// Each frame: a pending scene load, Start for new components, FixedUpdate, bodies move by their
    /// velocity, coroutines, then tweens.
    /// </summary>
    public static class PlayerLoop
    {
        public const float deltaTime = 0.02f;
        public static double time;
        public static bool quit;
        internal static List<Component> toStart = new List<Component>();
        internal static List<Coroutine> routines = new List<Coroutine>();
        internal static List<DG.Tweening.Tween> tweens = new List<DG.Tweening.Tween>();

        public static void Frame()
        {
            if (SceneManager.pending is int index)
            {
                SceneManager.pending = null;
                SceneManager.Load(index);
            }
            time += deltaTime;
            foreach (Component c in toStart.ToList())
            {
                if (!c.Gone && !c.gameObject.activeInHierarchy) continue;
                toStart.Remove(c);
                if (c.Gone) continue;
                c.started = true;
                c.Message("Start");
            }
            foreach (MonoBehaviour m in Active<MonoBehaviour>())
                if (m.started) m.Message("FixedUpdate");
            foreach (Rigidbody2D body in Active<Rigidbody2D>())
                body.transform.position += (Vector3)body.linearVelocity * deltaTime;
            foreach (Coroutine c in routines.ToList()) c.Step();
            foreach (DG.Tweening.Tween t in tweens.ToList()) t.Step(deltaTime);
        }

        /// <summary>
        /// Runs frames for that many seconds of game time, or until the game quits.
        /// </summary>
        public static void Run(float seconds)
        {
            for (double end = time + seconds - deltaTime / 2; time < end && !quit;) Frame();
        }

        /// <summary>
        /// The components of the scene's active objects, in the order the objects were made.
        /// </summary>
        public static List<T> Active<T>() =>
            SceneManager.objects.Where(go => go.activeInHierarchy).SelectMany(go => go.components.OfType<T>()).ToList();
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>
        /// The build list: each scene's name and the host's code that builds its objects.
        /// </summary>
        public static List<(string name, Action build)> buildList = new List<(string, Action)>();
        public static List<GameObject> objects = new List<GameObject>();
        internal static bool building;
        internal static int? pending;

        // The scene is loaded at the start of the next frame.
        public static void LoadScene(string sceneName) => pending = buildList.FindIndex(s => s.name == sceneName);
        public static void LoadScene(int sceneBuildIndex) => pending = sceneBuildIndex;

        /// <summary>
        /// The current scene's objects end; the new one is built whole, then its active objects get Awake.
        /// </summary>
        internal static void Load(int index)
        {
            if (index < 0 || index >= buildList.Count)
            {
                Debug.LogError("Scene " + index + " is not in the build list");
                return;
            }
            foreach (GameObject go in objects) go.destroyed = true;
            objects.Clear();
            PlayerLoop.toStart.Clear();
            PlayerLoop.routines.Clear();
            PlayerLoop.tweens.Clear();
            building = true;
            try { buildList[index].build(); }
            finally { building = false; }
            foreach (GameObject go in objects.ToList())
                if (go.activeInHierarchy)
                    foreach (Component c in go.components.ToList()) c.Wake();
        }
    }
}
