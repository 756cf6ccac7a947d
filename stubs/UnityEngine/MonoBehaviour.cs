// Stand-in for Unity's MonoBehaviour, coroutines and Invoke: a plain engine that lets the game's
// scripts run on Mono. No rendering, physics or sound output.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    // Waits in game time (Time.time).
    public sealed class WaitForSeconds
    {
        /// <summary>
        /// Lets scripts start coroutines and timed invokes, which Engine keeps in two static lists
        /// and services once per Step. A coroutine runs to its first yield at once, then resumes on
        /// a later frame when its wait is met: game seconds, another coroutine, or a nested
        /// IEnumerator run as its own coroutine. Stopping a coroutine also stops its nested chain.
        /// Invokes are looked up by name and fire in due-time order, then creation order; repeating
        /// ones are rescheduled rather than removed.
        /// </summary>
        internal readonly float m_Seconds;
        public WaitForSeconds(float seconds) { m_Seconds = seconds; }
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour m_Owner;
        internal IEnumerator m_Routine;
        internal bool m_Done;
        internal Coroutine m_Nested;    // a yielded IEnumerator, run as part of this one
        internal Coroutine m_WaitFor;
        internal double m_WaitUntil;
        internal int m_YieldFrame;
        internal Coroutine() { }
    }

    public class MonoBehaviour : Component
    {
        public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine); }

        // A method with one parameter gets null.
        public Coroutine StartCoroutine(string methodName)
        {
            MethodInfo m = Engine.FindMethod(GetType(), methodName, 0) ?? Engine.FindMethod(GetType(), methodName, 1);
            if (m == null || !typeof(IEnumerator).IsAssignableFrom(m.ReturnType))
            {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started: no such IEnumerator method on " + GetType().Name);
                return null;
            }
            IEnumerator routine = null;
            Engine.Guard(() => routine = (IEnumerator)m.Invoke(this, m.GetParameters().Length == 1 ? new object[] { null } : null));
            return routine == null ? null : Engine.StartCoroutine(this, routine);
        }

        public void Invoke(string methodName, float time) { Engine.AddInvoke(this, methodName, time, -1f); }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Engine.AddInvoke(this, methodName, time, repeatRate);
        }

        public void CancelInvoke() { Engine.CancelInvokes(this, null); }
        public void CancelInvoke(string methodName) { Engine.CancelInvokes(this, methodName); }
    }

    public static partial class Engine
    {
        sealed class InvokeEntry
        {
            public MonoBehaviour target;
            public string method;
            public MethodInfo info;
            public double due;
            public float repeat;
            public long seq;
            public int pass;
        }

        static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
        static readonly List<InvokeEntry> s_Invokes = new List<InvokeEntry>();
        static long s_InvokeSeq;
        static int s_InvokePass;

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null)
                return null;
            if (!owner.m_GameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine co = new Coroutine { m_Owner = owner, m_Routine = routine };
            s_Coroutines.Add(co);
            Advance(co);
            return co;
        }

        // Runs the coroutine up to its next yield and records what it waits for.
        static void Advance(Coroutine co)
        {
            co.m_WaitFor = null;
            co.m_Nested = null;
            co.m_WaitUntil = 0;
            co.m_YieldFrame = s_Frame;
            bool more = false;
            try
            {
                more = co.m_Routine.MoveNext();
            }
            catch (Exception e)
            {
                co.m_Done = true;
                Report(e);
            }
            if (!more || co.m_Done)
            {
                co.m_Done = true;
                return;
            }
            object y = co.m_Routine.Current;
            if (y is WaitForSeconds)
                co.m_WaitUntil = s_Time + ((WaitForSeconds)y).m_Seconds;
            else if (y is Coroutine)
                co.m_WaitFor = (Coroutine)y;
            else if (y is IEnumerator)
            {
                Coroutine nested = new Coroutine { m_Owner = co.m_Owner, m_Routine = (IEnumerator)y };
                s_Coroutines.Add(nested);
                co.m_Nested = co.m_WaitFor = nested;
                Advance(nested);
            }
        }

        static bool Ready(Coroutine co)
        {
            if (s_Frame <= co.m_YieldFrame)
                return false;
            if (co.m_WaitFor != null)
                return co.m_WaitFor.m_Done;
            return s_Time >= co.m_WaitUntil - Epsilon;
        }

        static void RunCoroutines()
        {
            foreach (Coroutine co in s_Coroutines.ToArray())
            {
                if (co.m_Done)
                    continue;
                if (co.m_Owner.m_Destroyed)
                    co.m_Done = true;
                else if (Ready(co))
                    Advance(co);
            }
            s_Coroutines.RemoveAll(c => c.m_Done);
        }

        static void StopCoroutine(Coroutine co)
        {
            for (; co != null && !co.m_Done; co = co.m_Nested)
                co.m_Done = true;
        }

        // Every coroutine of the owner.
        internal static void StopCoroutines(MonoBehaviour owner)
        {
            foreach (Coroutine co in s_Coroutines.ToArray())
            {
                if (ReferenceEquals(co.m_Owner, owner))
                    StopCoroutine(co);
            }
        }

        internal static void AddInvoke(MonoBehaviour target, string methodName, float time, float repeatRate)
        {
            MethodInfo m = FindMethod(target.GetType(), methodName, 0);
            if (m == null)
            {
                Debug.LogError("Trying to Invoke method: " + target.GetType().Name + "." + methodName + " couldn't be called.");
                return;
            }
            s_Invokes.Add(new InvokeEntry
            {
                target = target, method = methodName, info = m,
                due = s_Time + time, repeat = repeatRate, seq = ++s_InvokeSeq
            });
        }

        internal static void CancelInvokes(MonoBehaviour target, string methodName)
        {
            s_Invokes.RemoveAll(e => ReferenceEquals(e.target, target) && (methodName == null || e.method == methodName));
        }

        // Due invokes in due-time order; each fires at most once per pass.
        static void RunInvokes()
        {
            int pass = ++s_InvokePass;
            while (true)
            {
                InvokeEntry next = null;
                foreach (InvokeEntry e in s_Invokes)
                {
                    if (e.pass != pass && e.due <= s_Time + Epsilon
                        && (next == null || e.due < next.due || (e.due == next.due && e.seq < next.seq)))
                    {
                        next = e;
                    }
                }
                if (next == null)
                    return;
                next.pass = pass;
                if (next.repeat > 0f)
                    next.due += next.repeat;
                else
                    s_Invokes.Remove(next);
                if (next.target.m_Destroyed)
                {
                    s_Invokes.Remove(next);
                    continue;
                }
                Guard(() => next.info.Invoke(next.target, null));
            }
        }
    }
}
