// Stand-in for the Unity engine: the player loop that the host drives one frame at a time, the
// timers behind Invoke, coroutines and Destroy, and scene loading.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        public static readonly List<GameObject> objects = new List<GameObject>();
        // The host's builder: it makes the objects of the scene with the given build index.
        public static Action<int> build;
        internal static readonly List<(float due, Object target)> destroys = new List<(float, Object)>();
        private static readonly List<(float due, MonoBehaviour owner, Action run)> later = new List<(float, MonoBehaviour, Action)>();
        internal static int scene;
        internal static int pendingScene = -1;
        private static int frames;

        // Forgets every object and timer, then builds the scene.
        public static void Open(int buildIndex)
        {
            foreach (GameObject o in objects)
            {
                o.Kill();
            }
            objects.Clear();
            destroys.Clear();
            later.Clear();
            Physics2D.contacts.Clear();
            Input.held.Clear();
            Input.before.Clear();
            frames = 0;
            Time.time = 0f;
            pendingScene = -1;
            Load(buildIndex);
        }

        public static void Frame()
        {
            // Awake runs here, at the start of the next Frame; Unity calls it as soon as an active
            // object or component is created.
            foreach (MonoBehaviour b in Behaviours().Where(b => !b.awoken))
            {
                b.awoken = true;
                b.Call("Awake");
            }
            foreach (MonoBehaviour b in Behaviours().Where(b => !b.started))
            {
                b.started = true;
                b.Call("Start");
            }
            Send("FixedUpdate");
            Physics2D.Step();
            // FixedUpdate and Update each run exactly once per frame here, while Unity may run
            // FixedUpdate zero or several times in one frame.
            Send("Update");

            foreach (var item in Due(later, i => i.due))
            {
                if (item.owner != null)
                {
                    item.run();
                }
            }
            foreach (var item in Due(destroys, i => i.due))
            {
                item.target.Kill();
            }
            objects.RemoveAll(o => o.destroyed);

            if (pendingScene >= 0)
            {
                foreach (GameObject o in objects.Where(o => !o.kept))
                {
                    o.Kill();
                }
                objects.RemoveAll(o => o.destroyed);
                Load(pendingScene);
                pendingScene = -1;
            }

            Input.before = new HashSet<KeyCode>(Input.held);
            frames++;
            Time.time = frames * Time.deltaTime;
        }

        internal static void Later(float time, MonoBehaviour owner, Action run)
        {
            later.Add((Time.time + time, owner, run));
        }

        internal static void Report(string where, Exception e)
        {
            Console.WriteLine("Exception in " + where + ": " + e.GetType().Name + ": " + e.Message);
        }

        private static void Load(int buildIndex)
        {
            scene = buildIndex;
            Console.WriteLine("Scene: loading " + buildIndex);
            build(buildIndex);
        }

        // Behaviours on active objects, taken before the calls so that new objects wait a frame.
        private static List<MonoBehaviour> Behaviours()
        {
            return objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
        }

        private static void Send(string message)
        {
            foreach (MonoBehaviour b in Behaviours().Where(b => b.started))
            {
                b.Send(message);
            }
        }

        private static List<T> Due<T>(List<T> items, Func<T, float> due)
        {
            List<T> ready = items.FindAll(i => due(i) <= Time.time + 0.001f);
            items.RemoveAll(ready.Contains);
            return ready;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex { get; internal set; }
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene()
        {
            return new Scene { buildIndex = Engine.scene };
        }

        public static void LoadScene(int sceneBuildIndex)
        {
            Engine.pendingScene = sceneBuildIndex;
        }
    }
}
