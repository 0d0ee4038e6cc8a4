// Stand-in for the Unity engine's player loop: the host's side (the Player and the tests), not Unity's API.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using DG.Tweening;
using Unity.Entities;

namespace UnityEngine
{
    /// <summary>
    /// Runs frames of 0.05 s: Start once before the first Update, Update, the ECS systems, coroutines, tweens,
    /// then the destroys that are due. A message or listener that throws is printed and the frame goes on,
    /// as in Unity; the errors are kept in Errors.
    /// </summary>
    public static class Engine
    {
        /// <summary>
        /// Every frame advances exactly 0.05 s, so Run(0.5f) is ten frames; in Unity the frame time
        /// varies with the frame rate.
        /// </summary>
        public const float DeltaTime = 0.05f;

        public static readonly List<GameObject> Roots = new List<GameObject>();
        public static readonly List<Exception> Errors = new List<Exception>();
        public static bool Quit;

        internal static readonly HashSet<GameObject> Kept = new HashSet<GameObject>();
        internal static readonly List<Tweener> Tweens = new List<Tweener>();
        private static readonly List<Coroutine> coroutines = new List<Coroutine>();
        private static readonly List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();
        private static readonly List<ComponentSystem> systems = new List<ComponentSystem>();
        private static readonly HashSet<Assembly> scanned = new HashSet<Assembly>();

        public static float Now { get; private set; }

        public static void Frame()
        {
            Now += DeltaTime;
            FindSystems();
            List<MonoBehaviour> behaviours = ActiveObjects().SelectMany(go => go.components.OfType<MonoBehaviour>()).ToList();
            foreach (MonoBehaviour b in behaviours)
            {
                if (!b.started && b.enabled && b.gameObject.activeInHierarchy)
                {
                    b.started = true;
                    Call(b, "Start");
                }
            }
            foreach (MonoBehaviour b in behaviours)
            {
                if (b.started && b.enabled && b.gameObject.activeInHierarchy)
                {
                    Call(b, "Update");
                }
            }
            // Systems run in the order their types were found, after every behaviour's Update;
            // Unity orders systems by its UpdateBefore and UpdateAfter attributes, which this stub
            // ignores.
            foreach (ComponentSystem system in systems)
            {
                Guard(system.Update);
            }
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (!c.owner.gameObject.activeInHierarchy)
                {
                    coroutines.Remove(c);
                }
                else if (Now >= c.resumeAt - 0.0001f)
                {
                    Step(c);
                }
            }
            foreach (Tweener t in Tweens.ToArray())
            {
                t.left -= DeltaTime;
                if (t.target.destroyed || t.left <= 0.0001f)
                {
                    Tweens.Remove(t);
                }
                if (!t.target.destroyed && t.left <= 0.0001f)
                {
                    Guard(() => t.finish());
                    Guard(() => t.complete?.Invoke());
                }
            }
            foreach (KeyValuePair<Object, float> d in destroys.ToArray())
            {
                if (d.Value <= Now + 0.0001f)
                {
                    destroys.Remove(d);
                    DestroyNow(d.Key);
                }
            }
        }

        public static void Run(float seconds)
        {
            for (float t = 0f; t < seconds - 0.0001f; t += DeltaTime)
            {
                Frame();
            }
        }

        /// <summary>
        /// Destroys every object, kept ones too, and forgets coroutines, tweens and errors.
        /// </summary>
        public static void Reset()
        {
            foreach (GameObject root in Roots.ToArray())
            {
                DestroyNow(root);
            }
            Kept.Clear();
            Tweens.Clear();
            coroutines.Clear();
            destroys.Clear();
            Errors.Clear();
            Quit = false;
        }

        /// <summary>
        /// Every object active in the hierarchy, parents before children.
        /// </summary>
        public static IEnumerable<GameObject> ActiveObjects()
        {
            List<GameObject> list = new List<GameObject>();
            foreach (GameObject root in Roots.ToArray())
            {
                Collect(root.transform, list);
            }
            return list;
        }

        private static void Collect(Transform t, List<GameObject> list)
        {
            if (t.gameObject.activeInHierarchy)
            {
                list.Add(t.gameObject);
                foreach (Transform child in t.children.ToArray())
                {
                    Collect(child, list);
                }
            }
        }

        internal static void Guard(Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                if (e is TargetInvocationException)
                {
                    e = e.InnerException;
                }
                Errors.Add(e);
                Console.Error.WriteLine(e);
            }
        }

        /// <summary>
        /// Calls a method without parameters by name, private ones of base classes too.
        /// </summary>
        internal static void Call(object target, string method)
        {
            for (Type type = target.GetType(); type != null; type = type.BaseType)
            {
                MethodInfo m = type.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                if (m != null)
                {
                    Guard(() => m.Invoke(target, null));
                    return;
                }
            }
        }

        internal static void Wake(MonoBehaviour b)
        {
            if (!b.awoken)
            {
                b.awoken = true;
                Call(b, "Awake");
            }
            if (b.enabled && b.gameObject.activeInHierarchy)
            {
                Call(b, "OnEnable");
            }
        }

        /// <summary>
        /// The object became active in the hierarchy: Awake (the first time) and OnEnable below it.
        /// </summary>
        internal static void Enable(GameObject go)
        {
            foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToArray())
            {
                Wake(b);
            }
            foreach (Transform child in go.transform.children.ToArray())
            {
                if (child.gameObject.activeSelf)
                {
                    Enable(child.gameObject);
                }
            }
        }

        internal static void Disable(GameObject go)
        {
            foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToArray())
            {
                if (b.enabled)
                {
                    Call(b, "OnDisable");
                }
            }
            foreach (Transform child in go.transform.children.ToArray())
            {
                if (child.gameObject.activeSelf)
                {
                    Disable(child.gameObject);
                }
            }
        }

        internal static void DestroyLater(Object obj, float t)
        {
            destroys.Add(new KeyValuePair<Object, float>(obj, Now + t));
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj == null || obj.destroyed)
            {
                return;
            }
            GameObject go = obj as GameObject;
            if (go == null)
            {
                Component c = (Component)obj;
                Finish(c, c.gameObject.activeInHierarchy);
                c.gameObject.components.Remove(c);
                return;
            }
            bool active = go.activeInHierarchy;
            foreach (Transform child in go.transform.children.ToArray())
            {
                DestroyNow(child.gameObject);
            }
            foreach (Component c in go.components)
            {
                Finish(c, active);
            }
            go.transform.SetParent(null);
            Roots.Remove(go);
            Kept.Remove(go);
            go.destroyed = true;
        }

        private static void Finish(Component c, bool active)
        {
            MonoBehaviour b = c as MonoBehaviour;
            if (b != null && active && b.enabled)
            {
                Call(b, "OnDisable");
            }
            if (b != null && b.awoken)
            {
                Call(b, "OnDestroy");
            }
            c.destroyed = true;
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine c = new Coroutine { owner = owner, routine = routine };
            coroutines.Add(c);
            Step(c);
            return c;
        }

        private static void Step(Coroutine c)
        {
            bool more = false;
            Guard(() => more = c.routine.MoveNext());
            // Only WaitForSeconds delays a coroutine; any other yielded value, a nested
            // IEnumerator or Coroutine included, resumes it on the next frame, unlike Unity, which
            // waits for the inner routine to finish.
            WaitForSeconds wait = more ? c.routine.Current as WaitForSeconds : null;
            c.resumeAt = Now + (wait == null ? DeltaTime : wait.seconds);
            if (!more || c.owner.destroyed)
            {
                coroutines.Remove(c);
            }
        }

        /// <summary>
        /// The world creates each ComponentSystem of the loaded assemblies once.
        /// </summary>
        private static void FindSystems()
        {
            foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                if (!scanned.Add(assembly) || assembly.IsDynamic)
                {
                    continue;
                }
                Type[] types;
                try
                {
                    types = assembly.GetTypes();
                }
                catch (ReflectionTypeLoadException e)
                {
                    types = e.Types.Where(t => t != null).ToArray();
                }
                foreach (Type type in types)
                {
                    if (type.IsSubclassOf(typeof(ComponentSystem)) && !type.IsAbstract)
                    {
                        // Systems are created on the first frame after their assembly is loaded,
                        // each one with no check of its attributes; Unity's default world creates
                        // them at startup and skips those marked DisableAutoCreation.
                        systems.Add((ComponentSystem)Activator.CreateInstance(type, true));
                    }
                }
            }
        }
    }
}
