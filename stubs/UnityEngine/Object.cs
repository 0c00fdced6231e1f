// A stand-in for the Unity engine: Object, the attributes the scripts use, ScriptableObject.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute { }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class CreateAssetMenuAttribute : Attribute
    {
        public string fileName;
        public string menuName;
        public int order;
    }

    /// <summary>
    /// Base of everything the engine owns. A destroyed object compares equal to null, as in Unity.
    /// </summary>
    public class Object
    {
        private static int nextInstanceID = 1;
        private readonly int instanceID = nextInstanceID++;
        internal bool destroyed;

        public virtual string name { get; set; }

        private static bool IsNull(Object o)
        {
            return ReferenceEquals(o, null) || o.destroyed;
        }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = IsNull(a), bNull = IsNull(b);
            if (aNull || bNull)
                return aNull && bNull;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public static implicit operator bool(Object o)
        {
            return !IsNull(o);
        }

        public override bool Equals(object other)
        {
            if (other == null)
                return IsNull(this);
            return other is Object o && this == o;
        }

        public override int GetHashCode()
        {
            return instanceID;
        }

        public override string ToString()
        {
            return name + " (" + GetType().Name + ")";
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)Cloner.Clone(original, null);
        }

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            return (T)Cloner.Clone(original, parent);
        }

        /// <summary>Destroys the object at the end of the current frame.</summary>
        public static void Destroy(Object obj)
        {
            if (!IsNull(obj))
                Engine.QueueDestroy(obj);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go != null)
                go.transform.root.gameObject.keepOnLoad = true;
        }

        internal static List<T> FindAllInScene<T>() where T : Component
        {
            List<T> found = new List<T>();
            foreach (GameObject go in Engine.AllSceneObjects())
                foreach (Component c in go.components)
                    if (c is T t && !c.destroyed)
                        found.Add(t);
            return found;
        }

        /// <summary>The active objects' components of type T, in hierarchy order.</summary>
        public static T[] FindObjectsOfType<T>() where T : Component
        {
            return FindAllInScene<T>().FindAll(c => c.gameObject.activeInHierarchy).ToArray();
        }

        /// <summary>
        /// Only components of active objects are scanned here, so
        /// FindObjectOfType&lt;GameObject&gt;() always gives null in this stub, whereas Unity
        /// returns a GameObject.
        /// </summary>
        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (GameObject go in Engine.AllSceneObjects())
            {
                if (!go.activeInHierarchy)
                    continue;
                foreach (Component c in go.components)
                    if (c is T t && !c.destroyed)
                        return t;
            }
            return null;
        }
    }

    /// <summary>Data asset; Resources loads them from JSON files.</summary>
    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject
        {
            // Only the constructor runs in this stub; Unity's CreateInstance also calls Awake and
            // OnEnable on the new ScriptableObject.
            T so = (T)Activator.CreateInstance(typeof(T), true);
            so.name = "";
            return so;
        }

        public static ScriptableObject CreateInstance(Type type)
        {
            ScriptableObject so = (ScriptableObject)Activator.CreateInstance(type, true);
            so.name = "";
            return so;
        }
    }
}
