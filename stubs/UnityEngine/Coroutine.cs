// Stand-in for Unity's Coroutine: a running routine of a MonoBehaviour, stepped by the Player loop.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        internal readonly IEnumerator routine;
        internal readonly string methodName;
        internal bool done;
        internal bool endOfFrame;
        readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        int waitFrame;
        double resumeAt = double.MinValue;
        Coroutine waitFor;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            this.owner = owner;
            this.routine = routine;
            this.methodName = methodName;
            stack.Push(routine);
        }

        // Due in the coroutine phase: a frame has passed since the yield, and what it waits for is over.
        internal bool Ready
        {
            get
            {
                return !endOfFrame && Time.frameCount > waitFrame && Time.timeExact >= resumeAt - 1e-6
                    && (waitFor == null || waitFor.done);
            }
        }

        // Runs until the next yield; a yielded IEnumerator runs nested, at once, as part of this routine.
        internal void Step()
        {
            while (!done)
            {
                IEnumerator top = stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    done = true;
                    return;
                }
                if (done) return;
                if (!more)
                {
                    stack.Pop();
                    if (stack.Count == 0) done = true;
                    continue;
                }
                object yielded = top.Current;
                IEnumerator nested = yielded as IEnumerator;
                if (nested != null)
                {
                    stack.Push(nested);
                    continue;
                }
                Wait(yielded);
                return;
            }
        }

        // null, numbers and anything else unknown (a WWW, say) wait for the next frame.
        void Wait(object yielded)
        {
            waitFrame = Time.frameCount;
            resumeAt = double.MinValue;
            waitFor = yielded as Coroutine;
            endOfFrame = yielded is WaitForEndOfFrame;
            WaitForSeconds seconds = yielded as WaitForSeconds;
            if (seconds != null) resumeAt = Time.timeExact + seconds.seconds;
        }
    }
}
