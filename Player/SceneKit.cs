// What Unity's scene files would hold: helpers that the scene builders use to create objects,
// set their fields and wire their events.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace Player
{
    public static class SceneKit
    {
        public static GameObject Obj(string name, GameObject parent = null, bool active = true)
        {
            var go = new GameObject(name);
            if (parent != null) go.transform.SetParent(parent.transform, false);
            go.SetActive(active);
            return go;
        }

        public static T Obj<T>(string name, GameObject parent = null, bool active = true) where T : Component =>
            Obj(name, parent, active).AddComponent<T>();

        /// <summary>A GameObject kept outside the scene, as a prefab asset.</summary>
        public static GameObject Prefab(string name) => Engine.AsPrefab(new GameObject(name));

        public static Text Label(string name, GameObject parent, string text, bool active = true)
        {
            var t = Obj<Text>(name, parent, active);
            t.text = text;
            return t;
        }

        /// <summary>A Button named after its handler (or the given name) that calls target.method(args).</summary>
        public static Button Btn(GameObject parent, Object target, string method, string name = null, bool active = true, params object[] args)
        {
            var b = Obj<Button>(name ?? method, parent, active);
            b.onClick.AddPersistentListener(target, method, args);
            return b;
        }

        public static void Wire(UnityEventBase ev, Object target, string method, params object[] args) =>
            ev.AddPersistentListener(target, method, args);

        /// <summary>Sets a field (any access level, declared on the type or a base type).</summary>
        public static void Set(object target, string field, object value) => FindField(target.GetType(), field).SetValue(target, value);

        /// <summary>
        /// Sets each null GameObject/Component field of c to the object under root named after the
        /// field (or to that object's component of the field's type).
        /// </summary>
        public static void Bind(Component c, GameObject root)
        {
            var all = Engine.Walk(root).ToList();
            for (var t = c.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!typeof(Object).IsAssignableFrom(f.FieldType) || f.GetValue(c) as Object != null) continue;
                    var go = all.FirstOrDefault(g => g.name == f.Name);
                    if (go == null) continue;
                    f.SetValue(c, f.FieldType == typeof(GameObject) ? go : go.GetComponent(f.FieldType));
                }
            }
        }

        private static FieldInfo FindField(Type type, string name)
        {
            for (var t = type; t != null; t = t.BaseType)
            {
                var f = t.GetField(name, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
                if (f != null) return f;
            }
            throw new MissingFieldException(type.Name, name);
        }
    }
}
