// Stand-in for Unity's UnityEngine.Coroutine: a running IEnumerator with its current wait.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading;

namespace UnityEngine
{
    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal bool done;
        Stack<IEnumerator> stack = new Stack<IEnumerator>();
        object wait;
        int waitFrame;
        float resumeTime;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            this.routine = routine;
            stack.Push(routine);
        }

        internal bool Ready(bool endOfFrame)
        {
            if (done)
            {
                return false;
            }
            if (wait is WaitForEndOfFrame)
            {
                return endOfFrame;
            }
            if (endOfFrame || Time.frameCount <= waitFrame)
            {
                return false;
            }
            if (wait is WaitForSeconds)
            {
                return Time.time >= resumeTime;
            }
            Coroutine inner = wait as Coroutine;
            if (inner != null)
            {
                return inner.done;
            }
            WWW www = wait as WWW;
            if (www != null)
            {
                // Blocks the calling thread for up to 60 seconds until the download finishes,
                // while Unity checks again on later frames without blocking.
                SpinWait.SpinUntil(() => www.isDone, 60000);
                return www.isDone;
            }
            AsyncOperation operation = wait as AsyncOperation;
            if (operation != null)
            {
                return operation.isDone;
            }
            return true;
        }

        internal void Advance()
        {
            while (!done)
            {
                if (owner.destroyed)
                {
                    done = true;
                    return;
                }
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
                if (done)
                {
                    return;
                }
                if (!more)
                {
                    stack.Pop();
                    if (stack.Count == 0)
                    {
                        done = true;
                        return;
                    }
                    continue;
                }
                object current = top.Current;
                IEnumerator nested = current as IEnumerator;
                if (nested != null && !(current is WWW))
                {
                    stack.Push(nested);
                    continue;
                }
                wait = current;
                waitFrame = Time.frameCount;
                WaitForSeconds seconds = current as WaitForSeconds;
                if (seconds != null)
                {
                    resumeTime = Time.time + seconds.seconds;
                }
                return;
            }
        }
    }
}
