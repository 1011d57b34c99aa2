// Plain stand-in for the Unity engine, written for this project's callers:
// GameObject, a named scene object holding a Transform and components.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>Scene object; a new one joins the scene at once.</summary>
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfField = true;
        internal bool prefab;
        private readonly Transform _transform;

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name)
        {
            this.name = name;
            tag = "Untagged";
            _transform = new Transform();
            _transform.gameObject = this;
            components.Add(_transform);
            Host.Objects.Add(this);
        }

        #region State

        public Transform transform { get { return _transform; } }
        public GameObject gameObject { get { return this; } }
        public string tag { get; set; }
        public bool activeSelf { get { return activeSelfField; } }

        public bool activeInHierarchy
        {
            get
            {
                Transform p = _transform.parent;
                return activeSelfField && !destroyed && (ReferenceEquals(p, null) || p.gameObject.activeInHierarchy);
            }
        }

        /// <summary>Activates or deactivates; objects that become active get their pending Awake calls.</summary>
        public void SetActive(bool value)
        {
            // Unlike Unity, which sends OnEnable on activation and OnDisable on deactivation, this
            // stub sends neither and only runs pending Awake calls through Host.Activated.
            activeSelfField = value;
            Host.Activated(this);
        }

        #endregion

        #region Components

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        /// <summary>Adds a component (required components first) and runs its Awake when the object is active.</summary>
        public Component AddComponent(Type componentType)
        {
            foreach (RequireComponent rc in componentType.GetCustomAttributes(typeof(RequireComponent), true))
            {
                if (GetComponent(rc.m_Type0) == null)
                {
                    AddComponent(rc.m_Type0);
                }
            }
            var c = (Component)Activator.CreateInstance(componentType, true);
            c.gameObject = this;
            components.Add(c);
            // Host.ComponentAdded runs Awake at once when the object is active, but no OnEnable
            // follows, unlike Unity's AddComponent, which calls both.
            Host.ComponentAdded(c);
            return c;
        }

        public T GetComponent<T>()
        {
            return (T)(object)GetComponent(typeof(T));
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in components)
            {
                if (type.IsInstanceOfType(c))
                {
                    return c;
                }
            }
            return null;
        }

        public T[] GetComponents<T>()
        {
            var found = new List<T>();
            Collect(found, false, true);
            return found.ToArray();
        }

        public T GetComponentInChildren<T>()
        {
            T[] all = GetComponentsInChildren<T>(false);
            return all.Length > 0 ? all[0] : default(T);
        }

        /// <summary>Components on this object and its descendants, depth first; inactive ones only when asked.</summary>
        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var found = new List<T>();
            Collect(found, true, includeInactive);
            return found.ToArray();
        }

        private void Collect<T>(List<T> found, bool recurse, bool includeInactive)
        {
            if (includeInactive || activeInHierarchy)
            {
                foreach (Component c in components)
                {
                    if (c is T)
                    {
                        found.Add((T)(object)c);
                    }
                }
            }
            if (recurse)
            {
                foreach (Transform child in _transform.children)
                {
                    child.gameObject.Collect(found, true, includeInactive);
                }
            }
        }

        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public Collider collider { get { return GetComponent<Collider>(); } }
        public AudioSource audio { get { return GetComponent<AudioSource>(); } }

        #endregion

        #region Find

        /// <summary>First active scene object with this name, or with this path ("a/b", "/root/b").</summary>
        public static GameObject Find(string name)
        {
            foreach (GameObject go in Host.Objects.ToArray())
            {
                if (go.activeInHierarchy && go.MatchesPath(name))
                {
                    return go;
                }
            }
            return null;
        }

        private bool MatchesPath(string path)
        {
            string[] parts = path.Split('/');
            Transform t = _transform;
            for (int i = parts.Length - 1; i >= 0; i--)
            {
                if (i == 0 && parts[0].Length == 0)
                {
                    return ReferenceEquals(t, null);
                }
                if (ReferenceEquals(t, null) || t.gameObject.name != parts[i])
                {
                    return false;
                }
                t = t.parent;
            }
            return true;
        }

        #endregion
    }
}
