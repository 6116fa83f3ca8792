// Stand-in for the Unity engine: coroutines (yield null, WaitForSeconds and their kin, nested routines)
// run in the player loop after Update.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object waitingFor;
        internal float resumeAt;
        internal bool done;
    }

    public class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
}

namespace UnityEngine.StandIn
{
    internal static class Coroutines
    {
        static readonly List<Coroutine> running = new List<Coroutine>();

        /// <summary>
        /// On an inactive object the routine still runs to its first yield here, and the next Run
        /// stops it; Unity refuses to start it and logs an error.
        /// </summary>
        public static Coroutine Start(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null) return null;
            var co = new Coroutine { owner = owner };
            co.stack.Push(routine);
            running.Add(co);
            Step(co, false);
            return co;
        }

        public static void Stop(Coroutine co)
        {
            if (co == null) return;
            co.done = true;
            running.Remove(co);
        }

        public static void StopAll(MonoBehaviour owner)
        {
            if (ReferenceEquals(owner, null)) return;
            foreach (Coroutine co in running.Where(c => ReferenceEquals(c.owner, owner)).ToArray()) Stop(co);
        }

        public static void Clear() { running.Clear(); }

        public static void Run()
        {
            foreach (Coroutine co in running.ToArray())
            {
                if (co.done) continue;
                if (co.owner.isDestroyed || !co.owner.gameObject.activeInHierarchy) { Stop(co); continue; }
                if (!Ready(co)) continue;
                Step(co, true);
            }
        }

        static bool Ready(Coroutine co)
        {
            object w = co.waitingFor;
            if (w is WaitForSeconds) return Time.time >= co.resumeAt;
            if (w is Coroutine inner) return inner.done;
            // Any other yield, WaitForEndOfFrame and WaitForFixedUpdate included, resumes on the
            // next frame after Update, unlike Unity, which resumes those at the end of the frame
            // or after the next fixed step.
            return true;
        }

        static void Step(Coroutine co, bool resumed)
        {
            while (co.stack.Count > 0)
            {
                IEnumerator top = co.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Engine.ReportException(e); Stop(co); return; }
                if (!more) { co.stack.Pop(); continue; }
                object y = top.Current;
                co.waitingFor = y;
                if (y is WaitForSeconds wfs) { co.resumeAt = Time.time + wfs.seconds; return; }
                if (y is IEnumerator nested) { co.stack.Push(nested); continue; }
                return;
            }
            co.done = true;
            running.Remove(co);
        }
    }
}
