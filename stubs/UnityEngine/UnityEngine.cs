// A stand-in for the Unity engine, which can't run here: the members that the scripts in
// src/Assets/C_ call and, in Engine, the little that Unity does to run them.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        /// <summary>
        /// Unity names the copy with a "(Clone)" suffix and applies the rotation; this stub keeps
        /// the original's name and ignores the rotation.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            GameObject copy = new GameObject(original.name);
            copy.tag = original.tag;
            copy.transform.position = position;
            foreach (Component component in original.components)
            {
                Component clone = (Component)component.MemberwiseClone();
                clone.gameObject = copy;
                copy.components.Add(clone);
            }
            Engine.Send(copy, "Awake");
            return copy;
        }

        /// <summary>
        /// Unity's Destroy also takes components; here the cast allows only a GameObject.
        /// </summary>
        public static void Destroy(Object obj) => Engine.destroyed.Add((GameObject)obj);
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;

        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class MonoBehaviour : Component
    {
    }

    public class Collider : Component
    {
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Transform parent;

        public Transform Find(string n) => Engine.objects.FirstOrDefault(o => o.transform.parent == this && o.name == n)?.transform;
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public Transform transform;
        public bool activeSelf = true;
        internal bool started;
        internal List<Component> components = new();

        // Like Unity's, a new object stands in the open scene.
        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            Engine.objects.Add(this);
        }

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// Unity also runs OnEnable or OnDisable, and Awake on first activation; this stub only
        /// sets the flag.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        /// <summary>
        /// Unity calls Awake on an active object's new component at once; this stub sends nothing,
        /// so scripts added in Build get Awake from Engine.Load.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }
    }

    /// <summary>
    /// Unity's Vector3 == allows a tiny difference; this record compares exactly.
    /// </summary>
    public record struct Vector3(float x, float y, float z)
    {
        public static Vector3 forward = new Vector3(0, 0, 1), back = new Vector3(0, 0, -1);
        public static Vector3 right = new Vector3(1, 0, 0), left = new Vector3(-1, 0, 0);

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
    }

    public struct Quaternion
    {
        public static Quaternion identity;
    }

    public enum KeyCode
    {
        UpArrow, DownArrow, RightArrow, LeftArrow, W, A, S, D
    }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key) => Engine.keys.Contains(key);
    }

    public static class Time
    {
        public static float deltaTime, timeScale = 1;
    }

    public static class Random
    {
        static System.Random random = new();

        public static int Range(int min, int max) => random.Next(min, max);
    }

    /// <summary>
    /// Unity writes PlayerPrefs to disk; these keys live in memory only and are lost when the
    /// process ends.
    /// </summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, float> keys = new();

        public static bool HasKey(string key) => keys.ContainsKey(key);
        public static void SetFloat(string key, float value) => keys[key] = value;
        public static float GetFloat(string key) => keys.GetValueOrDefault(key);
        public static void SetInt(string key, int value) => keys[key] = value;
        public static int GetInt(string key) => (int)keys.GetValueOrDefault(key);
    }

    // What Unity does: the open scene, built by the start's build; its frames of 0.1 s; keys; contacts.
    public static class Engine
    {
        public static Action<string> build;
        public static string scene;
        public static List<GameObject> objects = new();
        public static HashSet<KeyCode> keys = new();
        internal static string next;
        internal static List<GameObject> destroyed = new();
        static HashSet<(GameObject, GameObject)> contacts = new();

        public static void Load(string name)
        {
            scene = name;
            objects = new List<GameObject>();
            contacts.Clear();
            build(name);
            objects.Where(o => o.activeInHierarchy).ToList().ForEach(o => Send(o, "Awake"));
        }

        public static void Frame()
        {
            Time.deltaTime = 0.1f * Time.timeScale;
            List<GameObject> live = objects.Where(o => o.activeInHierarchy).ToList();
            foreach (GameObject o in live.Where(o => !o.started))
            {
                o.started = true;
                Send(o, "Start");
            }
            live.ForEach(o => Send(o, "Update"));
            // OnTriggerEnter once for each meeting of two colliders on one cell.
            List<GameObject> solid = objects.Where(o => o.activeInHierarchy && o.GetComponent<Collider>() != null).ToList();
            HashSet<(GameObject, GameObject)> now = (from a in solid from b in solid
                where a != b && a.transform.position == b.transform.position select (a, b)).ToHashSet();
            foreach ((GameObject a, GameObject b) in now.Except(contacts).ToList())
            {
                Send(a, "OnTriggerEnter", b.GetComponent<Collider>());
            }
            contacts = now;
            keys.Clear();
            objects.RemoveAll(destroyed.Contains);
            destroyed.Clear();
            if (next != null)
            {
                Load(next);
                next = null;
            }
        }

        // Private methods too: Unity finds them by name.
        internal static void Send(GameObject o, string message, params object[] args)
        {
            foreach (MonoBehaviour script in o.components.OfType<MonoBehaviour>().ToList())
            {
                script.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(script, args);
            }
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text;
    }

    public class Slider : MonoBehaviour
    {
        public float value;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        static string[] scenes = { "1MainMenu", "2InGame", "3YouLose" };

        public static void LoadScene(int sceneBuildIndex) => LoadScene(scenes[sceneBuildIndex]);

        /// <summary>
        /// Plays the game through Program.Start and Program.Command as a user would, then checks
        /// the printed screens, Engine.objects and PlayerPrefs. Head and Count read the board that
        /// ends every in-game screen. Play starts a fresh game at a chosen difficulty. Circle keeps
        /// the snake going round a small square so time passes in play. Several tests move a live
        /// object of a given tag onto or off the snake's path to force or avoid a meeting.
        /// </summary>
        public static void LoadScene(string sceneName) => Engine.next = sceneName;
    }
}
