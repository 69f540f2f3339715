// Stand-in for the Unity engine, not the engine itself: the host's side and the engine's static
// state. The host lists the scene builders by build index, keeps prefabs out of the scene, sets the
// screen, pointer and touches, and plays frames with Engine.Frame.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>
        /// The build settings: the builder of each scene, by build index.
        /// </summary>
        public static readonly List<System.Action> scenes = new List<System.Action>();
        /// <summary>
        /// Every live scene object; prefabs are not among them.
        /// </summary>
        public static readonly List<GameObject> live = new List<GameObject>();
        internal static int activeScene;
        internal static int sceneToLoad = -1;
        static readonly List<(MonoBehaviour owner, IEnumerator routine, float until)> coroutines = new List<(MonoBehaviour, IEnumerator, float)>();
        static HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();
        public const float step = 0.02f;

        /// <summary>
        /// Takes the object and its children out of the scene, to be handed to Instantiate as an asset.
        /// </summary>
        public static GameObject Prefab(GameObject root)
        {
            live.Remove(root);
            foreach (Transform child in root.transform.children) Prefab(child.gameObject);
            return root;
        }

        /// <summary>
        /// Plays one frame: Awake, Start, FixedUpdate, the contacts, Update, the coroutines, then a
        /// scene load that was asked for; then the time moves on by one step.
        /// </summary>
        public static void Frame()
        {
            Send(0, "Awake");
            Send(1, "Start");
            Send(2, "FixedUpdate");
            Collisions();
            Send(2, "Update");
            foreach (var coroutine in coroutines.ToList())
            {
                // A coroutine stops with its object.
                bool running = coroutine.owner && coroutine.owner.gameObject.activeInHierarchy;
                if (running && Time.time < coroutine.until) continue;
                coroutines.Remove(coroutine);
                if (running) Resume(coroutine.owner, coroutine.routine);
            }
            if (sceneToLoad >= 0) Load();
            Time.time += step;
        }

        /// <summary>
        /// Empties the scene, the build settings and every kept value, as at a new start.
        /// </summary>
        public static void Reset()
        {
            live.Clear();
            scenes.Clear();
            coroutines.Clear();
            contacts.Clear();
            PlayerPrefs.values.Clear();
            activeScene = 0;
            sceneToLoad = -1;
            Time.time = 0;
            Input.touches = new Touch[0];
            Input.mouseButtons = new bool[3];
            Physics2D.gravity = new Vector2(0, -9.81f);
        }

        internal static List<T> Components<T>() where T : Component
        {
            return live.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().ToList();
        }

        // Awake goes to every new behaviour; the other messages only to enabled ones.
        static void Send(int stage, string message)
        {
            foreach (MonoBehaviour behaviour in Components<MonoBehaviour>().Where(b => b.stage == stage))
            {
                if (!behaviour || !behaviour.gameObject.activeInHierarchy || (stage > 0 && !behaviour.enabled)) continue;
                if (stage < 2) behaviour.stage++;
                behaviour.Send(message);
            }
        }

        // Two colliders that begin to overlap, one of them with a Rigidbody2D, tell each other.
        static void Collisions()
        {
            List<Collider2D> colliders = Physics2D.Colliders();
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    if (!(a.GetComponent<Rigidbody2D>() || b.GetComponent<Rigidbody2D>()) || !a.bounds.Intersects(b.bounds)) continue;
                    now.Add((a, b));
                    if (contacts.Contains((a, b))) continue;
                    Collide(a, b);
                    Collide(b, a);
                }
            }
            contacts = now;
        }

        static void Collide(Collider2D self, Collider2D other)
        {
            foreach (MonoBehaviour behaviour in self.gameObject.components.OfType<MonoBehaviour>().ToList())
            {
                if (behaviour && behaviour.stage == 2) behaviour.Send("OnCollisionEnter2D", new Collision2D { transform = other.transform });
            }
        }

        internal static void Resume(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine.MoveNext())
            {
                coroutines.Add((owner, routine, Time.time + (routine.Current is WaitForSeconds wait ? wait.seconds : 0)));
            }
        }

        // Every root not kept by DontDestroyOnLoad goes, then the scene's builder runs.
        static void Load()
        {
            foreach (GameObject gameObject in live.ToList())
            {
                if (gameObject.transform.parent == null && !gameObject.kept) Object.Destroy(gameObject);
            }
            activeScene = sceneToLoad;
            sceneToLoad = -1;
            scenes[activeScene]();
        }
    }

    public static class PlayerPrefs
    {
        internal static readonly Dictionary<string, int> values = new Dictionary<string, int>();
        public static int GetInt(string key) { return values.TryGetValue(key, out int value) ? value : 0; }
        public static void SetInt(string key, int value) { values[key] = value; }
    }

    public static class Application
    {
        // There is no browser here: the address goes to the console.
        public static void OpenURL(string url) { System.Console.WriteLine("OpenURL " + url); }
    }

    public static class Time
    {
        public static float time;
    }

    public static class Screen
    {
        public static int width = 1920;
        public static int height = 1080;
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public int fingerId;
        public Vector2 position;
        public TouchPhase phase;
    }

    /// <summary>
    /// The host sets the touches, the pointer and the held buttons.
    /// </summary>
    public static class Input
    {
        public static Touch[] touches = new Touch[0];
        public static Vector3 mousePosition;
        public static bool[] mouseButtons = new bool[3];
        public static int touchCount { get { return touches.Length; } }
        public static Touch GetTouch(int index) { return touches[index]; }
        public static bool GetMouseButton(int button) { return mouseButtons[button]; }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex;
    }

    /// <summary>
    /// A load asked for happens at the end of the frame.
    /// </summary>
    public static class SceneManager
    {
        public static Scene GetActiveScene() { return new Scene { buildIndex = Engine.activeScene }; }
        public static void LoadScene(int sceneBuildIndex) { Engine.sceneToLoad = sceneBuildIndex; }
        public static void LoadSceneAsync(int sceneBuildIndex) { LoadScene(sceneBuildIndex); }
    }
}
