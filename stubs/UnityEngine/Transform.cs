// Plain stand-in for the Unity engine, written for this project's callers:
// Transform, the position, rotation and scale of a GameObject in the parent/child hierarchy.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum Space
    {
        World = 0,
        Self = 1
    }

    /// <summary>Local position/rotation/scale relative to the parent; world values derived from the chain.</summary>
    public class Transform : Component, IEnumerable
    {
        internal readonly List<Transform> children = new List<Transform>();
        private Transform _parent;
        private Vector3 _localPosition;
        private Quaternion _localRotation = Quaternion.identity;
        private Vector3 _localScale = Vector3.one;

        internal Transform()
        {
        }

        #region Local and world values

        public Vector3 localPosition { get { return _localPosition; } set { _localPosition = value; } }
        public Quaternion localRotation { get { return _localRotation; } set { _localRotation = value; } }
        public Vector3 localScale { get { return _localScale; } set { _localScale = value; } }

        public Vector3 position
        {
            get { return IsRoot ? _localPosition : _parent.localToWorldMatrix.MultiplyPoint3x4(_localPosition); }
            set { _localPosition = IsRoot ? value : _parent.worldToLocalMatrix.MultiplyPoint3x4(value); }
        }

        public Quaternion rotation
        {
            get { return IsRoot ? _localRotation : _parent.rotation * _localRotation; }
            set { _localRotation = IsRoot ? value : Quaternion.Inverse(_parent.rotation) * value; }
        }


        public Matrix4x4 localToWorldMatrix
        {
            get
            {
                Matrix4x4 local = Matrix4x4.TRS(_localPosition, _localRotation, _localScale);
                return IsRoot ? local : _parent.localToWorldMatrix * local;
            }
        }

        public Matrix4x4 worldToLocalMatrix { get { return localToWorldMatrix.inverse; } }

        private bool IsRoot { get { return ReferenceEquals(_parent, null); } }

        #endregion

        #region Hierarchy

        /// <summary>Setting the parent keeps the world position, rotation and scale.</summary>
        public Transform parent
        {
            get { return _parent; }
            set { SetParent(value, true); }
        }

        public void SetParent(Transform p, bool worldPositionStays)
        {
            Vector3 pos = position;
            Quaternion rot = rotation;
            Matrix4x4 world = localToWorldMatrix;
            Attach(p);
            if (worldPositionStays)
            {
                position = pos;
                rotation = rot;
                // The scale along the object's own axes that keeps its world size, also when it
                // is turned against a parent scaled unevenly.
                Matrix4x4 local = IsRoot ? world : _parent.worldToLocalMatrix * world;
                Quaternion back = Quaternion.Inverse(_localRotation);
                _localScale = new Vector3((back * local.MultiplyVector(Vector3.right)).x, (back * local.MultiplyVector(Vector3.up)).y, (back * local.MultiplyVector(Vector3.forward)).z);
            }
            Host.Activated(gameObject);
        }

        internal void Attach(Transform p)
        {
            for (Transform t = p; !ReferenceEquals(t, null); t = t._parent)
            {
                if (ReferenceEquals(t, this))
                {
                    throw new System.InvalidOperationException("A transform cannot become its own descendant.");
                }
            }
            if (!IsRoot)
            {
                _parent.children.Remove(this);
            }
            _parent = p;
            if (!IsRoot)
            {
                p.children.Add(this);
            }
        }

        public int childCount { get { return children.Count; } }

        public Transform GetChild(int index)
        {
            // An index out of range throws the list's ArgumentOutOfRangeException here, while
            // Unity throws a UnityException saying the child is out of bounds.
            return children[index];
        }

        /// <summary>Child by name, or by path of names ("a/b"), searching direct children at each step.</summary>
        public Transform Find(string name)
        {
            Transform t = this;
            foreach (string part in name.Split('/'))
            {
                t = t.children.Find(c => c.gameObject.name == part);
                if (ReferenceEquals(t, null))
                {
                    return null;
                }
            }
            return t;
        }

        public Transform FindChild(string name)
        {
            return Find(name);
        }

        /// <summary>Enumerates a snapshot of the children.</summary>
        public IEnumerator GetEnumerator()
        {
            return children.ToArray().GetEnumerator();
        }

        #endregion

        #region Movement

        public void Rotate(Vector3 eulerAngles, Space relativeTo = Space.Self)
        {
            Quaternion turn = Quaternion.Euler(eulerAngles);
            if (relativeTo == Space.Self)
            {
                _localRotation = _localRotation * turn;
            }
            else
            {
                rotation = turn * rotation;
            }
        }

        /// <summary>Turns the forward (+z) axis towards the point, up towards worldUp.</summary>
        public void LookAt(Vector3 worldPosition, Vector3 worldUp)
        {
            Vector3 dir = worldPosition - position;
            if (dir.sqrMagnitude > 1E-12f)
            {
                rotation = Quaternion.LookRotation(dir, worldUp);
            }
        }

        public void LookAt(Vector3 worldPosition)
        {
            LookAt(worldPosition, Vector3.up);
        }

        public void LookAt(Transform target)
        {
            LookAt(target.position, Vector3.up);
        }

        #endregion
    }
}
