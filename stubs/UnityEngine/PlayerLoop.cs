// A stand-in for the Unity engine: the player loop, messages, coroutines, time, input and the
// plain editor and application calls, written from what src/ calls.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Runs frames in Unity's order. The host (example/ or a test) calls RunFrame once a frame.
    /// </summary>
    public static class PlayerLoop
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<GameObject> doomed = new List<GameObject>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly List<Routine> repeats = new List<Routine>();
        static readonly Dictionary<(System.Type, string), MethodInfo> methods = new Dictionary<(System.Type, string), MethodInfo>();
        /// <summary>The frame running now, or the last one run when called between frames.</summary>
        static int frame;

        /// <summary>Seconds of play so far: one step of 0.02 s a frame.</summary>
        internal static double now => frame * 0.02;

        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator steps;
            public string method;
            public float repeatRate;
            public int frame;
            public double time;
        }

        public static void RunFrame()
        {
            frame++;
            Each("Start");
            Each("FixedUpdate");
            Physics2D.Step();
            Physics.Step();
            Each("Update");
            foreach (var repeat in repeats.ToList())
            {
                if (repeat.owner.gameObject.destroyed)
                {
                    repeats.Remove(repeat);
                }
                else if (now >= repeat.time - 1e-9)
                {
                    repeat.time += repeat.repeatRate;
                    Call(repeat.owner, repeat.method, null);
                }
            }
            foreach (var routine in routines.ToList())
            {
                // Only a destroyed owner ends a coroutine here. Unity also stops a script's
                // coroutines when its GameObject is deactivated.
                if (routine.owner.gameObject.destroyed || (frame >= routine.frame && now >= routine.time - 1e-9 && !Advance(routine)))
                {
                    routines.Remove(routine);
                }
            }
            Each("LateUpdate");
            foreach (var gameObject in doomed.ToList())
            {
                Remove(gameObject);
            }
            doomed.Clear();
            Input.EndFrame();
        }

        static void Each(string message)
        {
            bool starting = message == "Start";
            var scripts = objects.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
            foreach (var script in scripts)
            {
                // Start once, before the script's first other message.
                if (!script.gameObject.activeInHierarchy || script.started == starting)
                {
                    continue;
                }
                script.started = true;
                Call(script, message, null);
            }
        }

        /// <summary>
        /// No OnDisable or OnDestroy message is sent here, while Unity calls OnDestroy on each
        /// destroyed script.
        /// </summary>
        static void Remove(GameObject gameObject)
        {
            foreach (var child in gameObject.transform.children.ToList())
            {
                Remove(child.gameObject);
            }
            gameObject.destroyed = true;
            gameObject.transform.parent?.children.Remove(gameObject.transform);
            objects.Remove(gameObject);
        }

        /// <summary>Destroys every object of the scene at once, for SceneManager.LoadScene.</summary>
        internal static void Clear()
        {
            foreach (var gameObject in objects)
            {
                gameObject.destroyed = true;
            }
            objects.Clear();
            doomed.Clear();
            routines.Clear();
            repeats.Clear();
            Physics2D.Clear();
        }

        /// <summary>Calls the message method of that name, public or private, of the most derived class that declares it.</summary>
        static bool Call(MonoBehaviour script, string name, object value)
        {
            var key = (script.GetType(), name);
            if (!methods.TryGetValue(key, out var method))
            {
                for (var type = script.GetType(); method == null && type != typeof(MonoBehaviour); type = type.BaseType)
                {
                    method = type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == name);
                }
                methods[key] = method;
            }
            if (method == null)
            {
                return false;
            }
            var arguments = method.GetParameters().Length == 0 ? null : new[] { value };
            // As in Unity, an exception in one script is logged and the frame goes on.
            try
            {
                method.Invoke(script, BindingFlags.DoNotWrapExceptions, null, arguments, null);
            }
            catch (System.Exception e)
            {
                System.Console.Error.WriteLine(e);
            }
            return true;
        }

        internal static void Send(GameObject gameObject, string name, object value, SendMessageOptions options)
        {
            bool received = false;
            foreach (var script in gameObject.components.OfType<MonoBehaviour>().ToList())
            {
                received |= Call(script, name, value);
            }
            if (!received && options == SendMessageOptions.RequireReceiver)
            {
                System.Console.Error.WriteLine("SendMessage " + name + " has no receiver on " + gameObject.name + "!");
            }
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator steps)
        {
            var routine = new Routine { owner = owner, steps = steps };
            if (Advance(routine))
            {
                routines.Add(routine);
            }
        }

        /// <summary>Runs a coroutine to its next yield; false once it has ended.</summary>
        static bool Advance(Routine routine)
        {
            try
            {
                if (!routine.steps.MoveNext())
                {
                    return false;
                }
            }
            catch (System.Exception e)
            {
                System.Console.Error.WriteLine(e);
                return false;
            }
            routine.frame = frame + 1;
            // Any yield other than WaitForSeconds resumes on the next frame here. In Unity a
            // yielded Coroutine is waited on until it ends, and WaitForFixedUpdate and
            // WaitForEndOfFrame resume at their own points.
            routine.time = routine.steps.Current is WaitForSeconds wait ? now + wait.seconds : 0;
            return true;
        }

        internal static void InvokeRepeating(MonoBehaviour owner, string method, float time, float repeatRate)
        {
            repeats.Add(new Routine { owner = owner, method = method, time = now + time, repeatRate = repeatRate });
        }
    }

    /// <summary>
    /// deltaTime is fixed at 0.02 here. In Unity it is the measured frame time in Update and the
    /// fixed step in FixedUpdate.
    /// </summary>
    public static class Time
    {
        /// <summary>One fixed step, in Update and FixedUpdate alike.</summary>
        public static float deltaTime => 0.02f;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    /// <summary>
    /// Held axes, buttons, keys ("Space"), mouse buttons ("Mouse0") and the mouse are set by the host;
    /// the down and up edges come from the change against the frame before.
    /// </summary>
    public static class Input
    {
        static Dictionary<string, float> held = new Dictionary<string, float>();
        static Dictionary<string, float> before = new Dictionary<string, float>();

        public static Vector3 mousePosition { get; set; }

        public static void Set(string name, float value = 1)
        {
            held[name] = value;
        }

        public static void ReleaseAll()
        {
            held.Clear();
        }

        internal static void EndFrame()
        {
            before = new Dictionary<string, float>(held);
        }

        static bool Held(Dictionary<string, float> state, string name)
        {
            return state.TryGetValue(name, out var value) && value != 0;
        }

        public static float GetAxisRaw(string axisName)
        {
            return held.TryGetValue(axisName, out var value) ? value : 0;
        }

        public static bool GetButton(string buttonName)
        {
            return Held(held, buttonName);
        }

        public static bool GetButtonUp(string buttonName)
        {
            return !Held(held, buttonName) && Held(before, buttonName);
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return Held(held, key.ToString()) && !Held(before, key.ToString());
        }

        public static bool GetMouseButtonDown(int button)
        {
            return Held(held, "Mouse" + button) && !Held(before, "Mouse" + button);
        }

        public static bool GetMouseButtonUp(int button)
        {
            return !Held(held, "Mouse" + button) && Held(before, "Mouse" + button);
        }
    }

    public static class Application
    {
        public static bool isPlaying { get; private set; } = true;

        /// <summary>
        /// Quit here only sets isPlaying false and play goes on. In a Unity player it closes the
        /// application, and isPlaying has no setter.
        /// </summary>
        public static void Quit()
        {
            isPlaying = false;
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            System.Console.WriteLine(message);
        }

        /// <summary>
        /// Draws nothing in this stub, while Unity's DrawRay draws a line in the Scene view.
        /// </summary>
        public static void DrawRay(Vector3 start, Vector3 dir)
        {
        }
    }

    /// <summary>Each draw writes a line saying what would be drawn.</summary>
    public static class Gizmos
    {
        public static Color color { get; set; }

        public static void DrawLine(Vector3 from, Vector3 to)
        {
            System.Console.WriteLine("Gizmos.DrawLine from " + from + " to " + to + " in " + color);
        }

        public static void DrawWireSphere(Vector3 center, float radius)
        {
            System.Console.WriteLine("Gizmos.DrawWireSphere at " + center + " radius " + radius + " in " + color);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        static readonly Dictionary<string, System.Action> scenes = new Dictionary<string, System.Action>();

        /// <summary>The host registers how each scene is built.</summary>
        public static void Register(string sceneName, System.Action build)
        {
            scenes[sceneName] = build;
        }

        public static void LoadScene(string sceneName)
        {
            if (!scenes.TryGetValue(sceneName, out var build))
            {
                throw new System.ArgumentException("No scene is registered as " + sceneName);
            }
            // The old scene is cleared and the new one built at once, while Unity completes the
            // load in the next frame.
            PlayerLoop.Clear();
            build();
        }
    }
}
