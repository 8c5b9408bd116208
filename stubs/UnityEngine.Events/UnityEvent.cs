// Stand-in for the engine's events (UnityEngine.Events) and the editor's UnityEventTools (UnityEditor.Events).
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    [Serializable]
    public class PersistentCall
    {
        public UnityEngine.Object target;
        public string methodName;

        /// <summary>
        /// Looks up only parameterless methods, searching base classes too; Unity's persistent
        /// calls can also pass one fixed int, float, string, bool or object argument.
        /// </summary>
        internal void Invoke()
        {
            if (target == null || string.IsNullOrEmpty(methodName)) return;
            Type[] sig = Type.EmptyTypes;
            MethodInfo m = null;
            for (Type t = target.GetType(); t != null && m == null; t = t.BaseType)
                m = t.GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, sig, null);
            if (m == null) { Debug.LogError("UnityEvent: no method " + methodName + " on " + target.GetType().Name); return; }
            try { m.Invoke(target, null); }
            catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
        }
    }

    [Serializable]
    public abstract class UnityEventBase
    {
        [SerializeField] internal List<PersistentCall> m_Calls = new List<PersistentCall>();
        [NonSerialized] List<Delegate> m_Runtime;

        internal List<Delegate> Runtime { get { return m_Runtime ?? (m_Runtime = new List<Delegate>()); } }


        protected void InvokeAll(object[] args)
        {
            if (m_Calls != null)
                foreach (PersistentCall c in m_Calls.ToArray()) c.Invoke();
            foreach (Delegate d in Runtime.ToArray())
            {
                if (d is UnityAction a) a();
            }
        }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) { Runtime.Add(call); }
        public void Invoke() { InvokeAll(null); }
    }
}

namespace UnityEditor.Events
{
    using UnityEngine.Events;

    public static class UnityEventTools
    {
        static void Add(UnityEventBase evt, Delegate call)
        {
            if (!(call.Target is UnityEngine.Object target)) throw new ArgumentException("persistent listener needs a UnityEngine.Object target");
            evt.m_Calls.Add(new PersistentCall { target = target, methodName = call.Method.Name });
        }

        public static void AddPersistentListener(UnityEventBase evt, UnityAction call) { Add(evt, call); }
    }
}
