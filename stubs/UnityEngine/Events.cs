// A stand-in for the Unity engine: UnityEvent and UnityAction. Persistent calls (set in a prefab,
// as the inspector sets them) are serialized and copied by Instantiate; listeners added in code are not.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    /// <summary>An inspector call: a method of a target object, with a fixed argument or the event's own.</summary>
    [Serializable]
    public class PersistentCall
    {
        public Object target;
        public string methodName;
        public string argument;

        internal void Invoke(object[] eventArgs)
        {
            if (target == null)
                return;
            foreach (MethodInfo m in target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public))
            {
                if (m.Name != methodName)
                    continue;
                ParameterInfo[] ps = m.GetParameters();
                object[] args;
                if (ps.Length == 0)
                    args = new object[0];
                else if (ps.Length == 1 && !string.IsNullOrEmpty(argument))
                    args = new[] { ps[0].ParameterType.IsEnum ? Enum.Parse(ps[0].ParameterType, argument) : Convert.ChangeType(argument, ps[0].ParameterType, System.Globalization.CultureInfo.InvariantCulture) };
                else if (ps.Length == eventArgs.Length)
                    args = eventArgs;
                else
                    continue;
                m.Invoke(target, args);
                return;
            }
        }
    }

    [Serializable]
    public abstract class UnityEventBase
    {
        public List<PersistentCall> persistentCalls = new List<PersistentCall>();
        [NonSerialized]
        private List<Delegate> listeners = new List<Delegate>();

        protected void Add(Delegate d)
        {
            listeners.Add(d);
        }

        protected void Remove(Delegate d)
        {
            int i = listeners.LastIndexOf(d);
            if (i >= 0)
                listeners.RemoveAt(i);
        }

        public void RemoveAllListeners()
        {
            listeners.Clear();
        }

        protected void Raise(params object[] args)
        {
            foreach (PersistentCall call in persistentCalls.ToArray())
                call.Invoke(args);
            foreach (Delegate d in listeners.ToArray())
                d.DynamicInvoke(args);
        }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) { Add(call); }
        public void RemoveListener(UnityAction call) { Remove(call); }
        public void Invoke() { Raise(); }
    }

    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) { Add(call); }
        /// <summary>
        /// Unlike Unity's UnityEvent&lt;T0&gt;, this class has no RemoveListener, so a listener
        /// added here stays until RemoveAllListeners.
        /// </summary>
        public void Invoke(T0 arg0) { Raise(arg0); }
    }

    [Serializable]
    public class UnityEvent<T0, T1> : UnityEventBase
    {
        public void AddListener(UnityAction<T0, T1> call) { Add(call); }
        public void RemoveListener(UnityAction<T0, T1> call) { Remove(call); }
        public void Invoke(T0 arg0, T1 arg1) { Raise(arg0, arg1); }
    }
}
