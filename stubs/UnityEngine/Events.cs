// Stand-in for UnityEngine.Events: UnityEvent with runtime listeners (delegates, not copied by
// Instantiate) and persistent calls (target and method name, as a scene wires them).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);
    public delegate void UnityAction<T0, T1, T2>(T0 arg0, T1 arg1, T2 arg2);

    [Serializable]
    public abstract class UnityEventBase
    {
        private List<(Object target, string method, object[] args)> persistent = new List<(Object, string, object[])>();
        private List<Delegate> calls = new List<Delegate>();

        protected void AddCall(Delegate d) => calls.Add(d);

        public void RemoveAllListeners() => calls.Clear();

        /// <summary>
        /// A call stored with the scene: the target's method is found by name; it takes the event's
        /// arguments, or the fixed arguments given here, or none.
        /// </summary>
        public void AddPersistentListener(Object target, string method, params object[] args) => persistent.Add((target, method, args));

        internal UnityEventBase CloneFor(Func<Object, Object> remap)
        {
            var e = (UnityEventBase)MemberwiseClone();
            e.persistent = persistent.Select(p => (remap(p.target), p.method, p.args)).ToList();
            e.calls = new List<Delegate>();
            return e;
        }

        protected void InvokeAll(params object[] args)
        {
            foreach (var p in persistent.ToList())
            {
                if (p.target == null) continue;
                object[] a = p.args.Length > 0 ? p.args : args;
                var m = FindMethod(p.target.GetType(), p.method, a.Length) ?? FindMethod(p.target.GetType(), p.method, 0);
                // A persistent call whose method can't be found throws here, unlike Unity, which
                // skips such a call when the event is invoked.
                if (m == null) throw new MissingMethodException(p.target.GetType().Name, p.method);
                Invoke(m, p.target, m.GetParameters().Length == 0 ? null : a);
            }
            foreach (var d in calls.ToList()) Invoke(d.Method, d.Target, d.Method.GetParameters().Length == 0 ? null : args);
        }

        private static void Invoke(MethodInfo m, object target, object[] args)
        {
            try { m.Invoke(target, args); }
            catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
        }

        private static MethodInfo FindMethod(Type type, string name, int argCount)
        {
            for (var t = type; t != null; t = t.BaseType)
            {
                var m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name && x.GetParameters().Length == argCount);
                if (m != null) return m;
            }
            return null;
        }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) => AddCall(call);
        public void Invoke() => InvokeAll();
    }

    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) => AddCall(call);
        public void Invoke(T0 arg0) => InvokeAll(arg0);
    }

    [Serializable]
    public class UnityEvent<T0, T1> : UnityEventBase
    {
        public void AddListener(UnityAction<T0, T1> call) => AddCall(call);
        public void Invoke(T0 arg0, T1 arg1) => InvokeAll(arg0, arg1);
    }

    [Serializable]
    public class UnityEvent<T0, T1, T2> : UnityEventBase
    {
        public void AddListener(UnityAction<T0, T1, T2> call) => AddCall(call);
        public void Invoke(T0 arg0, T1 arg1, T2 arg2) => InvokeAll(arg0, arg1, arg2);
    }
}
