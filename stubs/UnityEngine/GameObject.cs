// A stand-in for the Unity engine: GameObject, Component, Transform, Behaviour, MonoBehaviour.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true;
        internal bool keepOnLoad;
        /// <summary>True for objects in the scene; prefab assets run no messages.</summary>
        internal bool inScene;

        public GameObject(string name) : this(name, true) { }

        internal GameObject(string name, bool inScene)
        {
            this.name = name;
            this.inScene = inScene;
            AddComponentInternal(typeof(Transform));
            if (inScene)
                Engine.AddRoot(this);
        }

        public Transform transform
        {
            get { return (Transform)components[0]; }
        }

        public bool activeSelf
        {
            get { return active; }
        }

        public bool activeInHierarchy
        {
            get
            {
                if (!active || destroyed)
                    return false;
                Transform p = transform.parent;
                return p == null || p.gameObject.activeInHierarchy;
            }
        }

        public void SetActive(bool value)
        {
            if (value == active)
                return;
            bool was = activeInHierarchy;
            if (!value && was)
                Engine.SendDisable(this);
            active = value;
            if (value && activeInHierarchy)
                Engine.SendEnable(this);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            Component c = AddComponentInternal(type);
            if (inScene && activeInHierarchy)
                Engine.Awaken(c);
            return c;
        }

        /// <summary>A UI object: its Transform is a RectTransform.</summary>
        internal void UseRectTransform()
        {
            if (components[0] is RectTransform)
                return;
            RectTransform rt = new RectTransform();
            rt.attachedTo = this;
            components[0] = rt;
        }

        internal Component AddComponentInternal(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type, true);
            c.attachedTo = this;
            components.Add(c);
            if (c is Behaviour b)
                Engine.Register(b);
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
                if (c is T t && !c.destroyed)
                    return t;
            return default(T);
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in components)
                if (type.IsInstanceOfType(c) && !c.destroyed)
                    return c;
            return null;
        }

        public T[] GetComponents<T>()
        {
            List<T> list = new List<T>();
            foreach (Component c in components)
                if (c is T t && !c.destroyed)
                    list.Add(t);
            return list.ToArray();
        }

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            if (!includeInactive && !activeInHierarchy)
                return default(T);
            T own = GetComponent<T>();
            if (own != null)
                return own;
            foreach (Transform child in transform.children)
            {
                T found = child.gameObject.GetComponentInChildren<T>(includeInactive);
                if (found != null)
                    return found;
            }
            return default(T);
        }


        /// <summary>
        /// A name is compared whole with each object's name here, so "Parent/Child" finds only an
        /// object literally named that; Unity reads a name containing '/' as a hierarchy path.
        /// </summary>
        public static GameObject Find(string name)
        {
            foreach (GameObject go in Engine.AllSceneObjects())
                if (go.name == name && go.activeInHierarchy)
                    return go;
            return null;
        }
    }

    public class Component : Object
    {
        internal GameObject attachedTo;

        public GameObject gameObject
        {
            get { return attachedTo; }
        }

        public Transform transform
        {
            get { return attachedTo.transform; }
        }

        public override string name
        {
            get { return attachedTo.name; }
            set { attachedTo.name = value; }
        }

        public T GetComponent<T>()
        {
            return attachedTo.GetComponent<T>();
        }

        public T[] GetComponents<T>()
        {
            return attachedTo.GetComponents<T>();
        }

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            return attachedTo.GetComponentInChildren<T>(includeInactive);
        }
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        private Transform parentTransform;
        private Vector3 localPos;
        public Vector3 localScale = Vector3.one;

        public Transform parent
        {
            get { return parentTransform; }
            set { SetParent(value); }
        }

        /// <summary>Moves this object under newParent; world position is kept.</summary>
        public void SetParent(Transform newParent)
        {
            Vector3 world = position;
            bool wasActive = gameObject.activeInHierarchy;
            if (parentTransform != null)
                parentTransform.children.Remove(this);
            else
                Engine.RemoveRoot(gameObject);
            parentTransform = newParent;
            if (newParent != null)
            {
                newParent.children.Add(this);
                if (newParent.gameObject.inScene && !gameObject.inScene)
                    Engine.MarkInScene(gameObject);
            }
            else if (gameObject.inScene)
                Engine.AddRoot(gameObject);
            position = world;
            bool isActive = gameObject.activeInHierarchy;
            if (wasActive && !isActive)
                Engine.SendDisable(gameObject);
            else if (!wasActive && isActive)
                Engine.SendEnable(gameObject);
        }

        internal void SetParentRaw(Transform newParent)
        {
            parentTransform = newParent;
            if (newParent != null)
                newParent.children.Add(this);
        }

        internal void DetachFromParent()
        {
            if (parentTransform != null)
                parentTransform.children.Remove(this);
            parentTransform = null;
        }

        public Vector3 localPosition
        {
            get { return localPos; }
            set { localPos = value; }
        }

        /// <summary>World position: parent positions add up (rotation and scale are not applied).</summary>
        public Vector3 position
        {
            get { return parentTransform == null ? localPos : parentTransform.position + localPos; }
            set { localPos = parentTransform == null ? value : value - parentTransform.position; }
        }

        public Transform root
        {
            get { return parentTransform == null ? this : parentTransform.root; }
        }

        /// <summary>
        /// Only direct children whose name equals childName are matched in this stub; Unity's
        /// Transform.Find also accepts a '/'-separated path and walks down it, so "Arm/Hand" gives
        /// null here.
        /// </summary>
        public Transform Find(string childName)
        {
            foreach (Transform c in children)
                if (c.name == childName)
                    return c;
            return null;
        }
    }

    public class Behaviour : Component
    {
        internal bool isEnabled = true;
        internal bool awakeCalled;
        internal bool enableCalled;
        internal bool startCalled;

        public bool enabled
        {
            get { return isEnabled; }
            set
            {
                if (isEnabled == value)
                    return;
                isEnabled = value;
                if (!gameObject.inScene || !gameObject.activeInHierarchy || !awakeCalled)
                    return;
                if (value)
                    Engine.CallEnable(this);
                else
                    Engine.CallDisable(this);
            }
        }

        public bool isActiveAndEnabled
        {
            get { return isEnabled && gameObject.activeInHierarchy; }
        }
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    /// <summary>A running coroutine; the owner steps it once per frame after Update.</summary>
    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal float waitUntil = -1;
        internal Coroutine waitFor;
        internal readonly int startFrame = Time.frameCount;
        internal bool done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            stack.Push(routine);
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal readonly List<Coroutine> coroutines = new List<Coroutine>();

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine c = new Coroutine(this, routine);
            coroutines.Add(c);
            // Like Unity, the coroutine runs at once up to its first yield.
            Engine.Step(c);
            return c;
        }

        public void StopAllCoroutines()
        {
            foreach (Coroutine c in coroutines)
                c.done = true;
            coroutines.Clear();
        }
    }
}
