// Stand-in for the Unity engine (the player loop): the scene's objects, the frame loop that calls
// the scripts as Unity does, object cloning and destruction. `Player` is the host's entry, the one
// part that is no Unity API: it runs frames and resets the world.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// The host's entry: runs the player loop (this is what the Unity player does, not a Unity API).
    /// </summary>
    public static class Player
    {
        public const float FrameTime = 1f / 60f;

        /// <summary>
        /// One frame: Start of new scripts, Update, invokes, coroutines, LateUpdate, then the
        /// destroys that are due.
        /// </summary>
        public static void Frame()
        {
            Time.Advance(FrameTime);
            World.Each("Start", mb => !mb.Started, mb =>
            {
                mb.Started = true;
                var routine = World.Call(mb, World.FindMethod(mb.GetType(), "Start", 0), null) as IEnumerator;
                if (routine != null) mb.StartCoroutine(routine);
            });
            World.Each("Update", mb => mb.Started, null);
            World.RunInvokes();
            World.RunCoroutines();
            World.Each("LateUpdate", mb => mb.Started, null);
            World.RunDestroys();
        }

        /// <summary>
        /// Runs frames for the given seconds of real time.
        /// </summary>
        public static void Run(float seconds)
        {
            for (var t = 0f; t < seconds - FrameTime / 2; t += FrameTime) Frame();
        }

        /// <summary>
        /// Tells every active script that the application gained or lost focus.
        /// </summary>
        public static void Focus(bool hasFocus)
        {
            foreach (var mb in World.Components.OfType<MonoBehaviour>().ToArray())
            {
                var method = World.FindMethod(mb.GetType(), "OnApplicationFocus", 1);
                if (method != null && mb.IsLive && mb.gameObject.activeInHierarchy) World.Call(mb, method, new object[] {hasFocus});
            }
        }

        /// <summary>
        /// Destroys every object, kept ones too, and starts time again: a fresh world. The
        /// SceneManager.sceneLoaded subscribers are dropped with it.
        /// </summary>
        public static void Reset()
        {
            foreach (var go in World.GameObjects.ToArray()) World.DestroyNow(go);
            World.GameObjects.Clear();
            World.Components.Clear();
            World.Coroutines.Clear();
            World.Invokes.Clear();
            World.Destroys.Clear();
            Time.Reset();
            SceneManagement.SceneManager.Reset();
        }
    }

    internal static class World
    {
        internal class Invocation
        {
            public MonoBehaviour Owner;
            public MethodInfo Method;
            public float At;
            public float Rate;
        }

        internal static readonly List<GameObject> GameObjects = new List<GameObject>();
        internal static readonly List<Component> Components = new List<Component>();
        internal static readonly List<Coroutine> Coroutines = new List<Coroutine>();
        internal static readonly List<Invocation> Invokes = new List<Invocation>();
        internal static readonly List<KeyValuePair<Object, float>> Destroys = new List<KeyValuePair<Object, float>>();
        internal static bool BuildingAssets;

        private static readonly Dictionary<string, MethodInfo> Methods = new Dictionary<string, MethodInfo>();

        internal static MethodInfo FindMethod(Type type, string name, int parameters)
        {
            var key = type.FullName + "." + name + "/" + parameters;
            MethodInfo method;
            if (Methods.TryGetValue(key, out method)) return method;
            for (var t = type; t != null && method == null; t = t.BaseType)
            {
                method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == parameters);
            }

            Methods[key] = method;
            return method;
        }

        internal static object Call(object target, MethodInfo method, object[] args)
        {
            if (method == null) return null;
            try
            {
                return method.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                // Unity logs a script's exception and goes on with the other scripts. Here the
                // inner exception is rethrown with its own stack trace and ends the rest of the
                // frame.
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
        }

        /// <summary>
        /// Calls a message on every live, enabled script of an active object that passes the filter.
        /// </summary>
        internal static void Each(string message, Func<MonoBehaviour, bool> filter, Action<MonoBehaviour> action)
        {
            foreach (var mb in Components.OfType<MonoBehaviour>().ToArray())
            {
                if (!mb.IsLive || !mb.Awoken || !mb.enabled || !mb.gameObject.activeInHierarchy || !filter(mb)) continue;
                if (action != null) action(mb);
                else Call(mb, FindMethod(mb.GetType(), message, 0), null);
            }
        }

        /// <summary>
        /// Awake (once) and OnEnable of a component on an active object.
        /// </summary>
        internal static void Wake(Component component)
        {
            var mb = component as MonoBehaviour;
            if (mb == null || !mb.IsLive) return;
            if (!mb.Awoken)
            {
                mb.Awoken = true;
                Call(mb, FindMethod(mb.GetType(), "Awake", 0), null);
            }

            if (mb.enabled && mb.IsLive && mb.gameObject.activeInHierarchy)
            {
                Call(mb, FindMethod(mb.GetType(), "OnEnable", 0), null);
            }
        }

        internal static void Activate(GameObject go)
        {
            if (!go.activeSelf || go.IsDestroyed) return;
            foreach (var component in go.Components.ToArray())
            {
                if (go.activeInHierarchy) Wake(component);
            }

            foreach (var child in go.transform.Children.ToArray()) Activate(child.gameObject);
        }

        internal static void Deactivate(GameObject go)
        {
            foreach (var g in Tree(go))
            {
                // Here every awoken script gets OnDisable, disabled ones too; Unity calls
                // OnDisable only on scripts that are enabled.
                foreach (var mb in g.Components.OfType<MonoBehaviour>().Where(m => m.Awoken).ToArray())
                {
                    Coroutines.RemoveAll(c => c.Owner == (object) mb);
                    Call(mb, FindMethod(mb.GetType(), "OnDisable", 0), null);
                }
            }
        }

        /// <summary>
        /// The object and its descendants, parents before children.
        /// </summary>
        internal static IEnumerable<GameObject> Tree(GameObject go)
        {
            yield return go;
            foreach (var child in go.transform.Children.ToArray())
            {
                foreach (var g in Tree(child.gameObject)) yield return g;
            }
        }

        internal static void Step(Coroutine coroutine)
        {
            if (!coroutine.Routine.MoveNext())
            {
                coroutine.Done = true;
                Coroutines.Remove(coroutine);
                return;
            }

            coroutine.ResumeFrame = Time.frameCount + 1;
            // Only WaitForSeconds waits longer than a frame here. Any other yielded value, such as
            // a nested coroutine or an AsyncOperation, resumes on the next frame, whereas Unity
            // waits for it to finish.
            var wait = coroutine.Routine.Current as WaitForSeconds;
            coroutine.ResumeTime = wait == null ? 0f : Time.time + wait.Seconds;
        }

        internal static void RunCoroutines()
        {
            foreach (var coroutine in Coroutines.ToArray())
            {
                if (coroutine.Done || !Coroutines.Contains(coroutine)) continue;
                if (!coroutine.Owner.IsLive)
                {
                    Coroutines.Remove(coroutine);
                    continue;
                }

                if (Time.frameCount >= coroutine.ResumeFrame && Time.time >= coroutine.ResumeTime) Step(coroutine);
            }
        }

        internal static void RunInvokes()
        {
            foreach (var invocation in Invokes.ToArray())
            {
                if (!Invokes.Contains(invocation)) continue;
                if (!invocation.Owner.IsLive)
                {
                    Invokes.Remove(invocation);
                    continue;
                }

                if (Time.time < invocation.At) continue;
                if (invocation.Rate < 0) Invokes.Remove(invocation);
                else invocation.At += Mathf.Max(invocation.Rate, Player.FrameTime);
                Call(invocation.Owner, invocation.Method, null);
            }
        }

        internal static void RunDestroys()
        {
            foreach (var due in Destroys.Where(d => d.Value <= Time.time).ToArray())
            {
                Destroys.Remove(due);
                DestroyNow(due.Key);
            }

            GameObjects.RemoveAll(g => g.IsDestroyed);
            Components.RemoveAll(c => c.IsDestroyed);
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj == null) return;
            var go = obj as GameObject;
            if (go == null)
            {
                var component = obj as Component;
                // A destroyed script gets only OnDestroy here; Unity calls OnDisable first when
                // the script was enabled on an active object.
                if (component != null) DestroyComponent(component);
                obj.IsDestroyed = true;
                return;
            }

            if (go.activeInHierarchy && go.IsLive) Deactivate(go);
            foreach (var g in Tree(go).ToArray())
            {
                foreach (var component in g.Components.ToArray()) DestroyComponent(component);
                g.IsDestroyed = true;
            }

            var parent = go.transform.parent;
            if ((object) parent != null) parent.Children.Remove(go.transform);
        }

        private static void DestroyComponent(Component component)
        {
            var mb = component as MonoBehaviour;
            if (mb != null && mb.Awoken && !mb.IsDestroyed) Call(mb, FindMethod(mb.GetType(), "OnDestroy", 0), null);
            component.IsDestroyed = true;
            component.gameObject.Components.Remove(component);
            Coroutines.RemoveAll(c => c.Owner == (object) component);
            Invokes.RemoveAll(i => i.Owner == (object) component);
        }

        /// <summary>
        /// Unity's Instantiate: clones the hierarchy (names get "(Clone)"; tags, layers, active flags
        /// and the components' fields copied, references inside the hierarchy pointed at the clones),
        /// places it, then wakes it.
        /// </summary>
        internal static Object Clone(Object original, Transform parent, bool worldPositionStays, Vector3? position = null, Quaternion? rotation = null)
        {
            var source = original as GameObject ?? ((Component) original).gameObject;
            var map = new Dictionary<Object, Object>();
            var copy = CloneTree(source, map);
            copy.name = source.name + "(Clone)";
            foreach (var pair in map.Where(p => p.Key is Component)) CopyFields(pair.Key, pair.Value, map);

            if (parent != null) copy.transform.SetParent(parent, worldPositionStays);
            if (position.HasValue) copy.transform.position = position.Value;
            if (rotation.HasValue) copy.transform.rotation = rotation.Value;
            foreach (var g in Tree(copy)) g.Building = false;
            if (copy.activeInHierarchy) Activate(copy);
            return map[original];
        }

        private static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name, true, source.transform is RectTransform ? new[] {typeof(RectTransform)} : new Type[0]);
            map[source] = copy;
            copy.tag = source.tag;
            copy.layer = source.layer;
            copy.SetActiveQuietly(source.activeSelf);
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localScale = source.transform.localScale;
            copy.transform.rotation = source.transform.rotation;
            map[source.transform] = copy.transform;
            foreach (var component in source.Components.Where(c => !(c is Transform)))
            {
                map[component] = copy.AddComponent(component.GetType());
            }

            foreach (var child in source.transform.Children)
            {
                CloneTree(child.gameObject, map).transform.SetParent(copy.transform, false);
            }

            return copy;
        }

        /// <summary>
        /// Copies what Unity serializes: public (or [SerializeField]) fields holding values,
        /// strings, object references and lists; other references keep the new component's own.
        /// </summary>
        private static void CopyFields(Object source, Object target, Dictionary<Object, Object> map)
        {
            for (var type = source.GetType(); type != typeof(Component); type = type.BaseType)
            {
                foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!field.IsPublic && !field.IsDefined(typeof(SerializeField), false)) continue;
                    var value = field.GetValue(source);
                    var fieldType = field.FieldType;
                    // An array is an IList but not a generic type, so an array field falls through
                    // every branch and keeps the new component's own value. Unity copies
                    // serialized arrays.
                    if (fieldType.IsValueType || fieldType == typeof(string)) field.SetValue(target, value);
                    else if (typeof(Object).IsAssignableFrom(fieldType)) field.SetValue(target, Remap(value, map));
                    else if (value is IList && fieldType.IsGenericType)
                    {
                        var list = (IList) Activator.CreateInstance(fieldType);
                        foreach (var item in (IList) value) list.Add(Remap(item, map));
                        field.SetValue(target, list);
                    }
                }
            }
        }

        private static object Remap(object value, Dictionary<Object, Object> map)
        {
            var obj = value as Object;
            Object mapped;
            return obj != null && map.TryGetValue(obj, out mapped) ? mapped : value;
        }
    }
}
