// Stand-in for the Unity engine (UnityEngine core module): Object, GameObject, Component, Transform
// and MonoBehaviour with the hierarchy, activation and life-cycle rules the scripts rely on.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        public virtual string name { get; set; }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed;
            bool bNull = b is null || b.destroyed;
            if (aNull || bNull) return aNull && bNull;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);

        public static implicit operator bool(Object o) => o != null;

        public override bool Equals(object other) => other is Object o ? this == o : (other == null && this == null);

        public override int GetHashCode() => base.GetHashCode();

        public override string ToString() => name + " (" + GetType().Name + ")";

        /// <summary>Destroyed at the end of the current frame, as in Unity.</summary>
        public static void Destroy(Object obj, float t = 0f)
        {
            // The delay t is ignored, so the object always goes at the end of the current frame,
            // unlike Unity, which waits t seconds.
            if (obj != null) Engine.pendingDestroy.Add(obj);
        }

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            var map = new Dictionary<Object, Object>();
            GameObject src = original as GameObject ?? (original as Component).gameObject;
            GameObject clone = Cloner.CloneHierarchy(src, map);
            clone.name = src.name + "(Clone)";
            Cloner.CopyFields(map);
            if (parent != null) clone.transform.SetParent(parent, false);
            else Engine.AddRoot(clone, SceneManager.activeSceneData);
            Engine.Activate(clone);
            return (T)map[original];
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
        {
            T clone = Instantiate(original, parent);
            GameObject go = clone as GameObject ?? (clone as Component).gameObject;
            // Only the position is applied; the rotation argument is ignored, unlike Unity, which
            // sets the clone's rotation too.
            go.transform.position = position;
            return clone;
        }

        public static Object FindObjectOfType(Type type)
        {
            foreach (var go in Engine.AllSceneObjects())
            {
                if (!go.activeInHierarchy) continue;
                var c = go.GetComponent(type);
                if (c != null) return c;
            }
            return null;
        }

        public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfFlag = true;
        internal SceneData sceneData;
        private readonly Transform _transform;

        public GameObject(string name)
        {
            this.name = name;
            // Every GameObject gets a RectTransform here, unlike Unity, where a new GameObject
            // gets a plain Transform.
            _transform = new RectTransform();
            _transform.go = this;
            components.Add(_transform);
            Engine.AddRoot(this, Engine.buildingScene ?? SceneManager.activeSceneData);
        }

        public Transform transform => _transform;
        public GameObject gameObject => this;
        public bool activeSelf => activeSelfFlag;
        public bool activeInHierarchy => activeSelfFlag && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>Runs OnEnable/OnDisable (and a first Awake) through the hierarchy, as in Unity.</summary>
        public void SetActive(bool value)
        {
            if (activeSelfFlag == value) return;
            bool was = activeInHierarchy;
            activeSelfFlag = value;
            if (was != activeInHierarchy && Engine.IsLive(this)) Engine.PropagateActive(this, !was);
        }

        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));

        public Component GetComponent(Type type) => components.FirstOrDefault(c => !c.destroyed && type.IsInstanceOfType(c));

        public T[] GetComponents<T>() => components.Where(c => !c.destroyed).OfType<T>().ToArray();

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            c.go = this;
            Cloner.InitSerializedFields(c);
            components.Add(c);
            if (Engine.IsLive(this) && activeInHierarchy) Engine.Wake(c);
            return c;
        }
    }

    public class Component : Object
    {
        internal GameObject go;

        public GameObject gameObject => go;
        public Transform transform => go?.transform;
        public override string name { get => go?.name; set { if (go != null) go.name = value; } }
        public T GetComponent<T>() => go.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        [SerializeField] internal bool m_Enabled = true;
        internal bool awoken, started, enabledCalled;

        public bool enabled
        {
            get => m_Enabled;
            set
            {
                if (m_Enabled == value) return;
                m_Enabled = value;
                if (go != null && Engine.IsLive(go) && go.activeInHierarchy) Engine.SetEnabled(this, value);
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var co = new Coroutine(this, routine);
            Engine.coroutines.Add(co);
            Engine.Step(co);
            return co;
        }
    }

    public class Transform : Component, IEnumerable
    {
        internal Transform parentT;
        internal readonly List<Transform> children = new List<Transform>();
        [SerializeField] internal Vector3 m_LocalPosition;
        [SerializeField] internal Quaternion m_LocalRotation = Quaternion.identity;

        public Transform parent
        {
            get => parentT;
            set => SetParent(value);
        }

        public Transform root => parentT == null ? this : parentT.root;
        public Transform GetChild(int index) => children[index];
        public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();

        public Vector3 localPosition { get => m_LocalPosition; set => m_LocalPosition = value; }

        /// <summary>World position: the parents' positions added up (rotation and scale are not applied).</summary>
        public Vector3 position
        {
            get => parentT == null ? m_LocalPosition : parentT.position + m_LocalPosition;
            set => m_LocalPosition = parentT == null ? value : value - parentT.position;
        }

        public void SetLocalPositionAndRotation(Vector3 localPosition, Quaternion localRotation)
        {
            m_LocalPosition = localPosition;
            m_LocalRotation = localRotation;
        }

        public void SetParent(Transform p) => SetParent(p, true);

        public void SetParent(Transform p, bool worldPositionStays)
        {
            Vector3 world = position;
            bool wasActive = go.activeInHierarchy, wasLive = Engine.IsLive(go);
            if (parentT != null) parentT.children.Remove(this);
            else go.sceneData?.roots.Remove(go);
            parentT = p;
            go.sceneData = null;
            if (p != null) p.children.Add(this);
            else Engine.AddRoot(go, SceneManager.activeSceneData);
            if (worldPositionStays) position = world;
            if (Engine.IsLive(go) && (!wasLive || wasActive != go.activeInHierarchy)) Engine.PropagateActive(go, go.activeInHierarchy);
        }
    }

    public class RectTransform : Transform
    {
        [SerializeField] internal Vector2 m_SizeDelta = new Vector2(100, 100);

        public Vector2 sizeDelta { get => m_SizeDelta; set => m_SizeDelta = value; }
    }

    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal bool done;
        internal object waitFor;
        internal float resumeAt;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            stack.Push(routine);
        }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
    }
}
