// A plain stand-in for the Unity engine: the frame loop, time, input, camera, scenes, and the components the scripts
// only hold (Animator, SpriteRenderer, ParticleSystem, TextMeshPro's TMP_Text). Nothing is drawn.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<(MonoBehaviour behaviour, string method, float time)> invokes = new List<(MonoBehaviour, string, float)>();
        internal static List<GameObject> destroying = new List<GameObject>();
        internal static bool inFrame;
        static readonly Dictionary<(System.Type, string), MethodInfo> methods = new Dictionary<(System.Type, string), MethodInfo>();

        // Runs one frame: Start where due, FixedUpdate, the physics step, Update, then Destroys, due Invokes and a scene load.
        public static void Step()
        {
            inFrame = true;
            Time.time += Time.deltaTime;
            Input.NextFrame();
            // Each Step runs FixedUpdate exactly once, before Update. Unity may run FixedUpdate
            // zero or several times per frame, and it also calls Awake, OnEnable and LateUpdate,
            // which Step does not send.
            Send("FixedUpdate");
            Physics2D.Step();
            Send("Update");
            foreach (var o in destroying.ToList())
            {
                Remove(o);
            }
            destroying.Clear();
            foreach (var due in invokes.Where(i => i.time <= Time.time + Time.deltaTime / 2).ToList())
            {
                invokes.Remove(due);
                if (due.behaviour)
                {
                    Call(due.behaviour, due.method);
                }
            }
            inFrame = false;
            Load();
        }

        internal static IEnumerable<T> Live<T>() => objects.SelectMany(o => o.components).OfType<T>();

        internal static void Send(GameObject target, string message, params object[] args)
        {
            foreach (var behaviour in target.components.OfType<MonoBehaviour>().ToList())
            {
                Call(behaviour, message, args);
            }
        }

        static void Send(string message)
        {
            foreach (var behaviour in Live<MonoBehaviour>().Where(b => !b.started).ToList())
            {
                behaviour.started = true;
                Call(behaviour, "Start");
            }
            foreach (var behaviour in Live<MonoBehaviour>().ToList())
            {
                Call(behaviour, message);
            }
        }

        static void Call(MonoBehaviour behaviour, string method, params object[] args)
        {
            var key = (behaviour.GetType(), method);
            if (!methods.TryGetValue(key, out var m))
            {
                methods[key] = m = key.Item1.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            }
            m?.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, args, null);
        }

        static void Remove(GameObject o)
        {
            o.destroyed = true;
            objects.Remove(o);
            foreach (var child in o.transform.children)
            {
                Remove(child.gameObject);
            }
        }

        internal static void Load()
        {
            if (SceneManager.pending is int index)
            {
                SceneManager.pending = null;
                objects.ForEach(o => o.destroyed = true);
                objects.Clear();
                invokes.Clear();
                destroying.Clear();
                Physics2D.contacts.Clear();
                SceneManager.active.buildIndex = index;
                SceneManager.building = true;
                SceneManager.builders[index]();
                SceneManager.building = false;
            }
        }
    }

    public static class Time
    {
        public static float time;
        /// <summary>
        /// Fixed at 0.02 in this stub, so Time.time grows by exactly 0.02 per Step, whereas Unity's
        /// deltaTime changes from frame to frame.
        /// </summary>
        public static float deltaTime => 0.02f;
    }

    public enum KeyCode
    {
        Space
    }

    public static class Input
    {
        // Set by the host each frame: the axes, the keys and buttons held ("space", "1", "Fire1"), the mouse as a screen point.
        public static Dictionary<string, float> axes = new Dictionary<string, float>();
        public static HashSet<string> held = new HashSet<string>();
        public static Vector3 mousePosition;
        static HashSet<string> last = new HashSet<string>(), down = new HashSet<string>();

        internal static void NextFrame()
        {
            down = held.Except(last).ToHashSet();
            last = held.ToHashSet();
        }

        /// <summary>
        /// Returns the raw held value, as GetAxisRaw does, whereas Unity's GetAxis smooths keyboard
        /// input over several frames.
        /// </summary>
        public static float GetAxis(string axisName) => axes.GetValueOrDefault(axisName);

        public static float GetAxisRaw(string axisName) => axes.GetValueOrDefault(axisName);

        public static bool GetButton(string buttonName) => held.Contains(buttonName);

        public static bool GetKeyDown(string name) => down.Contains(name);

        public static bool GetKeyDown(KeyCode key) => GetKeyDown(key.ToString().ToLower());
    }

    public class Camera : Component
    {
        public static Camera main => GameObject.FindWithTag("MainCamera")?.GetComponent<Camera>();

        // No screen: a screen point is measured in world units from the camera's centre.
        public Vector3 ScreenToWorldPoint(Vector3 position) => transform.position + position;
    }

    public class Animator : Component
    {
        readonly Dictionary<string, float> parameters = new Dictionary<string, float>();

        public void SetFloat(string name, float value) => parameters[name] = value;

        public void SetBool(string name, bool value) => parameters[name] = value ? 1 : 0;

        public float GetFloat(string name) => parameters.GetValueOrDefault(name);

        public bool GetBool(string name) => GetFloat(name) != 0;
    }

    public class Material
    {
        public Color color;
    }

    public class SpriteRenderer : Component
    {
        public int sortingOrder;
        Material ownMaterial;

        public Material material => ownMaterial ??= new Material();
    }

    public class ParticleSystem : Component
    {
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex;

        public GameObject[] GetRootGameObjects() => Engine.objects.Where(o => !o.transform.parent).ToArray();
    }

    public static class SceneManager
    {
        // The host adds the step that lays out each scene, by build index.
        public static readonly List<System.Action> builders = new List<System.Action>();
        internal static Scene active;
        internal static int? pending;
        internal static bool building;

        public static Scene GetActiveScene() => active;

        public static void LoadScene(int sceneBuildIndex)
        {
            pending = sceneBuildIndex;
            // Outside a frame, the scene loads at once; inside one, it loads at the end of Step.
            // Unity's LoadScene completes in the next frame in both cases.
            if (!Engine.inFrame)
            {
                Engine.Load();
            }
        }
    }
}

namespace TMPro
{
    public class TMP_Text : UnityEngine.Component
    {
        public string text;
    }
}
