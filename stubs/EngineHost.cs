// Stand-in for the Unity game engine, the host's side: scenes registered by build index, a fixed
// frame step and keys held for one frame. Scenes are built in code; nothing is drawn.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class EngineHost
    {
        internal class Invoked
        {
            public float time;
            public MonoBehaviour behaviour;
            public string method;
        }

        public const float deltaTime = 0.02f;

        internal static readonly List<Transform> roots = new List<Transform>();
        internal static readonly List<Invoked> invokes = new List<Invoked>();
        static readonly List<KeyValuePair<float, IEnumerator>> coroutines = new List<KeyValuePair<float, IEnumerator>>();
        static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        static bool loading;
        static KeyCode? keyPressed;
        static bool clicked;

        internal static float time;
        internal static KeyCode? keyThisFrame;
        internal static bool clickThisFrame;
        internal static int loadedLevel;
        internal static int pendingScene = -1;

        /// <summary>
        /// Registers the code that builds the scene of a build index, as its scene file would.
        /// </summary>
        public static void Scene(int buildIndex, Action build)
        {
            scenes[buildIndex] = build;
        }

        /// <summary>
        /// Drops the current scene's objects, builds the scene, then runs every active behaviour's
        /// Awake before any Start.
        /// </summary>
        public static void Load(int buildIndex)
        {
            pendingScene = -1;
            roots.Clear();
            invokes.Clear();
            coroutines.Clear();
            loadedLevel = buildIndex;
            loading = true;
            scenes[buildIndex]();
            loading = false;
            foreach (Transform root in roots.ToArray())
            {
                Wake(root.gameObject);
            }
            StartNew();
        }

        /// <summary>
        /// Keeps the object out of the scene as a prefab asset: it is not found, woken or updated.
        /// </summary>
        public static void Prefab(GameObject asset)
        {
            asset.asset = true;
            roots.Remove(asset.transform);
        }

        /// <summary>
        /// Gives the animator one clip of that length, whose end event calls the method.
        /// </summary>
        public static void Clip(Animator animator, float length, string endEvent)
        {
            animator.clipLength = length;
            animator.clipEvent = endEvent;
        }

        public static void Press(KeyCode key) { keyPressed = key; }

        public static void Click() { clicked = true; }

        /// <summary>
        /// One frame: Starts not yet run, Updates, then due Invokes, coroutines and clips; a
        /// scene asked for in the frame is loaded at its end.
        /// </summary>
        public static void Step()
        {
            time += deltaTime;
            keyThisFrame = keyPressed;
            clickThisFrame = clicked;
            keyPressed = null;
            clicked = false;
            StartNew();
            foreach (MonoBehaviour behaviour in Behaviours())
            {
                if (behaviour.started && behaviour.enabled && behaviour.gameObject.activeInHierarchy)
                {
                    Call(behaviour, "Update");
                }
            }
            Invoked due;
            while ((due = invokes.Find(i => i.time <= time + 0.0001f)) != null)
            {
                invokes.Remove(due);
                Call(due.behaviour, due.method);
            }
            foreach (KeyValuePair<float, IEnumerator> routine in coroutines.ToArray())
            {
                if (routine.Key <= time + 0.0001f)
                {
                    coroutines.Remove(routine);
                    Resume(routine.Value);
                }
            }
            foreach (GameObject active in ActiveObjects())
            {
                Animator animator = active.GetComponent<Animator>();
                if (animator != null && animator.enabled && animator.clipEvent != null && animator.played < animator.clipLength)
                {
                    animator.played += deltaTime;
                    if (animator.played >= animator.clipLength - 0.0001f)
                    {
                        foreach (MonoBehaviour behaviour in active.components.FindAll(c => c is MonoBehaviour))
                        {
                            Call(behaviour, animator.clipEvent);
                        }
                    }
                }
            }
            keyThisFrame = null;
            clickThisFrame = false;
            if (pendingScene >= 0)
            {
                Load(pendingScene);
            }
        }

        public static void Run(float seconds)
        {
            for (int frame = 0; frame < Math.Round(seconds / deltaTime); frame++)
            {
                Step();
            }
        }

        internal static void Resume(IEnumerator routine)
        {
            if (routine.MoveNext())
            {
                WaitForSeconds wait = routine.Current as WaitForSeconds;
                coroutines.Add(new KeyValuePair<float, IEnumerator>(time + (wait == null ? 0 : wait.seconds), routine));
            }
        }

        /// <summary>
        /// Runs Awake once on each behaviour of the object and its children that is active in the
        /// scene; while a scene is being built this waits for the build to end.
        /// </summary>
        internal static void Wake(GameObject root)
        {
            if (loading || !root.activeInHierarchy)
            {
                return;
            }
            List<GameObject> objects = new List<GameObject>();
            Collect(root.transform, objects);
            foreach (GameObject active in objects)
            {
                foreach (Component component in active.components.ToArray())
                {
                    MonoBehaviour behaviour = component as MonoBehaviour;
                    if (behaviour != null && !behaviour.awoken)
                    {
                        behaviour.awoken = true;
                        Call(behaviour, "Awake");
                    }
                }
            }
        }

        internal static List<GameObject> ActiveObjects()
        {
            List<GameObject> objects = new List<GameObject>();
            foreach (Transform root in roots.ToArray())
            {
                Collect(root, objects);
            }
            return objects;
        }

        static void Collect(Transform node, List<GameObject> objects)
        {
            if (node.gameObject.activeSelf)
            {
                objects.Add(node.gameObject);
                foreach (Transform child in node.children)
                {
                    Collect(child, objects);
                }
            }
        }

        static List<MonoBehaviour> Behaviours()
        {
            List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
            foreach (GameObject active in ActiveObjects())
            {
                foreach (Component component in active.components)
                {
                    if (component is MonoBehaviour)
                    {
                        behaviours.Add((MonoBehaviour)component);
                    }
                }
            }
            return behaviours;
        }

        static void StartNew()
        {
            foreach (MonoBehaviour behaviour in Behaviours())
            {
                if (!behaviour.started && behaviour.enabled)
                {
                    behaviour.started = true;
                    Call(behaviour, "Start");
                }
            }
        }

        /// <summary>
        /// Calls the behaviour's parameterless method of that name, private or public; an exception
        /// is logged and the frame goes on, as in the engine.
        /// </summary>
        static void Call(MonoBehaviour behaviour, string name)
        {
            string key = behaviour.GetType().FullName + "." + name;
            MethodInfo method;
            if (!methods.TryGetValue(key, out method))
            {
                method = behaviour.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
                methods[key] = method;
            }
            if (method == null)
            {
                return;
            }
            try
            {
                method.Invoke(behaviour, null);
            }
            catch (TargetInvocationException e)
            {
                Console.WriteLine(e.InnerException);
            }
        }
    }
}
