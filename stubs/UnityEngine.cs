// A stand-in for the Unity engine, not the engine: only the members that src/Assets calls, and
// the few that the host (example/, tests/) needs to lay out a scene and run its frames.
// No physics, rendering or sound output: the host says when two things touch.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class SerializeField : Attribute { }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
    }

    public class Object
    {
        public string name;
        /// <summary>
        /// Removes a GameObject at once, whereas Unity destroys at the end of the frame; a
        /// component passed here stays, unlike Unity, which removes it.
        /// </summary>
        public static void Destroy(Object obj) => Engine.objects.Remove(obj as GameObject);
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; }
        readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        /// <summary>
        /// Activating here calls no Awake, unlike Unity, which runs Awake for components added
        /// while inactive when the object first becomes active.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            if (activeSelf) Engine.Call(component, "Awake");
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public IEnumerable<T> GetComponents<T>() => components.OfType<T>().ToList();

        public void SendMessage(string methodName, object value)
        {
            foreach (var component in GetComponents<Component>()) Engine.Call(component, methodName, value);
        }

        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.activeSelf && o.name == name);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Transform : Component
    {
        public Vector2 position;
        readonly List<Transform> children = new List<Transform>();
        public void SetParent(Transform parent) => parent.children.Add(this);
        public Transform GetChild(int index) => children[index];
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;
        readonly List<(IEnumerator routine, double at)> waiting = new List<(IEnumerator, double)>();

        public void StartCoroutine(IEnumerator routine)
        {
            if (routine.MoveNext())
                waiting.Add((routine, Engine.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
        }

        internal void Resume()
        {
            // 1e-6: frame lengths added up drift by rounding
            foreach (var wait in waiting.Where(w => w.at <= Engine.time + 1e-6).ToList())
            {
                waiting.Remove(wait);
                StartCoroutine(wait.routine);
            }
        }
    }

    public class WaitForSeconds
    {
        public readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
    }

    public class Collision2D { }

    public class Sprite : Object { }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public static AudioClip lastPlayed;
        public void PlayOneShot(AudioClip clip) => lastPlayed = clip;
    }

    public static class Input
    {
        static bool pressed, down;
        public static Vector2 mousePosition;
        public static void PressMouseButton() => pressed = true;
        /// <summary>
        /// Only button 0 can report a press in this stub; Unity reports buttons 1 and 2 as well.
        /// </summary>
        public static bool GetMouseButtonDown(int button) => button == 0 && down;
        internal static void NextFrame() { down = pressed; pressed = false; }
    }

    public static class Screen
    {
        public static int width, height;
    }

    public static class Cursor
    {
        public static bool visible = true;
    }

    public static class Application
    {
        public static event Action quitting;
        /// <summary>
        /// Raises quitting and the process goes on, unlike a Unity player, which closes.
        /// </summary>
        public static void Quit() => quitting?.Invoke();
    }

    public static class Mathf
    {
        public static float Clamp(float value, float min, float max) => Math.Clamp(value, min, max);
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();
        public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
        public static int Range(int min, int max) => random.Next(min, max);
    }

    // The host's side: the objects of the scene, the game clock and the frame loop.
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static double time;

        internal static void Call(object target, string methodName, params object[] args) =>
            target.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(target, args);

        // Runs one frame: Start for new behaviours, then what touches in it, then Update, then waiting coroutines.
        public static void RunFrame(float seconds, Action touch = null)
        {
            time += seconds;
            Input.NextFrame();
            StartNew();
            touch?.Invoke();
            StartNew();
            foreach (var behaviour in Live()) Call(behaviour, "Update");
            foreach (var behaviour in Live()) behaviour.Resume();
        }

        static void StartNew()
        {
            foreach (var behaviour in Live().Where(b => !b.started))
            {
                behaviour.started = true;
                Call(behaviour, "Start");
            }
        }

        static List<MonoBehaviour> Live() =>
            objects.Where(o => o.activeSelf).SelectMany(o => o.GetComponents<MonoBehaviour>()).Where(b => b.enabled).ToList();
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
        public int buildIndex;
    }

    public static class SceneManager
    {
        static readonly string[] scenes = { "Start Menu", "Level 1", "Level 2", "Level 3", "Win Screen", "Lose Screen" };
        static Scene active;
        public static event Action<Scene> sceneLoaded;

        public static Scene GetActiveScene() => active;

        public static void LoadScene(string sceneName) => LoadScene(Array.IndexOf(scenes, sceneName));

        public static void LoadScene(int sceneBuildIndex)
        {
            if (sceneBuildIndex < 0 || sceneBuildIndex >= scenes.Length) return; // not in the build: Unity only logs it
            // The new scene replaces the objects within the call, whereas Unity finishes LoadScene
            // in the next frame.
            Engine.objects.Clear();
            active = new Scene { name = scenes[sceneBuildIndex], buildIndex = sceneBuildIndex };
            sceneLoaded?.Invoke(active);
        }
    }
}

namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.Component
    {
        public string text = "";
    }
}
