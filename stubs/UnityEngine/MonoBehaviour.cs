// Stand-in for the game engine's script component and coroutines (MonoBehaviour, Coroutine,
// WaitForSeconds, AsyncOperation), run frame by frame by EngineHost. Not the engine; see README.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction { }

    public class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
    }

    public class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal string methodName;
        internal Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal float waitUntil;
        internal object waitingFor;
        internal bool done;

        // Runs the routine until it yields something that has to wait; false once it has ended.
        internal bool Step()
        {
            if (waitingFor is AsyncOperation op && !op.isDone) return true;
            if (waitingFor is Coroutine inner && !inner.done) return true;
            if (Time.time < waitUntil) return true;
            waitingFor = null;
            while (stack.Count > 0)
            {
                IEnumerator top = stack.Peek();
                if (!top.MoveNext()) { stack.Pop(); continue; }
                object y = top.Current;
                if (y is IEnumerator nested) { stack.Push(nested); continue; }
                if (y is WaitForSeconds w) waitUntil = Time.time + w.seconds;
                else waitingFor = y;
                return true;
            }
            done = true;
            return false;
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;
        internal List<Coroutine> coroutines = new List<Coroutine>();

        public static void print(object message) { Debug.Log(message); }

        public Coroutine StartCoroutine(IEnumerator routine) { return Begin(routine, null); }
        public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }

        public Coroutine StartCoroutine(string methodName, object value)
        {
            return Begin((IEnumerator)EngineHost.Invoke(this, methodName, value), methodName);
        }

        /// <summary>
        /// A routine starts here even on an inactive object, unlike the engine, which refuses to
        /// start it and logs an error.
        /// </summary>
        internal Coroutine Begin(IEnumerator routine, string methodName)
        {
            Coroutine c = new Coroutine { owner = this, methodName = methodName };
            c.stack.Push(routine);
            if (c.Step()) coroutines.Add(c);
            return c;
        }

        public void StopAllCoroutines() { coroutines.ForEach(c => c.done = true); coroutines.Clear(); }

        public void Invoke(string methodName, float time)
        {
            EngineHost.Later(time, () => { if (this && gameObject.activeInHierarchy) EngineHost.Call(this, methodName, null, false); }, this, methodName);
        }
    }
}
