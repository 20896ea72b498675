// Stand-in for Zenject's SignalBus: declared signal types, subscribers called synchronously on Fire.
using System;
using System.Collections.Generic;

namespace Zenject
{
    public class SignalBus
    {
        readonly DiContainer _container;
        readonly Dictionary<Type, List<(Delegate key, Action<object> call)>> _subs = new Dictionary<Type, List<(Delegate, Action<object>)>>();

        public SignalBus(DiContainer container) { _container = container; }

        List<(Delegate key, Action<object> call)> Subs(Type t)
        {
            if (!_container.DeclaredSignals.Contains(t)) throw new ZenjectException($"Signal '{t.FullName}' was not declared.");
            if (!_subs.TryGetValue(t, out var l)) _subs[t] = l = new List<(Delegate, Action<object>)>();
            return l;
        }

        /// <summary>
        /// Only parameterless callbacks are taken here, and the same callback can be added twice,
        /// whereas Zenject also accepts Action&lt;T&gt; and rejects a duplicate subscription.
        /// </summary>
        public void Subscribe<T>(Action callback) => Subs(typeof(T)).Add((callback, o => callback()));
        public void Unsubscribe<T>(Action callback) { if (!TryUnsubscribe<T>(callback)) throw new ZenjectException($"Not subscribed to '{typeof(T).FullName}'."); }
        public bool TryUnsubscribe<T>(Action callback) => Remove(typeof(T), callback);

        bool Remove(Type t, Delegate key)
        {
            if (!_subs.TryGetValue(t, out var l)) return false;
            int i = l.FindIndex(s => s.key.Equals(key));
            if (i < 0) return false;
            l.RemoveAt(i);
            return true;
        }

        public void Fire<T>(T signal)
        {
            foreach (var s in Subs(typeof(T)).ToArray()) s.call(signal);
        }
        public void TryFire<T>(T signal) { if (_container.DeclaredSignals.Contains(typeof(T))) Fire(signal); }
    }

    public static class SignalBusInstaller
    {
        public static void Install(DiContainer container) => container.Bind<SignalBus>().AsSingle();
    }
}
