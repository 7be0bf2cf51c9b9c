// Stand-in for the Unity engine (UnityEngine.GameObject): a named, tagged object in the scene
// holding components; AddComponent wakes a component at once on an active object, or at the
// object's first activation.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> Components = new List<Component>();
        internal bool IsAsset;
        internal bool Building;
        internal bool KeptOnLoad;
        private string _name;
        private bool _activeSelf = true;

        public string tag = "Untagged";
        public int layer;

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name, params Type[] components) : this(name, false, components)
        {
        }

        internal GameObject(string name, bool building, params Type[] components)
        {
            _name = name;
            Building = building || World.BuildingAssets;
            IsAsset = World.BuildingAssets;
            AddComponent(components.Contains(typeof(RectTransform)) ? typeof(RectTransform) : typeof(Transform));
            if (!IsAsset) World.GameObjects.Add(this);
            foreach (var type in components.Where(t => !typeof(Transform).IsAssignableFrom(t)))
            {
                AddComponent(type);
            }
        }

        public override string name
        {
            get { return _name; }
            set { _name = value; }
        }

        public Transform transform { get; private set; }

        public GameObject gameObject
        {
            get { return this; }
        }

        public bool activeSelf
        {
            get { return _activeSelf; }
        }

        public bool activeInHierarchy
        {
            get
            {
                var parent = transform.parent;
                return _activeSelf && (parent == null || parent.gameObject.activeInHierarchy);
            }
        }

        internal bool IsLive
        {
            get { return !IsDestroyed && !IsAsset && !Building; }
        }

        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            _activeSelf = value;
            if (!IsLive) return;
            if (!was && activeInHierarchy) World.Activate(this);
            else if (was && !activeInHierarchy) World.Deactivate(this);
        }

        internal void SetActiveQuietly(bool value)
        {
            _activeSelf = value;
        }

        public bool CompareTag(string value)
        {
            // An undefined tag is simply unequal here, so this gives false with no log, unlike
            // Unity, which logs an error when the tag is not defined.
            return tag == value;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T) AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            var component = (Component) Activator.CreateInstance(type, true);
            component.gameObject = this;
            Components.Add(component);
            var asTransform = component as Transform;
            if (asTransform != null) transform = asTransform;
            if (!IsAsset) World.Components.Add(component);
            if (IsLive && activeInHierarchy) World.Wake(component);
            return component;
        }

        public T GetComponent<T>()
        {
            return Components.Where(c => !c.IsDestroyed).OfType<T>().FirstOrDefault();
        }

        public Component GetComponent(Type type)
        {
            return Components.FirstOrDefault(c => !c.IsDestroyed && type.IsInstanceOfType(c));
        }

        public T[] GetComponents<T>()
        {
            return Components.Where(c => !c.IsDestroyed).OfType<T>().ToArray();
        }

        public T GetComponentInChildren<T>()
        {
            return GetComponentsInChildren<T>().FirstOrDefault();
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            return World.Tree(this)
                .Where(g => includeInactive || g.activeInHierarchy)
                .SelectMany(g => g.GetComponents<T>())
                .ToArray();
        }

        /// <summary>
        /// Calls the named method (any visibility) on every component of this object that has it.
        /// </summary>
        public void SendMessage(string methodName, object value = null)
        {
            if (!activeInHierarchy) return;
            foreach (var component in Components.ToArray())
            {
                if (component.IsDestroyed) continue;
                var method = World.FindMethod(component.GetType(), methodName, value == null ? 0 : 1);
                // A component without the method is skipped silently, so a message that no
                // component receives logs nothing in this stub, unlike Unity, whose SendMessage by
                // default (SendMessageOptions.RequireReceiver) logs an error when no component
                // receives it.
                if (method == null) continue;
                World.Call(component, method, value == null ? null : new[] {value});
            }
        }
    }
}
