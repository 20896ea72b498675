// Stand-in for UnityEngine.Events (UnityEvent, UnityAction): listeners held in a list, called on Invoke.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    public abstract class UnityEventBase<TCall> where TCall : Delegate
    {
        private readonly List<TCall> _calls = new List<TCall>();
        public void AddListener(TCall call) { if (call != null) _calls.Add(call); }
        public void RemoveListener(TCall call) => _calls.Remove(call);
        public void RemoveAllListeners() => _calls.Clear();
        // A copy, so listeners may add or remove listeners while being called.
        protected TCall[] Calls => _calls.ToArray();
    }

    [Serializable] public class UnityEvent : UnityEventBase<UnityAction>
    {
        public void Invoke() { foreach (var c in Calls) c(); }
    }

    [Serializable] public class UnityEvent<T0> : UnityEventBase<UnityAction<T0>>
    {
        public void Invoke(T0 arg0) { foreach (var c in Calls) c(arg0); }
    }

    [Serializable] public class UnityEvent<T0, T1> : UnityEventBase<UnityAction<T0, T1>>
    {
        public void Invoke(T0 arg0, T1 arg1) { foreach (var c in Calls) c(arg0, arg1); }
    }
}
