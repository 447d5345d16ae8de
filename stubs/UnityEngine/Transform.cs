// Stand-in for UnityEngine's Transform: parent and ordered children, and plain stored
// position, rotation and scale (a child's position is its parent's plus its local offset).
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Place of an object in the hierarchy. Positions ignore parent rotation and scale.
    /// </summary>
    public class Transform : Component
    {
        internal Transform _parent;
        internal readonly List<Transform> _children = new List<Transform>();

        public Vector3 localPosition { get; set; }
        public Quaternion localRotation { get; set; } = Quaternion.identity;
        public Vector3 localScale { get; set; } = Vector3.one;

        public Vector3 position
        {
            get { return _parent == null ? localPosition : _parent.position + localPosition; }
            set { localPosition = _parent == null ? value : value - _parent.position; }
        }

        public Quaternion rotation
        {
            get { return _parent == null ? localRotation : _parent.rotation * localRotation; }
            set { localRotation = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * value; }
        }

        public Transform parent => _parent;

        public Transform root => _parent == null ? this : _parent.root;

        public int childCount => _children.Count;

        public Transform GetChild(int index) => _children[index];

        public void SetParent(Transform parent) => SetParent(parent, true);

        /// <summary>
        /// Moves the object under the parent (last sibling), keeping its world position and
        /// rotation when worldPositionStays; activation follows the new parent.
        /// </summary>
        public void SetParent(Transform parent, bool worldPositionStays)
        {
            for (Transform t = parent; t != null; t = t._parent)
            {
                if (ReferenceEquals(t, this))
                    return;
            }
            Vector3 worldPosition = position;
            Quaternion worldRotation = rotation;
            string scene = root._gameObject._scene;
            _parent?._children.Remove(this);
            _parent = parent;
            parent?._children.Add(this);
            if (parent == null)
                _gameObject._scene = scene;
            if (worldPositionStays)
            {
                position = worldPosition;
                rotation = worldRotation;
            }
            EngineHost.Sync(_gameObject);
        }

        /// <summary>
        /// The child with that name, or the descendant at that path ("a/b").
        /// </summary>
        public Transform Find(string name)
        {
            Transform current = this;
            foreach (string part in name.Split('/'))
            {
                current = current._children.Find(c => c.name == part);
                if (current == null)
                    return null;
            }
            return current;
        }
    }
}
