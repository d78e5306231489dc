// Stand-in host for Unity's player loop: the example and the tests advance frames with it (not a Unity API).
using System;
using System.Collections;

namespace UnityEngine
{
    public static class PlayerLoop
    {
        public static void Step(float deltaTime = 1f / 30f)
        {
            Time.Advance(deltaTime);
            foreach (MonoBehaviour mb in LifeCycle.behaviours.ToArray())
            {
                if (!mb.started && mb.awoken && !mb.destroyed && mb.isActiveAndEnabled)
                {
                    mb.started = true;
                    IEnumerator routine = LifeCycle.Call(mb, "Start") as IEnumerator;
                    if (routine != null)
                    {
                        mb.StartCoroutine(routine);
                    }
                }
            }
            // No FixedUpdate message is ever sent here, whereas Unity calls FixedUpdate on its
            // fixed timestep before Update.
            CallEach("Update");
            AI.NavMeshAgent.UpdateAgents();
            LifeCycle.RunCoroutines(false);
            CallEach("LateUpdate");
            Physics.StepTriggers();
            LifeCycle.RunCoroutines(true);
            LifeCycle.RunDestroyQueue();
            Input.EndFrame();
        }

        static void CallEach(string message)
        {
            foreach (MonoBehaviour mb in LifeCycle.behaviours.ToArray())
            {
                if (mb.started && !mb.destroyed && mb.isActiveAndEnabled)
                {
                    LifeCycle.Call(mb, message);
                }
            }
        }

        public static void Run(float seconds, float deltaTime = 1f / 30f)
        {
            float end = Time.unscaledTime + seconds - deltaTime * 0.001f;
            while (Time.unscaledTime < end)
            {
                Step(deltaTime);
            }
        }

        public static bool RunUntil(Func<bool> done, float maxSeconds)
        {
            float end = Time.unscaledTime + maxSeconds;
            while (!done())
            {
                if (Time.unscaledTime >= end)
                {
                    return false;
                }
                Step();
            }
            return true;
        }

        public static void Reset()
        {
            LifeCycle.Clear();
            Resources.Clear();
            AssetBundle.Clear();
            SceneManagement.SceneManager.Clear();
            Time.Reset();
            Input.Reset();
            lock (Debug.logs)
            {
                Debug.logs.Clear();
            }
            Analytics.Analytics.events.Clear();
            Social.reported.Clear();
            Application.openedURLs.Clear();
        }
    }
}
