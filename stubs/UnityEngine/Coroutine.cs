// Stand-in for Unity's engine: coroutines and yield instructions (yield null, WaitForSeconds, WaitForEndOfFrame; AsyncOperation for the scene loader).
using System;
using System.Collections;

namespace UnityEngine
{
    public class YieldInstruction { }
    public sealed class WaitForSeconds : YieldInstruction { internal readonly float m_Seconds; public WaitForSeconds(float seconds) { m_Seconds = seconds; } }
    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public class AsyncOperation : YieldInstruction
    {
        internal bool m_AllowActivation = true;
        public float progress { get; internal set; }
        public bool allowSceneActivation { get => m_AllowActivation; set => m_AllowActivation = value; }
        internal void Complete() { progress = 1f; }
    }

    public sealed class Coroutine : YieldInstruction
    {
        enum Wait { NextFrame, Seconds, EndOfFrame }
        internal readonly MonoBehaviour m_Owner;
        internal readonly IEnumerator m_Routine;
        internal bool m_Done;
        Wait m_Wait;
        float m_Until;
        int m_WaitFrame;
        bool m_WaitedAtEnd;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine) { m_Owner = owner; m_Routine = routine; }

        internal void Stop() { m_Done = true; m_Owner.m_Coroutines.Remove(this); }

        /// <summary>May the coroutine go on in this phase of the frame loop?</summary>
        internal bool Ready(EngineLoop.Phase phase)
        {
            switch (m_Wait)
            {
                case Wait.NextFrame: return phase == EngineLoop.Phase.Update && Time.frameCount > m_WaitFrame;
                case Wait.Seconds: return phase == EngineLoop.Phase.Update && Time.frameCount > m_WaitFrame && Time.time + 1e-5f >= m_Until;
                default: return phase == EngineLoop.Phase.EndOfFrame && (Time.frameCount > m_WaitFrame || !m_WaitedAtEnd);
            }
        }

        /// <summary>Runs the routine to its next yield.</summary>
        internal void Advance()
        {
            if (m_Done) return;
            bool moved;
            try { moved = m_Routine.MoveNext(); }
            catch (Exception e) { Debug.LogException(e, m_Owner); Stop(); return; }
            if (m_Done) return;
            if (!moved) { Stop(); return; }
            m_WaitFrame = Time.frameCount;
            m_WaitedAtEnd = EngineLoop.s_Phase == EngineLoop.Phase.EndOfFrame;
            switch (m_Routine.Current)
            {
                case WaitForSeconds w: m_Wait = Wait.Seconds; m_Until = Time.time + w.m_Seconds; return;
                case WaitForEndOfFrame _: m_Wait = Wait.EndOfFrame; return;
                // Any other yielded value, including a Coroutine, an AsyncOperation or a nested
                // IEnumerator, resumes next frame here, whereas Unity waits for those to finish.
                default: m_Wait = Wait.NextFrame; return;
            }
        }
    }
}
