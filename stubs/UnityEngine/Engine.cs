// Stand-in for the Unity engine's player loop, not Unity itself: the host's part of running a
// scene, for the start and the tests. Each Step is one frame of a fixed 0.02 s.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public const float frameTime = 0.02f;
        public static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly List<Routine> invokes = new List<Routine>();
        static int frame;

        class Routine
        {
            public IEnumerator routine;
            public MonoBehaviour owner;
            public string method;
            public int due, every;
        }

        // Clears the scene before another one is built; PlayerPrefs stay, as on a device.
        public static void Clear()
        {
            objects.Clear();
            routines.Clear();
            invokes.Clear();
        }

        public static void Step()
        {
            frame++;
            Time.time = frame * frameTime;
            List<MonoBehaviour> live;
            while ((live = Live(false)).Count > 0)
                foreach (var b in live)
                {
                    b.started = true;
                    Call(b, "Start", null);
                }
            live = Live(true);
            // Each Step runs FixedUpdate exactly once, with the same 0.02 s as Update, whereas
            // Unity may run it zero or several times per frame.
            foreach (var b in live) Call(b, "FixedUpdate", null);
            foreach (var b in live) Call(b, "Update", null);
            foreach (var r in routines.ToArray())
                if (r.due <= frame) Resume(r);
            foreach (var r in invokes.ToArray())
                if (r.due <= frame)
                {
                    r.due += r.every;
                    Call(r.owner, r.method, null);
                }
            foreach (var b in live) Call(b, "LateUpdate", null);
        }

        static List<MonoBehaviour> Live(bool started)
        {
            var live = new List<MonoBehaviour>();
            foreach (var g in objects.ToArray())
                if (g.activeInHierarchy)
                    foreach (var c in g.components)
                        if (c is MonoBehaviour b && b.enabled && b.started == started) live.Add(b);
            return live;
        }

        // Calls a method by name, private ones too, as Unity does; a missing method is skipped.
        internal static object Call(object target, string methodName, object value)
        {
            var method = target.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method == null) return null;
            var parameters = method.GetParameters();
            object[] args = null;
            if (parameters.Length > 0)
            {
                var type = parameters[0].ParameterType;
                args = new[] { value ?? (type.IsValueType ? Activator.CreateInstance(type) : null) };
            }
            var result = method.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
            if (methodName == "Start" && result is IEnumerator routine) StartCoroutine(routine);
            return result;
        }

        // Runs the coroutine to its first yield now.
        internal static void StartCoroutine(IEnumerator routine)
        {
            var r = new Routine { routine = routine };
            routines.Add(r);
            Resume(r);
        }

        static void Resume(Routine r)
        {
            if (!r.routine.MoveNext())
            {
                routines.Remove(r);
                return;
            }
            var wait = r.routine.Current as WaitForSeconds;
            // Any yield other than WaitForSeconds resumes one frame later here, a WWW or a nested
            // coroutine included, where Unity waits until the download or the inner coroutine
            // ends.
            r.due = frame + (wait == null ? 1 : Frames(wait.seconds));
        }

        internal static void InvokeRepeating(MonoBehaviour owner, string methodName, float time, float repeatRate)
        {
            invokes.Add(new Routine { owner = owner, method = methodName, due = frame + Frames(time), every = Frames(repeatRate) });
        }

        public static int Frames(float seconds)
        {
            return Math.Max(1, (int)Math.Round(seconds / frameTime));
        }
    }
}
