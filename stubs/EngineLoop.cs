// Stand-in for Unity's player loop: the host calls Step for each frame. It runs Awake, Start, FixedUpdate
// (fixed 0.02 s steps), Update, then coroutines, and OnApplicationQuit on Quit. Clear drops every object so
// that a new scene starts clean. As in Unity, an exception in a script is printed and the frame goes on.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
    public static class EngineLoop
    {
        public const float fixedDeltaTime = 0.02f;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> routines = new List<Coroutine>();
        internal static string pendingScreenshot;

        static readonly Dictionary<(Type, string), MethodInfo> s_methods = new Dictionary<(Type, string), MethodInfo>();
        static double s_time;
        static double s_fixedTime;

        public static IReadOnlyList<GameObject> Objects { get { return objects; } }

        public static void Step(float seconds)
        {
            Time.frameCount++;
            foreach (MonoBehaviour b in Behaviours(false))
            {
                b.started = true;
                Send(b, "Start");
            }

            double end = s_time + seconds * Time.timeScale;
            // A long step runs every fixed step it covers, and Time.deltaTime gets the whole
            // scaled frame, with no cap; Unity limits both by Time.maximumDeltaTime.
            while (s_fixedTime + fixedDeltaTime <= end + 1e-9)
            {
                s_fixedTime += fixedDeltaTime;
                Time.time = (float)s_fixedTime;
                Time.deltaTime = fixedDeltaTime;
                foreach (MonoBehaviour b in Behaviours(true))
                    Send(b, "FixedUpdate");
            }

            Time.deltaTime = (float)(end - s_time);
            s_time = end;
            Time.time = (float)end;
            foreach (MonoBehaviour b in Behaviours(true))
                Send(b, "Update");

            foreach (Coroutine c in routines.ToArray())
            {
                if (c.stopped || !c.owner || !c.owner.gameObject.activeInHierarchy)
                    routines.Remove(c);
                else if (c.frame != Time.frameCount && s_time >= c.resumeAt)
                    Advance(c);
            }

            // Unity writes a screenshot at the end of the frame; no renderer runs here, so it is a blank image.
            if (pendingScreenshot != null)
            {
                File.WriteAllBytes(Path.Combine(Application.persistentDataPath, pendingScreenshot),
                    Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAAC0lEQVR4nGNgAAIAAAUAAXpeqz8AAAAASUVORK5CYII="));
                pendingScreenshot = null;
            }
        }

        public static void Quit()
        {
            foreach (GameObject go in objects.ToArray())
                if (go.activeInHierarchy)
                    foreach (Component c in go.components.ToArray())
                        if (c is MonoBehaviour b && b.awoken)
                            Send(b, "OnApplicationQuit");
            PlayerPrefs.Save();
        }

        /// <summary>Drops every object and resets time, input and the stand-ins' state, for a new scene.</summary>
        public static void Clear()
        {
            foreach (GameObject go in objects)
            {
                // Objects are only marked destroyed: no OnDisable or OnDestroy is sent, while
                // Unity's scene unload sends both.
                go.destroyed = true;
                foreach (Component c in go.components)
                    c.destroyed = true;
            }
            objects.Clear();
            routines.Clear();
            pendingScreenshot = null;
            s_time = s_fixedTime = 0;
            Time.time = Time.deltaTime = 0;
            Time.timeScale = 1;
            Time.frameCount = 0;
            Input.acceleration = Vector3.zero;
            Input.touches = new Touch[0];
            Input.keysDown.Clear();
            Advertisements.Advertisement.result = Advertisements.ShowResult.Finished;
            MobileNativeDialog.current = null;
            UniAndroidPermission.granted.Clear();
        }

        internal static void Awaken(GameObject root)
        {
            var tree = new List<GameObject>();
            Collect(root, tree);
            foreach (GameObject go in tree)
                foreach (Component c in go.components.ToArray())
                    if (c is MonoBehaviour b && go.activeInHierarchy)
                        Awaken(b);
        }

        internal static void Awaken(MonoBehaviour b)
        {
            if (b.awoken)
                return;
            b.awoken = true;
            Send(b, "Awake");
        }

        static void Collect(GameObject go, List<GameObject> tree)
        {
            tree.Add(go);
            foreach (Transform child in go.transform)
                Collect(child.gameObject, tree);
        }

        static List<MonoBehaviour> Behaviours(bool started)
        {
            var list = new List<MonoBehaviour>();
            foreach (GameObject go in objects.ToArray())
                if (go.activeInHierarchy)
                    foreach (Component c in go.components)
                        if (c is MonoBehaviour b && b.enabled && b.started == started)
                            list.Add(b);
            return list;
        }

        internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator routine, string name)
        {
            var c = new Coroutine { owner = owner, routine = routine, name = name };
            routines.Add(c);
            Advance(c);
            return c;
        }

        // A coroutine stopped from inside itself ends at the yield it has reached.
        static void Advance(Coroutine c)
        {
            c.frame = Time.frameCount;
            bool more;
            try
            {
                more = c.routine.MoveNext();
            }
            catch (Exception e)
            {
                Console.Error.WriteLine(e);
                more = false;
            }
            if (!more || c.stopped)
                routines.Remove(c);
            else
                c.resumeAt = c.routine.Current is WaitForSeconds wait ? s_time + wait.seconds : 0;
        }

        internal static MethodInfo FindMethod(Type type, string name)
        {
            if (s_methods.TryGetValue((type, name), out MethodInfo found))
                return found;
            for (Type t = type; found == null && t != typeof(MonoBehaviour); t = t.BaseType)
                found = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
            return s_methods[(type, name)] = found;
        }

        static void Send(MonoBehaviour b, string message)
        {
            MethodInfo m = FindMethod(b.GetType(), message);
            if (m == null)
                return;
            try
            {
                // A message method that returns IEnumerator, such as an IEnumerator Start, is
                // called but its body never runs, since an iterator does nothing until enumerated;
                // Unity runs it as a coroutine.
                m.Invoke(b, null);
            }
            catch (TargetInvocationException e)
            {
                Console.Error.WriteLine(e.InnerException);
            }
        }
    }
}
