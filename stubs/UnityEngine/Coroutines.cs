// Stand-in for Unity's coroutines: Coroutine, WaitForSeconds, WaitForEndOfFrame and their
// scheduling in the frame loop.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Base of the values a coroutine can yield.
    /// </summary>
    public class YieldInstruction
    {
    }

    /// <summary>
    /// A running routine.
    /// </summary>
    public sealed class Coroutine : YieldInstruction
    {
        internal const int NextFrame = 0, Seconds = 1, EndOfFrame = 2;
        internal Component Owner;
        internal IEnumerator Routine;
        internal bool Done;
        internal int Wait;
        internal double Until;
        internal int Frame;
        internal int Stamp;
    }

    /// <summary>
    /// Resumes the coroutine once that much scaled time has passed.
    /// </summary>
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float Seconds;

        public WaitForSeconds(float seconds) => Seconds = seconds;
    }

    /// <summary>
    /// Resumes the coroutine at the end of the frame, after every Update and coroutine.
    /// </summary>
    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    public static partial class EngineHost
    {
        private static readonly List<Coroutine> _coroutines = new List<Coroutine>();
        private static int _stamp;

        internal static Coroutine StartCoroutine(Component owner, IEnumerator routine)
        {
            if (!owner._gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var co = new Coroutine { Owner = owner, Routine = routine };
            _coroutines.Add(co);
            Step(co);
            return co;
        }

        internal static void StopCoroutines(Component owner)
        {
            foreach (Coroutine co in _coroutines.ToArray())
            {
                if (ReferenceEquals(co.Owner, owner))
                {
                    co.Done = true;
                    _coroutines.Remove(co);
                }
            }
        }

        /// <summary>
        /// Runs the routine to its next yield and records what it waits for.
        /// </summary>
        private static void Step(Coroutine co)
        {
            bool more;
            try
            {
                more = co.Routine.MoveNext();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                more = false;
            }
            if (co.Done)
                return;
            if (!more)
            {
                Finish(co);
                return;
            }
            object current = co.Routine.Current;
            co.Frame = FrameCount;
            co.Stamp = ++_stamp;
            co.Wait = Coroutine.NextFrame;
            if (current is WaitForSeconds seconds)
            {
                co.Wait = Coroutine.Seconds;
                co.Until = Time._time + seconds.Seconds;
            }
            else if (current is WaitForEndOfFrame)
            {
                co.Wait = Coroutine.EndOfFrame;
            }
        }

        private static void Finish(Coroutine co)
        {
            co.Done = true;
            _coroutines.Remove(co);
        }

        /// <summary>
        /// Resumes what waits for a later frame or for time already passed, or (endOfFrame) what
        /// waits for the end of the frame; a routine yielding again during the pass waits on.
        /// </summary>
        private static void ResumeCoroutines(bool endOfFrame)
        {
            int mark = _stamp;
            foreach (Coroutine co in _coroutines.ToArray())
            {
                if (co.Done || co.Stamp > mark)
                    continue;
                bool due = endOfFrame
                    ? co.Wait == Coroutine.EndOfFrame
                    : co.Frame < FrameCount && (co.Wait == Coroutine.NextFrame || co.Wait == Coroutine.Seconds && Time._time >= co.Until - 1e-5);
                if (due)
                    Step(co);
            }
        }
    }
}
