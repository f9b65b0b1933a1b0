// Engine stand-in: the host's frame loop, scene switching and the scene's object lists.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>
        /// Every frame lasts exactly this long here, where Unity's frame time varies.
        /// </summary>
        public static float FrameTime = 1f / 30f;

        internal class Invocation
        {
            public MonoBehaviour owner;
            public string method;
            public double due;
            public float rate;
        }

        internal class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public double wakeAt;
            public AsyncOperation waitFor;
            public bool done;
        }

        internal static double clock;
        internal static int nextOrder;
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static List<Invocation> invokes = new List<Invocation>();
        internal static List<Routine> routines = new List<Routine>();
        internal static List<Object> destroyQueue = new List<Object>();
        internal static string pendingScene;
        internal static AsyncOperation pendingLoad;
        internal static double pendingAt;
        static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

        public static void RegisterScene(string name, Action build)
        {
            scenes[name] = build;
        }

        public static void Run(float seconds)
        {
            double end = clock + seconds;
            while (clock + 1e-6 < end)
            {
                Step();
            }
        }

        public static void Step()
        {
            clock += FrameTime;
            Time.time = (float)clock;
            Time.deltaTime = FrameTime;
            Time.frameCount++;
            Input.NextFrame();

            MonoBehaviour[] list = behaviours.ToArray();
            foreach (MonoBehaviour b in list)
            {
                if (!b.started && Runs(b))
                {
                    b.started = true;
                    if (b.startCall == null)
                    {
                        b.startCall = Bind(b, "Start");
                    }
                    Protect(b.startCall);
                }
            }
            list = behaviours.ToArray();
            foreach (MonoBehaviour b in list)
            {
                if (b.started && Runs(b))
                {
                    if (b.updateCall == null)
                    {
                        b.updateCall = Bind(b, "Update");
                    }
                    Protect(b.updateCall);
                }
            }
            foreach (Invocation i in invokes.ToArray())
            {
                if (i.due <= clock + 1e-6 && invokes.Contains(i) && !i.owner.destroyed)
                {
                    if (i.rate > 0)
                    {
                        i.due += i.rate;
                    }
                    else
                    {
                        invokes.Remove(i);
                    }
                    Call(i.owner, i.method);
                }
            }
            foreach (Routine r in routines.ToArray())
            {
                if (!r.done && (r.owner.destroyed || !r.owner.gameObject.activeInHierarchy))
                {
                    r.done = true;
                }
                if (!r.done && clock + 1e-6 >= r.wakeAt && (r.waitFor == null || r.waitFor.isDone))
                {
                    Advance(r);
                }
            }
            routines.RemoveAll(r => r.done);
            DestroyPending();
            if (pendingScene != null && clock + 1e-6 >= pendingAt)
            {
                SwitchScene();
            }
        }

        public static void Reset()
        {
            foreach (GameObject go in objects.ToArray())
            {
                Kill(go);
            }
            Sweep();
            destroyQueue.Clear();
            invokes.Clear();
            routines.Clear();
            pendingScene = null;
            pendingLoad = null;
            Input.Clear();
            PlayerPrefs.DeleteAll();
            PlayerPrefs.FilePath = null;
            AudioSource.Played.Clear();
        }

        static bool Runs(MonoBehaviour b)
        {
            return !b.destroyed && b.enabled && b.gameObject.activeInHierarchy;
        }

        static void Protect(Action a)
        {
            if (a == null)
            {
                return;
            }
            try
            {
                a();
            }
            catch (Exception e)
            {
                Debug.LogError(e.ToString());
            }
        }

        // Steps a coroutine once and notes what it waits for.
        internal static void Advance(Routine r)
        {
            bool more;
            try
            {
                more = r.body.MoveNext();
            }
            catch (Exception e)
            {
                Debug.LogError(e.ToString());
                more = false;
            }
            if (!more)
            {
                r.done = true;
                return;
            }
            object y = r.body.Current;
            // Only WaitForSeconds and AsyncOperation are waited on; any other yield, such as a
            // Coroutine, resumes next frame, where Unity waits for that coroutine to finish.
            r.waitFor = y as AsyncOperation;
            r.wakeAt = y is WaitForSeconds ? clock + ((WaitForSeconds)y).seconds : 0;
        }

        static MethodInfo Find(Type type, string name)
        {
            string key = type.FullName + ":" + name;
            MethodInfo m;
            if (!methods.TryGetValue(key, out m))
            {
                for (Type t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                }
                methods[key] = m;
            }
            return m;
        }

        static Action Bind(MonoBehaviour b, string name)
        {
            MethodInfo m = Find(b.GetType(), name);
            if (m == null)
            {
                return () => { };
            }
            if (m.ReturnType == typeof(void))
            {
                return (Action)Delegate.CreateDelegate(typeof(Action), b, m);
            }
            // A non-void Start or Update runs as a coroutine; for Update that starts a new one
            // every frame, where Unity refuses a coroutine Update.
            return () =>
            {
                IEnumerator e = m.Invoke(b, null) as IEnumerator;
                if (e != null)
                {
                    b.StartCoroutine(e);
                }
            };
        }

        // Calls a parameterless method by name (Awake, invoked methods); missing ones are skipped.
        internal static void Call(MonoBehaviour b, string name)
        {
            MethodInfo m = Find(b.GetType(), name);
            if (m == null)
            {
                if (name != "Awake")
                {
                    Debug.LogError("Trying to Invoke method: " + b.GetType().Name + "." + name + " couldn't be called.");
                }
                return;
            }
            try
            {
                IEnumerator e = m.Invoke(b, null) as IEnumerator;
                if (e != null)
                {
                    b.StartCoroutine(e);
                }
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException.ToString());
            }
        }

        static void DestroyPending()
        {
            while (destroyQueue.Count > 0)
            {
                Object[] queue = destroyQueue.ToArray();
                destroyQueue.Clear();
                foreach (Object o in queue)
                {
                    if (o is GameObject)
                    {
                        Kill((GameObject)o);
                    }
                    else if (o is Component && !(o is Transform))
                    {
                        Component c = (Component)o;
                        c.gameObject.components.Remove(c);
                        c.destroyed = true;
                    }
                    else
                    {
                        o.destroyed = true;
                    }
                }
            }
            Sweep();
        }

        // Marks an object, its components and its subtree destroyed and takes it off its parent.
        static void Kill(GameObject go)
        {
            if (go.destroyed)
            {
                return;
            }
            go.transform.SetParentRaw(null);
            Mark(go);
        }

        static void Mark(GameObject go)
        {
            go.destroyed = true;
            foreach (Component c in go.components)
            {
                c.destroyed = true;
            }
            foreach (Transform t in go.transform.children)
            {
                Mark(t.gameObject);
            }
        }

        // Drops destroyed objects from the scene lists.
        static void Sweep()
        {
            objects.RemoveAll(o => o.destroyed);
            behaviours.RemoveAll(b => b.destroyed);
            invokes.RemoveAll(i => i.owner.destroyed);
            foreach (Routine r in routines)
            {
                if (r.owner.destroyed)
                {
                    r.done = true;
                }
            }
            routines.RemoveAll(r => r.done);
        }

        static void SwitchScene()
        {
            string name = pendingScene;
            AsyncOperation op = pendingLoad;
            pendingScene = null;
            pendingLoad = null;
            Action build;
            if (!scenes.TryGetValue(name, out build))
            {
                Debug.LogError("Level '" + name + "' is not registered.");
                return;
            }
            foreach (GameObject go in objects.ToArray())
            {
                if (go.transform.parentTransform == null && !go.keep)
                {
                    Kill(go);
                }
            }
            Sweep();
            Application.loadedLevelName = name;
            build();
            if (op != null)
            {
                op.isDone = true;
            }
        }
    }
}
