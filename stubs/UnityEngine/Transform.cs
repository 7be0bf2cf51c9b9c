// Stand-in for the Unity engine (Transform, RectTransform): the object hierarchy and positions. A
// child's world position is its parent's plus its local position (parent scale and rotation are
// not applied).
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal readonly List<Transform> Children = new List<Transform>();
        private Transform _parent;

        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        /// <summary>
        /// A plain field that is not combined with the parent's, so a child's rotation does not
        /// follow its parent's here. Unity's rotation is the world rotation built from the parents.
        /// </summary>
        public Quaternion rotation = Quaternion.identity;

        public Vector3 position
        {
            get { return (object) _parent == null ? localPosition : _parent.position + localPosition; }
            set { localPosition = (object) _parent == null ? value : value - _parent.position; }
        }

        public Vector3 eulerAngles
        {
            get { return rotation.eulerAngles; }
            set { rotation = Quaternion.Euler(value); }
        }

        public Transform parent
        {
            get { return _parent; }
            set { SetParent(value, true); }
        }

        public Transform root
        {
            get { return (object) _parent == null ? this : _parent.root; }
        }

        public void SetParent(Transform newParent, bool worldPositionStays = true)
        {
            var world = position;
            bool wasActive = gameObject.activeInHierarchy;
            if ((object) _parent != null) _parent.Children.Remove(this);
            _parent = newParent;
            if ((object) newParent != null) newParent.Children.Add(this);
            if (worldPositionStays) position = world;
            if (!gameObject.IsLive) return;
            if (!wasActive && gameObject.activeInHierarchy) World.Activate(gameObject);
            else if (wasActive && !gameObject.activeInHierarchy) World.Deactivate(gameObject);
        }

        /// <summary>
        /// A direct child by name, or a path of names separated by '/'.
        /// </summary>
        public Transform Find(string path)
        {
            var current = this;
            foreach (var part in path.Split('/'))
            {
                current = current.Children.FirstOrDefault(c => c.name == part);
                if (current == null) return null;
            }

            return current;
        }

        public IEnumerator GetEnumerator()
        {
            return Children.ToArray().GetEnumerator();
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition;
        public Vector2 sizeDelta;
    }
}
