// A stand-in for the Unity engine: Instantiate, copying as Unity's serializer does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Cloner
    {
        private const int MaxDepth = 10;

        /// <summary>The fields Unity serializes: public or [SerializeField], not static, not
        /// [NonSerialized], of a type it can store.</summary>
        internal static IEnumerable<FieldInfo> SerializedFields(Type type)
        {
            List<Type> chain = new List<Type>();
            for (Type t = type; t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
            {
                if (t.Assembly == typeof(Object).Assembly && t != type && (t == typeof(MonoBehaviour) || t == typeof(Behaviour) || t == typeof(Component) || t == typeof(ScriptableObject)))
                    break;
                chain.Insert(0, t);
            }
            foreach (Type t in chain)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.IsLiteral || f.IsNotSerialized)
                        continue;
                    if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null)
                        continue;
                    if (!IsSerializable(f.FieldType))
                        continue;
                    yield return f;
                }
            }
        }

        /// <summary>A new object of a serialized type: its parameterless constructor when it has
        /// one, else an uninitialised object, as Unity's serializer makes them.</summary>
        internal static object New(Type t)
        {
            if (t.IsValueType || t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
                return Activator.CreateInstance(t, true);
            return System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t);
        }

        internal static bool IsSerializable(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string))
                return true;
            if (typeof(Object).IsAssignableFrom(t))
                return true;
            if (t.IsArray)
                return t.GetArrayRank() == 1 && IsSerializable(t.GetElementType()) && !IsCollection(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
                return IsSerializable(t.GetGenericArguments()[0]) && !IsCollection(t.GetGenericArguments()[0]);
            if (t.IsAbstract || t.IsInterface || t.IsGenericTypeDefinition)
                return false;
            if (t.IsGenericType && !(typeof(Events.UnityEventBase).IsAssignableFrom(t)))
                return false;
            return t.IsDefined(typeof(SerializableAttribute), false);
        }

        private static bool IsCollection(Type t)
        {
            return t.IsArray || (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>));
        }

        internal static Object Clone(Object original, Transform parent)
        {
            if (original is ScriptableObject so)
            {
                ScriptableObject copy = (ScriptableObject)Activator.CreateInstance(so.GetType(), true);
                CopyFields(so, copy, new Dictionary<Object, Object>(), 0);
                copy.name = so.name + "(Clone)";
                return copy;
            }
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            // Only GameObjects, components and ScriptableObjects are copied in this stub; any
            // other Object, such as a Material, throws this null-object ArgumentException here,
            // while Unity instantiates it.
            if (source == null)
                throw new ArgumentException("The Object you want to instantiate is null.");

            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject clone = CreateTree(source, map);
            foreach (KeyValuePair<Object, Object> pair in map)
                if (pair.Key is Component c && !(c is Transform))
                    CopyFields(c, pair.Value, map, 0);
            clone.name = source.name + "(Clone)";

            bool inScene = parent == null || parent.gameObject.inScene;
            if (parent != null)
                clone.transform.SetParentRaw(parent);
            if (inScene)
            {
                Engine.MarkInScene(clone);
                if (parent == null)
                    Engine.AddRoot(clone);
                if (clone.activeInHierarchy)
                    Engine.SendEnable(clone);
            }
            return original is GameObject ? clone : map[original];
        }

        /// <summary>Makes the objects and components of the tree, not yet in any scene.</summary>
        private static GameObject CreateTree(GameObject source, Dictionary<Object, Object> map)
        {
            GameObject go = new GameObject(source.name, false);
            go.active = source.active;
            map[source] = go;
            if (source.transform is RectTransform srt)
            {
                go.UseRectTransform();
                ((RectTransform)go.transform).sizeDelta = srt.sizeDelta;
            }
            Transform st = source.transform, ct = go.transform;
            // Only local position and scale, plus a RectTransform's sizeDelta, are copied in this
            // stub; Unity's Instantiate also copies rotation and the other RectTransform values,
            // such as anchors and pivot.
            ct.localPosition = st.localPosition;
            ct.localScale = st.localScale;
            map[st] = ct;
            for (int i = 1; i < source.components.Count; i++)
            {
                Component sc = source.components[i];
                if (sc.destroyed)
                    continue;
                Component cc = go.AddComponentInternal(sc.GetType());
                if (sc is Behaviour sb)
                    ((Behaviour)cc).isEnabled = sb.isEnabled;
                map[sc] = cc;
            }
            foreach (Transform child in st.children)
            {
                GameObject cg = CreateTree(child.gameObject, map);
                cg.transform.SetParentRaw(ct);
            }
            return go;
        }

        internal static void CopyFields(object source, object target, Dictionary<Object, Object> map, int depth)
        {
            foreach (FieldInfo f in SerializedFields(source.GetType()))
                f.SetValue(target, CopyValue(f.GetValue(source), f.FieldType, map, depth));
        }

        private static object CopyValue(object value, Type type, Dictionary<Object, Object> map, int depth)
        {
            if (typeof(Object).IsAssignableFrom(type))
            {
                Object o = value as Object;
                if (o == null)
                    return null;
                return map.TryGetValue(o, out Object mapped) ? mapped : o;
            }
            if (type.IsPrimitive || type.IsEnum || type == typeof(string))
                return value;
            if (type.IsArray)
            {
                Type et = type.GetElementType();
                Array src = value as Array;
                Array arr = Array.CreateInstance(et, src == null ? 0 : src.Length);
                for (int i = 0; src != null && i < src.Length; i++)
                    arr.SetValue(CopyValue(src.GetValue(i), et, map, depth), i);
                return arr;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                Type et = type.GetGenericArguments()[0];
                IList list = (IList)Activator.CreateInstance(type);
                if (value is IList src)
                    foreach (object item in src)
                        list.Add(CopyValue(item, et, map, depth));
                return list;
            }
            if (depth >= MaxDepth)
                return type.IsValueType ? Activator.CreateInstance(type) : null;
            object copy = New(type);
            if (value != null)
                CopyFields(value, copy, map, depth + 1);
            return copy;
        }
    }
}
