// A stand-in for the Unity engine, which no registry serves: the frame loop that the host drives,
// time, input and scene loading.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>
    /// Runs one frame a call, in Unity's order: a requested scene load, physics, Start, Update,
    /// coroutines, then the removal of destroyed objects.
    /// </summary>
    public static class Engine
    {
        /// <summary>
        /// The fixed game time of a frame; a power of two, so that Time.time adds up exactly.
        /// </summary>
        public const float Step = 1f / 64;

        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<GameObject> doomed = new List<GameObject>();
        private static List<Routine> routines = new List<Routine>();
        private static int frame;

        private class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator steps;
            public int frame;
            public float resumeAt;
        }

        public static void Frame()
        {
            SceneManager.LoadPending();
            frame++;
            Time.time += Step * Time.timeScale;
            Physics2D.Simulate();

            MonoBehaviour[] behaviours = Object.FindObjectsOfType<MonoBehaviour>();
            foreach (MonoBehaviour behaviour in behaviours.Where(b => !b.started))
            {
                behaviour.started = true;
                Send(behaviour, "Start");
            }
            foreach (MonoBehaviour behaviour in behaviours)
            {
                Send(behaviour, "Update");
            }

            foreach (Routine routine in routines.ToList())
            {
                if (!objects.Contains(routine.owner.gameObject))
                {
                    routines.Remove(routine);
                }
                else if (frame > routine.frame && Time.time >= routine.resumeAt)
                {
                    Advance(routine);
                }
            }

            objects.RemoveAll(doomed.Contains);
            doomed.Clear();
            Input.pressed = false;
        }

        internal static void Run(MonoBehaviour owner, IEnumerator steps)
        {
            var routine = new Routine { owner = owner, steps = steps };
            routines.Add(routine);
            Advance(routine);
        }

        private static void Advance(Routine routine)
        {
            bool more = false;
            try
            {
                more = routine.steps.MoveNext();
            }
            catch (Exception e)
            {
                Log(e);
            }

            if (!more)
            {
                routines.Remove(routine);
                return;
            }
            routine.frame = frame;
            routine.resumeAt = Time.time + ((routine.steps.Current as WaitForSeconds)?.seconds ?? 0);
        }

        /// <summary>
        /// Awake, the first time, then OnEnable, for the behaviours on objects coming into play.
        /// </summary>
        internal static void Wake(IEnumerable<GameObject> newcomers)
        {
            foreach (MonoBehaviour behaviour in newcomers.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList())
            {
                if (!behaviour.awoken)
                {
                    behaviour.awoken = true;
                    Send(behaviour, "Awake");
                }
                Send(behaviour, "OnEnable");
            }
        }

        /// <summary>
        /// Calls the message by name, public or private, as Unity does; what it throws is logged and
        /// the frame goes on.
        /// </summary>
        internal static void Send(Component target, string message, params object[] args)
        {
            MethodInfo method = target.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            try
            {
                method?.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Log(e.InnerException);
            }
        }

        private static void Log(Exception e)
        {
            Console.WriteLine("error: " + e.GetType().Name + ": " + e.Message);
        }
    }

    public static class Time
    {
        /// <summary>
        /// Grows each frame by Engine.Step times timeScale, so timeScale 0 freezes it.
        /// </summary>
        public static float time { get; internal set; }
        public static float timeScale = 1;

        /// <summary>
        /// The game time of a frame: Engine.Step times timeScale.
        /// </summary>
        public static float deltaTime => Engine.Step * timeScale;
    }

    public static class Input
    {
        internal static bool pressed;

        public static Vector3 mousePosition { get; private set; }

        public static bool GetMouseButtonDown(int button)
        {
            return button == 0 && pressed;
        }

        /// <summary>
        /// The host's tap at a screen point in pixels, seen for the one frame that follows.
        /// </summary>
        public static void Press(Vector3 screenPoint)
        {
            mousePosition = screenPoint;
            pressed = true;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex;
    }

    public static class SceneManager
    {
        /// <summary>
        /// There are no scene files: the host registers one builder for each build index.
        /// </summary>
        public static readonly Dictionary<int, Action> builders = new Dictionary<int, Action>();
        private static int active = -1;
        private static int pending = -1;

        /// <summary>
        /// Takes effect at the start of the next frame.
        /// </summary>
        public static void LoadScene(int sceneBuildIndex)
        {
            pending = sceneBuildIndex;
        }

        public static Scene GetActiveScene()
        {
            return new Scene { buildIndex = active };
        }

        /// <summary>
        /// Every object that DontDestroyOnLoad did not keep goes, then the new scene is built and
        /// what it holds comes into play.
        /// </summary>
        internal static void LoadPending()
        {
            if (pending < 0)
            {
                return;
            }
            Engine.objects.RemoveAll(o => !o.kept);
            active = pending;
            pending = -1;
            int kept = Engine.objects.Count;
            builders[active]();
            Engine.Wake(Engine.objects.Skip(kept).Where(o => o.activeInHierarchy).ToList());
        }
    }
}
