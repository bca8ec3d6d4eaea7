// Stand-in for the Unity engine's serializer: the serialized fields of scene components and the
// deep copy that Instantiate makes of a prefab hierarchy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine
{
    internal static class Cloner
    {
        /// <summary>Public fields and [SerializeField] fields, as Unity's serializer sees them.</summary>
        internal static IEnumerable<FieldInfo> SerializedFields(Type type)
        {
            for (var t = type; t != null && t != typeof(Object); t = t.BaseType)
            {
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute)) || typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
                    if (f.IsPublic || f.IsDefined(typeof(SerializeField))) yield return f;
                }
            }
        }

        /// <summary>Null strings, arrays and lists become empty, as for a component in a scene.</summary>
        internal static void InitSerializedFields(Component c)
        {
            foreach (var f in SerializedFields(c.GetType()))
            {
                if (f.GetValue(c) != null) continue;
                var t = f.FieldType;
                if (t == typeof(string)) f.SetValue(c, "");
                else if (t.IsArray) f.SetValue(c, Array.CreateInstance(t.GetElementType(), 0));
                else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(c, Activator.CreateInstance(t));
            }
        }

        internal static GameObject CloneHierarchy(GameObject src, Dictionary<Object, Object> map)
        {
            var clone = Engine.AsPrefab(new GameObject(src.name));
            clone.activeSelfFlag = src.activeSelfFlag;
            map[src] = clone;
            map[src.transform] = clone.transform;
            foreach (var c in src.components.Where(c => !(c is Transform) && !c.destroyed))
            {
                var cc = (Component)Activator.CreateInstance(c.GetType(), true);
                cc.go = clone;
                clone.components.Add(cc);
                map[c] = cc;
            }
            foreach (Transform child in src.transform)
            {
                var cg = CloneHierarchy(child.gameObject, map);
                cg.transform.parentT = clone.transform;
                clone.transform.children.Add(cg.transform);
            }
            return clone;
        }

        /// <summary>Copies every serialized field, pointing references inside the hierarchy at the clones.</summary>
        internal static void CopyFields(Dictionary<Object, Object> map)
        {
            foreach (var pair in map.ToList())
            {
                if (!(pair.Key is Component src)) continue;
                foreach (var f in SerializedFields(src.GetType()))
                    f.SetValue(pair.Value, Copy(f.GetValue(src), map));
            }
        }

        private static object Copy(object value, Dictionary<Object, Object> map)
        {
            switch (value)
            {
                case null:
                    return null;
                case Object o:
                    return map.TryGetValue(o, out var mapped) ? mapped : o;
                case UnityEventBase e:
                    return e.CloneFor(o => (Object)Copy(o, map));
                case Array a:
                    var arr = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                    for (int i = 0; i < a.Length; i++) arr.SetValue(Copy(a.GetValue(i), map), i);
                    return arr;
                case IList l when value.GetType().IsGenericType:
                    var list = (IList)Activator.CreateInstance(value.GetType());
                    foreach (var item in l) list.Add(Copy(item, map));
                    return list;
                // Any other reference, such as a plain [Serializable] class instance, is passed
                // through as is, so the clone shares it with the original. Unity's Instantiate
                // gives the clone its own copy.
                default:
                    return value;
            }
        }
    }
}
