// Stand-in for the Unity engine (UnityEngine.Events): events with the listeners that the inspector wires
// (persistent, copied with their object by Instantiate) and those added at run time.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    [Serializable]
    public abstract class UnityEventBase
    {
        internal List<Delegate> persistent = new List<Delegate>();
        internal List<Delegate> runtime = new List<Delegate>();

        protected void AddCall(Delegate call) { runtime.Add(call); }

        /// <summary>A listener as the inspector wires it: kept by RemoveAllListeners, copied with its object.</summary>
        protected void AddPersistentCall(Delegate call) { persistent.Add(call); }

        public void RemoveAllListeners() { runtime.Clear(); }

        protected Delegate[] Calls()
        {
            var all = new List<Delegate>(persistent);
            all.AddRange(runtime);
            return all.ToArray();
        }

        internal UnityEventBase CopyWith(Dictionary<Object, Object> map)
        {
            var copy = (UnityEventBase)Activator.CreateInstance(GetType());
            foreach (Delegate d in persistent)
            {
                if (d.Target is Object target && map.TryGetValue(target, out Object mapped))
                    copy.persistent.Add(Delegate.CreateDelegate(d.GetType(), mapped, d.Method));
                else copy.persistent.Add(d);
            }
            return copy;
        }

        protected static void Run(Action call)
        {
            try { call(); }
            catch (Exception e) { StandIn.Engine.ReportException(e); }
        }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        /// <summary>
        /// Unity's UnityEvent also has RemoveListener; in this stub only RemoveAllListeners takes
        /// run-time listeners off.
        /// </summary>
        public void AddListener(UnityAction call) { AddCall(call); }
        public void AddPersistentListener(UnityAction call) { AddPersistentCall(call); }

        public void Invoke()
        {
            foreach (Delegate d in Calls()) Run(() => ((UnityAction)d)());
        }
    }

    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        /// <summary>
        /// Unlike Unity, where UnityEvent&lt;T0&gt; has AddListener, this stub offers only the
        /// persistent form for a one-argument event.
        /// </summary>
        public void AddPersistentListener(UnityAction<T0> call) { AddPersistentCall(call); }

        public void Invoke(T0 arg0)
        {
            foreach (Delegate d in Calls()) Run(() => ((UnityAction<T0>)d)(arg0));
        }
    }
}
