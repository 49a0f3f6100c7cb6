// Stand-in for Unity's engine: coroutines and yield instructions (yield null, WaitForSeconds, WaitForEndOfFrame, WaitForFixedUpdate, nested IEnumerator, Coroutine, AsyncOperation).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction { }
    public sealed class WaitForSeconds : YieldInstruction { internal readonly float m_Seconds; public WaitForSeconds(float seconds) { m_Seconds = seconds; } }
    public sealed class WaitForEndOfFrame : YieldInstruction { }
    public sealed class WaitForFixedUpdate : YieldInstruction { }

    public class AsyncOperation : YieldInstruction
    {
        internal bool m_AllowActivation = true;
        public bool isDone { get; internal set; }
        public float progress { get; internal set; }
        public bool allowSceneActivation { get => m_AllowActivation; set => m_AllowActivation = value; }
        public event Action<AsyncOperation> completed;
        internal void Complete() { progress = 1f; isDone = true; completed?.Invoke(this); }
    }

    public sealed class Coroutine : YieldInstruction
    {
        enum Wait { NextFrame, Seconds, EndOfFrame, Fixed, Other, Async }
        internal readonly MonoBehaviour m_Owner;
        internal readonly IEnumerator m_Routine;
        internal bool m_Done;
        readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
        Wait m_Wait;
        float m_Until;
        int m_WaitFrame;
        bool m_WaitedAtEnd;
        Coroutine m_Other;
        AsyncOperation m_Op;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine) { m_Owner = owner; m_Routine = routine; m_Stack.Push(routine); }

        internal void Stop() { m_Done = true; m_Owner.m_Coroutines.Remove(this); }

        /// <summary>May the coroutine go on in this phase of the frame loop?</summary>
        internal bool Ready(EngineLoop.Phase phase)
        {
            switch (m_Wait)
            {
                case Wait.NextFrame: return phase == EngineLoop.Phase.Update && Time.frameCount > m_WaitFrame;
                case Wait.Seconds: return phase == EngineLoop.Phase.Update && Time.frameCount > m_WaitFrame && Time.time + 1e-5f >= m_Until;
                case Wait.EndOfFrame: return phase == EngineLoop.Phase.EndOfFrame && (Time.frameCount > m_WaitFrame || !m_WaitedAtEnd);
                case Wait.Fixed: return phase == EngineLoop.Phase.Fixed && (Time.frameCount > m_WaitFrame || EngineLoop.s_Phase != EngineLoop.Phase.Fixed);
                case Wait.Other: return m_Other.m_Done;
                default: return phase == EngineLoop.Phase.Update && m_Op.isDone;
            }
        }

        /// <summary>Runs the routine to its next yield (nested enumerators run at once).</summary>
        internal void Advance()
        {
            while (!m_Done)
            {
                var top = m_Stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e, m_Owner); Stop(); return; }
                if (m_Done) return;
                if (!moved)
                {
                    m_Stack.Pop();
                    if (m_Stack.Count == 0) { Stop(); return; }
                    continue;
                }
                object y = top.Current;
                m_WaitFrame = Time.frameCount;
                m_WaitedAtEnd = EngineLoop.s_Phase == EngineLoop.Phase.EndOfFrame;
                switch (y)
                {
                    case WaitForSeconds w: m_Wait = Wait.Seconds; m_Until = Time.time + w.m_Seconds; return;
                    case WaitForEndOfFrame _: m_Wait = Wait.EndOfFrame; return;
                    case WaitForFixedUpdate _: m_Wait = Wait.Fixed; return;
                    case Coroutine c: if (c.m_Done || c == this) m_Wait = Wait.NextFrame; else { m_Wait = Wait.Other; m_Other = c; } return;
                    case AsyncOperation op: m_Wait = Wait.Async; m_Op = op; return;
                    case IEnumerator e: m_Stack.Push(e); continue;
                    default: m_Wait = Wait.NextFrame; return;
                }
            }
        }
    }
}
