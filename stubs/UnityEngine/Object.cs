// Plain stand-in for the Unity engine, written for this project's callers:
// the base of every engine object (null semantics, Destroy, Instantiate, FindObjectsOfType).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>Engine object: once destroyed it equals null and is false as a bool.</summary>
    public class Object
    {
        private string _name;
        internal bool destroyed;

        /// <summary>
        /// The name can still be read and set after the object is destroyed in this stub, whereas
        /// Unity throws when a destroyed object's name is accessed.
        /// </summary>
        public virtual string name
        {
            get { return _name; }
            set { _name = value; }
        }

        internal static bool Alive(Object o)
        {
            return !ReferenceEquals(o, null) && !o.destroyed;
        }

        public static implicit operator bool(Object o) { return Alive(o); }

        public static bool operator ==(Object a, Object b)
        {
            bool aliveA = Alive(a), aliveB = Alive(b);
            return aliveA && aliveB ? ReferenceEquals(a, b) : aliveA == aliveB;
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public override bool Equals(object other)
        {
            return other is Object ? this == (Object)other : other == null && !Alive(this);
        }

        public override int GetHashCode() { return base.GetHashCode(); }

        public override string ToString() { return name + " (" + GetType().FullName + ")"; }

        #region Destroy

        /// <summary>Destroys the object at the end of the current frame.</summary>
        public static void Destroy(Object obj)
        {
            Host.QueueDestroy(obj);
        }

        #endregion

        #region Find

        public static Object[] FindObjectsOfType(Type type)
        {
            var found = new List<Object>();
            foreach (GameObject go in Host.Objects.ToArray())
            {
                if (!go.activeInHierarchy)
                {
                    continue;
                }
                if (type.IsInstanceOfType(go))
                {
                    found.Add(go);
                }
                foreach (Component c in go.components)
                {
                    if (type.IsInstanceOfType(c))
                    {
                        found.Add(c);
                    }
                }
            }
            return found.ToArray();
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return Array.ConvertAll(FindObjectsOfType(typeof(T)), o => (T)o);
        }

        #endregion

        #region Instantiate

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            Object clone = Instantiate(original);
            Transform t = clone is GameObject ? ((GameObject)clone).transform : clone is Component ? ((Component)clone).transform : null;
            if (t != null)
            {
                t.position = position;
                t.rotation = rotation;
            }
            return clone;
        }

        /// <summary>
        /// Clones a GameObject tree (or a component's) into the scene: components copied memberwise,
        /// references inside the tree pointing at the clones, delegates dropped, Awake run.
        /// </summary>
        public static Object Instantiate(Object original)
        {
            GameObject source = original is GameObject ? (GameObject)original : original is Component ? ((Component)original).gameObject : null;
            // Only GameObjects and components can be cloned here, and any other object, such as a
            // Material or a Mesh, throws; Unity's Instantiate copies those kinds of objects too.
            if (!Alive(source))
            {
                throw new ArgumentException("The Object to instantiate is null or not a GameObject/Component.");
            }
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            var made = new List<Component>();
            GameObject root = CloneTree(source, null, map, made);
            root.name = source.name + "(Clone)";
            root.transform.localPosition = source.transform.position;
            root.transform.localRotation = source.transform.rotation;
            foreach (Component c in made)
            {
                for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
                {
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        f.SetValue(c, Remap(f.GetValue(c), map));
                    }
                }
            }
            foreach (Component c in made)
            {
                Host.ComponentAdded(c);
            }
            return map[original];
        }

        private static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map, List<Component> made)
        {
            var go = new GameObject(source.name);
            go.tag = source.tag;
            go.activeSelfField = source.activeSelf;
            map[source] = go;
            map[source.transform] = go.transform;
            Transform t = go.transform;
            t.localPosition = source.transform.localPosition;
            t.localRotation = source.transform.localRotation;
            t.localScale = source.transform.localScale;
            t.Attach(parent);
            foreach (Component c in source.components)
            {
                if (c is Transform)
                {
                    continue;
                }
                // Every instance field is copied memberwise here, private and non-serialized ones
                // included. Unity clones through serialization, which leaves non-serialized fields
                // at their initial values.
                var copy = (Component)c.MemberwiseClone();
                copy.gameObject = go;
                copy.ResetEngineState();
                go.components.Add(copy);
                map[c] = copy;
                made.Add(copy);
            }
            foreach (Transform child in source.transform.children)
            {
                CloneTree(child.gameObject, t, map, made);
            }
            return go;
        }

        private static object Remap(object value, Dictionary<Object, Object> map)
        {
            Object o = value as Object;
            if (!ReferenceEquals(o, null))
            {
                Object clone;
                return map.TryGetValue(o, out clone) ? clone : o;
            }
            if (value is Delegate)
            {
                return null;
            }
            Array array = value as Array;
            if (array != null)
            {
                var copy = (Array)array.Clone();
                for (int i = 0; i < copy.Length; i++)
                {
                    copy.SetValue(Remap(copy.GetValue(i), map), i);
                }
                return copy;
            }
            if (value != null && value.GetType().IsGenericType && value.GetType().GetGenericTypeDefinition() == typeof(List<>))
            {
                var list = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in (IList)value)
                {
                    list.Add(Remap(item, map));
                }
                return list;
            }
            return value;
        }

        #endregion
    }
}
