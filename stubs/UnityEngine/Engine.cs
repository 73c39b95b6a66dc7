// Stand-in for the Unity player loop: the scene's object list, script life cycle (Awake, Start,
// Update, FixedUpdate, OnDestroy, found by reflection as Unity does), coroutines, delayed
// destruction, scene loading and Instantiate's deep copy. The host drives it with Frame().
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        private static readonly List<GameObject> objects = new List<GameObject>();
        private static readonly List<Coroutine> coroutines = new List<Coroutine>();
        private static readonly List<Object> toDestroy = new List<Object>();
        private static readonly List<Action> later = new List<Action>();
        private static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        private static bool building;
        private static string sceneToLoad;

        /// <summary>The host's scene builder, called with the scene name after the old scene is gone.</summary>
        public static Action<string> BuildScene;
        public static string ActiveScene = "";
        public static bool QuitRequested;
        public static int FrameCount;
        public static readonly List<Exception> Exceptions = new List<Exception>();

        /// <summary>Clears every object and all engine state, and reads the settings again.</summary>
        public static void Reset()
        {
            objects.Clear();
            coroutines.Clear();
            toDestroy.Clear();
            later.Clear();
            Exceptions.Clear();
            sceneToLoad = null;
            ActiveScene = "";
            QuitRequested = false;
            FrameCount = 0;
            Time.time = 0;
            Time.deltaTime = 0;
            Input.NextFrame();
            Input.NextFrame();
            Application.Configure();
            PlayerPrefs.Reload();
            var seed = Environment.GetEnvironmentVariable("GAME_SEED");
            Random.InitState(string.IsNullOrEmpty(seed) ? Environment.TickCount : int.Parse(seed));
        }

        internal static IEnumerable<GameObject> Objects()
        {
            return objects.ToList();
        }

        /// <summary>Every live object, in creation order (the host's show command walks them).</summary>
        public static IReadOnlyList<GameObject> AllObjects
        {
            get { return objects; }
        }

        internal static void Register(GameObject go)
        {
            objects.Add(go);
        }

        /// <summary>Loads a scene at once: the old scene's objects are destroyed and the host builds the new one.</summary>
        public static void LoadScene(string name)
        {
            foreach (var go in objects.Where(o => !o.transform.root.gameObject.keptOnLoad).ToList())
            {
                DestroyNow(go);
            }
            ActiveScene = name;
            building = true;
            try
            {
                BuildScene?.Invoke(name);
            }
            finally
            {
                building = false;
            }
            foreach (var go in objects.ToList())
            {
                if (go.activeInHierarchy)
                {
                    AwakeAll(go, false);
                }
            }
        }

        /// <summary>Runs an answer of a stand-in service at the start of the next frame.</summary>
        internal static void Later(Action action)
        {
            later.Add(action);
        }

        internal static void RequestScene(string name)
        {
            sceneToLoad = name;
        }

        /// <summary>Runs one frame of deltaTime seconds: Start, FixedUpdate, Update, coroutines, then end of frame.</summary>
        public static void Frame(float deltaTime)
        {
            FrameCount++;
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            Input.NextFrame();
            foreach (var action in later.ToList())
            {
                later.Remove(action);
                try
                {
                    action();
                }
                catch (Exception e)
                {
                    // As in Unity, an exception in a callback is logged and the frame goes on.
                    Report(e);
                }
            }
            var scripts = objects.ToList().SelectMany(go => go.components.OfType<MonoBehaviour>().ToList()).ToList();
            foreach (var mb in scripts)
            {
                if (Running(mb) && !mb.started)
                {
                    mb.started = true;
                    Send(mb, "Start");
                }
            }
            // This pass calls FixedUpdate exactly once per frame, whatever deltaTime is. Unity
            // runs FixedUpdate zero or more times per frame to keep pace with its fixed timestep.
            foreach (var mb in scripts)
            {
                if (Running(mb) && mb.started)
                {
                    Send(mb, "FixedUpdate");
                }
            }
            foreach (var mb in scripts)
            {
                if (Running(mb) && mb.started)
                {
                    Send(mb, "Update");
                }
            }
            foreach (var co in coroutines.ToList())
            {
                if (!co.done && co.frame != FrameCount && Ready(co))
                {
                    Step(co);
                }
            }
            coroutines.RemoveAll(co => co.done);
            foreach (var obj in toDestroy.ToList())
            {
                DestroyNow(obj);
            }
            toDestroy.Clear();
            if (sceneToLoad != null)
            {
                var name = sceneToLoad;
                sceneToLoad = null;
                LoadScene(name);
            }
        }

        private static bool Running(MonoBehaviour mb)
        {
            return !mb.destroyed && mb.enabled && mb.gameObject.activeInHierarchy;
        }

        internal static void Added(Component component)
        {
            if (component is MonoBehaviour mb && !building && mb.gameObject.activeInHierarchy)
            {
                mb.awoken = true;
                Send(mb, "Awake");
            }
        }

        internal static void Activated(GameObject go)
        {
            if (!building)
            {
                AwakeAll(go, true);
            }
        }

        private static void AwakeAll(GameObject go, bool children)
        {
            foreach (var mb in go.components.OfType<MonoBehaviour>().ToList())
            {
                if (!mb.awoken && go.activeInHierarchy)
                {
                    mb.awoken = true;
                    Send(mb, "Awake");
                }
            }
            if (children)
            {
                foreach (var child in go.transform.children.ToList())
                {
                    if (child.gameObject.activeInHierarchy)
                    {
                        AwakeAll(child.gameObject, true);
                    }
                }
            }
        }

        internal static void Deactivated(GameObject go)
        {
            foreach (var co in coroutines)
            {
                if (!co.owner.gameObject.activeInHierarchy)
                {
                    co.done = true;
                }
            }
        }

        /// <summary>Calls a script's message (public or private, declared anywhere in its class chain).</summary>
        internal static void Send(MonoBehaviour mb, string message)
        {
            var key = (mb.GetType(), message);
            if (!messages.TryGetValue(key, out var method))
            {
                for (var type = mb.GetType(); type != null && method == null; type = type.BaseType)
                {
                    method = type.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                }
                messages[key] = method;
            }
            if (method == null)
            {
                return;
            }
            try
            {
                var result = method.Invoke(mb, null);
                if (result is IEnumerator routine)
                {
                    StartCoroutine(mb, routine);
                }
            }
            catch (TargetInvocationException e)
            {
                Report(e.InnerException);
            }
        }

        internal static void Report(Exception e)
        {
            Exceptions.Add(e);
            Debug.LogError(e.ToString());
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var co = new Coroutine { owner = owner };
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                co.done = true;
                return co;
            }
            co.stack.Push(routine);
            coroutines.Add(co);
            Step(co);
            return co;
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            foreach (var co in coroutines.Where(c => c.owner == owner))
            {
                co.done = true;
            }
        }

        private static bool Ready(Coroutine co)
        {
            switch (co.waitFor)
            {
                case null:
                    return Time.time >= co.resumeTime;
                case Coroutine other:
                    return other.done;
                case AsyncOperation operation:
                    return operation.isDone;
                case CustomYieldInstruction instruction:
                    return !instruction.keepWaiting;
                default:
                    return true;
            }
        }

        private static void Step(Coroutine co)
        {
            co.frame = FrameCount;
            co.waitFor = null;
            co.resumeTime = 0;
            while (!co.done)
            {
                var top = co.stack.Peek();
                bool moved;
                try
                {
                    moved = top.MoveNext();
                }
                catch (Exception e)
                {
                    Report(e);
                    co.done = true;
                    return;
                }
                if (!moved)
                {
                    co.stack.Pop();
                    co.done = co.stack.Count == 0;
                    continue;
                }
                var current = top.Current;
                if (current is IEnumerator nested)
                {
                    co.stack.Push(nested);
                    continue;
                }
                if (current is WaitForSeconds wait)
                {
                    co.resumeTime = Time.time + wait.seconds;
                }
                else if (current is Coroutine || current is AsyncOperation || current is CustomYieldInstruction)
                {
                    co.waitFor = current;
                }
                return;
            }
        }

        internal static void Destroy(Object obj, bool immediate)
        {
            if (ReferenceEquals(obj, null))
            {
                return;
            }
            if (immediate)
            {
                DestroyNow(obj);
            }
            else if (!toDestroy.Contains(obj))
            {
                toDestroy.Add(obj);
            }
        }

        private static void DestroyNow(Object obj)
        {
            if (obj.destroyed)
            {
                return;
            }
            if (obj is GameObject go)
            {
                foreach (var child in go.transform.children.ToList())
                {
                    DestroyNow(child.gameObject);
                }
                foreach (var component in go.components.ToList())
                {
                    DestroyNow(component);
                }
                go.destroyed = true;
                go.transform.parent?.children.Remove(go.transform);
                objects.Remove(go);
            }
            else if (obj is Component component)
            {
                if (component is MonoBehaviour mb)
                {
                    StopCoroutines(mb);
                    if (mb.awoken)
                    {
                        Send(mb, "OnDestroy");
                    }
                }
                component.destroyed = true;
            }
            else
            {
                obj.destroyed = true;
            }
        }

        /// <summary>
        /// Instantiate: copies the whole hierarchy and its components; fields that point inside the
        /// copied hierarchy are pointed at the copies. Scripts keep only their serialized fields.
        /// </summary>
        internal static GameObject Clone(GameObject original)
        {
            var map = new Dictionary<Object, Object>();
            bool wasBuilding = building;
            building = true;
            GameObject copy;
            try
            {
                copy = CloneTree(original, null, map);
                copy.name = original.name + "(Clone)";
                foreach (var pair in map.Where(p => p.Key is Component).ToList())
                {
                    CopyFields((Component)pair.Key, (Component)pair.Value, map);
                }
            }
            finally
            {
                building = wasBuilding;
            }
            if (!building && copy.activeInHierarchy)
            {
                AwakeAll(copy, true);
            }
            return copy;
        }

        private static GameObject CloneTree(GameObject original, Transform parent, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(original.name) { tag = original.tag };
            copy.SetActive(original.activeSelf);
            map[original] = copy;
            map[original.transform] = copy.transform;
            foreach (var component in original.components.Where(c => !(c is Transform) && !c.destroyed))
            {
                map[component] = copy.AddComponent(component.GetType());
            }
            copy.transform.SetParent(parent, false);
            foreach (var child in original.transform.children.ToList())
            {
                CloneTree(child.gameObject, copy.transform, map);
            }
            return copy;
        }

        private static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            for (var type = from.GetType(); type != typeof(Component) && type != typeof(Behaviour) && type != typeof(MonoBehaviour); type = type.BaseType)
            {
                bool engineType = type.Assembly == typeof(Engine).Assembly;
                foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    bool hidden = !engineType || typeof(Transform).IsAssignableFrom(type);
                    if (field.IsInitOnly || hidden && !field.IsPublic && field.GetCustomAttribute<SerializeField>() == null)
                    {
                        continue;
                    }
                    field.SetValue(to, Remap(field.GetValue(from), map));
                }
            }
            if (from is Behaviour behaviour)
            {
                ((Behaviour)to).enabled = behaviour.enabled;
            }
        }

        private static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object obj && map.TryGetValue(obj, out var copy))
            {
                return copy;
            }
            if (value is Array array && typeof(Object).IsAssignableFrom(array.GetType().GetElementType()))
            {
                var result = (Array)array.Clone();
                for (int i = 0; i < result.Length; i++)
                {
                    result.SetValue(Remap(result.GetValue(i), map), i);
                }
                return result;
            }
            return value;
        }
    }

    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object waitFor;
        internal float resumeTime;
        internal int frame;
        internal bool done;
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    /// <summary>
    /// Step handles this type no differently from yield return null. It sets no wait and no resume
    /// time, so the coroutine resumes in the next frame's coroutine pass. Unity instead resumes it
    /// at the end of the same frame.
    /// </summary>
    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }

        public object Current
        {
            get { return null; }
        }

        public bool MoveNext()
        {
            return keepWaiting;
        }

        public void Reset() { }
    }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
    }
}
