// Stand-in for the Unity engine (UnityEngine.MonoBehaviour): lifecycle state, Invoke/InvokeRepeating
// and coroutines run by the simulated frame loop (see Engine).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public partial class MonoBehaviour : Behaviour
    {
        internal bool m_Awoken;
        internal bool m_Started;
        internal bool m_Live;          // OnEnable was called and OnDisable not since
        internal readonly List<Engine.InvokeEntry> m_Invokes = new List<Engine.InvokeEntry>();

        public bool useGUILayout { get; set; }

        public static void print(object message) { Debug.Log(message); }

        // ---- Invoke ----

        public void Invoke(string methodName, float time)
        {
            m_Invokes.Add(new Engine.InvokeEntry { method = methodName, due = Engine.Now + Math.Max(0f, time), rate = -1f });
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            m_Invokes.Add(new Engine.InvokeEntry { method = methodName, due = Engine.Now + Math.Max(0f, time), rate = repeatRate });
        }

        public void CancelInvoke() { m_Invokes.Clear(); }

        public void CancelInvoke(string methodName) { m_Invokes.RemoveAll(e => e.method == methodName); }

        public bool IsInvoking() { return m_Invokes.Count > 0; }

        public bool IsInvoking(string methodName) { return m_Invokes.Exists(e => e.method == methodName); }

        // ---- coroutines ----

        public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine, null); }

        public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }

        public Coroutine StartCoroutine(string methodName, object value)
        {
            IEnumerator routine = Messages.CallForEnumerator(this, methodName, value);
            if (routine == null)
            {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
                return null;
            }
            return Engine.StartCoroutine(this, routine, methodName);
        }

        public Coroutine StartCoroutine_Auto(IEnumerator routine) { return StartCoroutine(routine); }

        public void StopCoroutine(string methodName) { Engine.StopCoroutines(this, c => c.methodName == methodName); }

        public void StopCoroutine(IEnumerator routine) { Engine.StopCoroutines(this, c => c.routine == routine); }

        public void StopCoroutine(Coroutine routine) { Engine.StopCoroutines(this, c => c == routine); }

        public void StopAllCoroutines() { Engine.StopCoroutines(this, c => true); }
    }
}
