// Stand-in for the Unity player loop and its input system: the host (example/ or a test) calls Frame
// to run one frame, presses the mouse or a key for the next frame, and clicks or drags a GameObject,
// which reaches its components' IPointerClickHandler / IDragHandler as the EventSystem would.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class EngineHost
    {
        private class Coroutine
        {
            public MonoBehaviour owner;
            public IEnumerator routine;
            public double resumeAt;
        }

        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        private static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static double time;

        /// <summary>Drops the scene: behaviours, coroutines, time, input and the loaded scene.</summary>
        public static void Reset()
        {
            behaviours.Clear();
            coroutines.Clear();
            time = 0;
            Input.Clear();
            SceneManager.LoadScene("Menu");
        }

        /// <summary>Runs one frame of <paramref name="deltaTime"/> seconds: Starts, Updates, then coroutines.</summary>
        public static void Frame(float deltaTime)
        {
            time += deltaTime;
            // This stub has no time scale, so the scaled and unscaled deltas are always equal,
            // unlike Unity, where Time.timeScale changes deltaTime.
            Time.deltaTime = deltaTime;
            Time.unscaledDeltaTime = deltaTime;
            foreach (MonoBehaviour mb in behaviours.ToArray())
            {
                if (Running(mb) && !mb.started)
                {
                    mb.started = true;
                    Call(mb, "Start");
                }
            }
            foreach (MonoBehaviour mb in behaviours.ToArray())
            {
                if (Running(mb) && mb.started)
                {
                    Call(mb, "Update");
                }
            }
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (!c.owner.gameObject.activeInHierarchy)
                {
                    coroutines.Remove(c);
                }
                else if (time >= c.resumeAt)
                {
                    Step(c);
                }
            }
            Input.Clear();
        }

        public static void PressMouseUp()
        {
            Input.mouseUp = true;
        }

        public static void PressKey(KeyCode key)
        {
            Input.keysDown.Add(key);
        }

        /// <summary>A click on an object that is shown; returns false when it is hidden.</summary>
        public static bool Click(GameObject go)
        {
            return Deliver<IPointerClickHandler>(go, h => h.OnPointerClick(new PointerEventData()));
        }

        public static bool Drag(GameObject go, Vector2 delta)
        {
            return Deliver<IDragHandler>(go, h => h.OnDrag(new PointerEventData { delta = delta }));
        }

        private static bool Deliver<T>(GameObject go, Action<T> send) where T : class
        {
            if (!go.activeInHierarchy)
            {
                return false;
            }
            // Handlers on disabled components get the event here too, whereas Unity's EventSystem
            // sends only to active and enabled behaviours.
            foreach (Component c in go.components.ToArray())
            {
                if (c is T handler)
                {
                    send(handler);
                }
            }
            return true;
        }

        private static bool Running(MonoBehaviour mb)
        {
            return mb.enabled && mb.gameObject.activeInHierarchy;
        }

        internal static void Wake(MonoBehaviour mb)
        {
            if (!mb.awoken)
            {
                mb.awoken = true;
                Call(mb, "Awake");
            }
            if (mb.enabled)
            {
                Call(mb, "OnEnable");
            }
        }

        internal static void Activate(GameObject go, bool active)
        {
            foreach (Component c in go.components.ToArray())
            {
                if (c is MonoBehaviour mb)
                {
                    if (active)
                    {
                        Wake(mb);
                    }
                    else if (mb.enabled)
                    {
                        Call(mb, "OnDisable");
                    }
                }
            }
            foreach (Transform child in go.transform)
            {
                if (child.gameObject.activeSelf)
                {
                    Activate(child.gameObject, active);
                }
            }
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine c = new Coroutine { owner = owner, routine = routine };
            coroutines.Add(c);
            Step(c);
        }

        private static void Step(Coroutine c)
        {
            if (!c.routine.MoveNext())
            {
                coroutines.Remove(c);
                return;
            }
            WaitForSeconds wait = c.routine.Current as WaitForSeconds;
            // Any yielded value other than WaitForSeconds waits one frame here, a nested routine
            // included, where Unity would wait for that routine to finish.
            c.resumeAt = time + (wait == null ? 0 : wait.seconds);
        }

        private static void Call(MonoBehaviour mb, string method)
        {
            MethodInfo m = mb.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            if (m == null)
            {
                return;
            }
            try
            {
                m.Invoke(mb, null);
            }
            catch (TargetInvocationException e)
            {
                // The script's own exception is rethrown, which stops the rest of the frame; Unity
                // instead logs it and goes on with the other scripts.
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
        }
    }
}
