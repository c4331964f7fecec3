/*
 * Stand-in for the Unity engine: the host's part of the player loop, not Unity API. It steps
 * frames, sends the engine's messages by name, moves rigidbodies by their velocity, delivers the
 * contacts that the host names, loads scenes and resets the world. Nothing is drawn or heard.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public enum ContactPhase { Enter, Stay, Exit }

    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static string pendingLevel;

        /// <summary>Raised after each scene load with the scene's name, so that the host can build its objects.</summary>
        public static event Action<string> SceneLoaded;

        public static void Frame(float deltaTime)
        {
            Time.Advance(deltaTime);
            Send("Start", b => !b.started, b => b.started = true);
            if (Time.timeScale > 0)
            {
                // FixedUpdate runs exactly once per frame whatever deltaTime is, unlike Unity,
                // which runs it on a fixed timestep and so zero or several times per frame.
                Send("FixedUpdate");
                foreach (GameObject go in objects.ToArray())
                {
                    Rigidbody body = go.GetComponent<Rigidbody>();
                    // Bodies only drift by their velocity, with no gravity and no collision
                    // response, unlike Unity's physics; contacts arrive only through Collide and
                    // Trigger.
                    if (body != null && !body.isKinematic && go.activeInHierarchy) go.transform.position += body.velocity * Time.deltaTime;
                }
            }
            Send("Update");
            Send("OnGUI");
            Input.EndFrame();
            if (pendingLevel != null) LoadLevel();
        }

        public static void Frames(int count, float deltaTime)
        {
            for (int i = 0; i < count; i++) Frame(deltaTime);
        }

        public static void Press(KeyCode key) { Input.keys.Add(key); }
        public static void Release(KeyCode key) { Input.keys.Remove(key); }
        public static void SetMouse(Vector3 position, bool leftButton) { Input.mousePosition = position; Input.mouseButton = leftButton; }
        public static void SetTouches(params Touch[] touches) { Input.touches = touches; }
        public static void SetAcceleration(Vector3 acceleration) { Input.acceleration = acceleration; }
        public static void SetScreen(int width, int height) { Screen.width = width; Screen.height = height; }

        /// <summary>Delivers a collision between two objects to both, each told of the other.</summary>
        public static void Collide(GameObject a, GameObject b, ContactPhase phase)
        {
            string message = phase == ContactPhase.Exit ? "OnCollisionExit" : phase == ContactPhase.Enter ? "OnCollisionEnter" : "OnCollisionStay";
            Send(a, message, new Collision(b));
            Send(b, message, new Collision(a));
        }

        /// <summary>Delivers a trigger contact between two objects to both, each told of the other's collider.</summary>
        public static void Trigger(GameObject a, GameObject b, ContactPhase phase)
        {
            string message = "OnTrigger" + phase;
            Send(a, message, b.GetComponent<Collider>());
            Send(b, message, a.GetComponent<Collider>());
        }

        /// <summary>Destroys every object, persistent ones too, and clears time, input and the loaded scene.</summary>
        public static void Reset()
        {
            foreach (GameObject go in objects.ToArray()) Destroy(go);
            Time.Reset();
            Input.Reset();
            Screen.width = 1920;
            Screen.height = 1080;
            Application.loadedLevelName = "";
            pendingLevel = null;
        }

        private static void LoadLevel()
        {
            string level = pendingLevel;
            pendingLevel = null;
            foreach (GameObject go in objects.ToArray()) if (!go.persistent) Destroy(go);
            Application.loadedLevelName = level;
            Time.timeSinceLevelLoad = 0;
            if (SceneLoaded != null) SceneLoaded(level);
        }

        internal static void Destroy(Object obj)
        {
            if (obj == null) return;
            GameObject go = obj as GameObject;
            if (go == null)
            {
                Component component = (Component)obj;
                if (component is MonoBehaviour && ((MonoBehaviour)component).awoken) Invoke((MonoBehaviour)component, "OnDestroy");
                component.destroyed = true;
                component.gameObject.components.Remove(component);
                return;
            }
            foreach (Transform child in go.transform.children.ToArray()) Destroy(child.gameObject);
            foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().Where(b => b.awoken).ToArray()) Invoke(b, "OnDestroy");
            foreach (Component c in go.components) c.destroyed = true;
            go.destroyed = true;
            objects.Remove(go);
        }

        internal static void Awake(MonoBehaviour behaviour)
        {
            if (behaviour == null || behaviour.awoken) return;
            behaviour.awoken = true;
            Invoke(behaviour, "Awake");
        }

        private static void Send(string message, Func<MonoBehaviour, bool> filter = null, Action<MonoBehaviour> before = null)
        {
            foreach (GameObject go in objects.ToArray())
            {
                foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToArray())
                {
                    if (b.destroyed || !b.isActiveAndEnabled || (filter != null && !filter(b))) continue;
                    if (before != null) before(b);
                    Invoke(b, message);
                }
            }
        }

        private static void Send(GameObject go, string message, object argument)
        {
            foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToArray())
            {
                // Disabled behaviours are skipped, unlike Unity, which also sends collision and
                // trigger messages to disabled MonoBehaviours.
                if (!b.destroyed && b.isActiveAndEnabled) Invoke(b, message, argument);
            }
        }

        private static readonly Dictionary<Tuple<Type, string>, MethodInfo> methods = new Dictionary<Tuple<Type, string>, MethodInfo>();

        private static void Invoke(MonoBehaviour target, string message, params object[] arguments)
        {
            Tuple<Type, string> key = Tuple.Create(target.GetType(), message);
            MethodInfo method;
            if (!methods.TryGetValue(key, out method))
            {
                for (Type type = key.Item1; method == null && type != typeof(MonoBehaviour); type = type.BaseType)
                {
                    // A method matches only if its parameter count equals the argument count, so
                    // an OnCollisionEnter declared without the Collision parameter is never
                    // called, unlike Unity, which allows leaving it out.
                    method = type.GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == message && m.GetParameters().Length == arguments.Length);
                }
                methods[key] = method;
            }
            if (method == null) return;
            try
            {
                method.Invoke(target, arguments);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException);
            }
        }
    }
}
