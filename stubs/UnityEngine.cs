// Stands in for Unity's UnityEngine, which no registry serves: only the members that the game's scripts
// call, and the few that the example needs to do Unity's part (keys held, simulated time, what was played).
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name { get; set; }
    }

    public class GameObject : Object
    {
        private readonly List<Component> components = new List<Component>();

        public bool activeSelf { get; private set; } = true;

        public GameObject(string name) { this.name = name; }

        /// <summary>
        /// Only flips the flag, unlike Unity, where an inactive object also stops receiving Update.
        /// </summary>
        public void SetActive(bool value) { activeSelf = value; }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() { return GetComponents<T>().FirstOrDefault(); }

        public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }

        // Calls the method of that name, private ones included, on every script of the object.
        public void SendMessage(string methodName, object value = null)
        {
            foreach (var script in GetComponents<MonoBehaviour>())
            {
                var method = script.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                // A method no script has is skipped silently, unlike Unity's SendMessage, which by
                // default logs an error when nothing receives it.
                method?.Invoke(script, method.GetParameters().Length == 0 ? null : new[] { value });
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
    }

    public class MonoBehaviour : Component
    {
        private readonly List<(IEnumerator routine, float due)> coroutines = new List<(IEnumerator, float)>();

        // Runs to the first yield at once; a WaitForSeconds resumes it once that much simulated time has passed.
        public void StartCoroutine(IEnumerator routine)
        {
            // A yield of null is due at once, so a coroutine started in Update resumes in that
            // frame's ResumeCoroutines, unlike Unity, which waits for the next frame.
            if (routine.MoveNext())
                coroutines.Add((routine, Time.time + (routine.Current is WaitForSeconds wait ? wait.seconds : 0)));
        }

        public void ResumeCoroutines()
        {
            foreach (var coroutine in coroutines.ToArray())
            {
                if (Time.time < coroutine.due) continue;
                coroutines.Remove(coroutine);
                StartCoroutine(coroutine.routine);
            }
        }
    }

    public class WaitForSeconds
    {
        public readonly float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public static class Time
    {
        // Simulated seconds, moved on by the host at each frame.
        public static float time { get; set; }
    }

    public enum KeyCode { LeftArrow, RightArrow, UpArrow, DownArrow, Space, Keypad0, KeypadEnter, KeypadPeriod, RightControl, Q, D, Z, S, R, P }

    public static class Input
    {
        private static HashSet<KeyCode> held = new HashSet<KeyCode>();
        private static HashSet<KeyCode> down = new HashSet<KeyCode>();

        // The host sets the keys held in each frame; a key is down in the first frame it is held.
        public static void SetKeys(IEnumerable<KeyCode> keys)
        {
            down = new HashSet<KeyCode>(keys.Except(held));
            held = new HashSet<KeyCode>(keys);
        }

        public static bool GetKey(KeyCode key) { return held.Contains(key); }

        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }

        public static bool anyKeyDown => down.Count > 0;
    }

    public record struct Vector3(float x, float y, float z)
    {
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
    }

    public record struct Color(float r, float g, float b, float a)
    {
        public static Color grey => new Color(0.5f, 0.5f, 0.5f, 1);
        public static Color white => new Color(1, 1, 1, 1);
    }

    public class Rigidbody2D : Component
    {
        public Vector3 velocity;
    }

    public class Animator : Component
    {
        public string state { get; private set; }

        public void Play(string stateName) { state = stateName; }
    }

    public class Sprite : Object { }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class AudioClip : Object { }

    public class AudioSource : Component
    {
        public AudioClip clip;
        public AudioClip played { get; private set; }

        public void Play() { played = clip; }
    }

    public class Collider2D : Component { }

    public class BoxCollider2D : Collider2D { }

    public static class Physics2D
    {
        private static readonly HashSet<(Collider2D, Collider2D)> ignored = new HashSet<(Collider2D, Collider2D)>();

        /// <summary>
        /// Always ignores, unlike Unity, whose optional third argument can restore collisions.
        /// </summary>
        public static void IgnoreCollision(Collider2D collider1, Collider2D collider2)
        {
            ignored.Add((collider1, collider2));
            ignored.Add((collider2, collider1));
        }

        public static bool GetIgnoreCollision(Collider2D collider1, Collider2D collider2) { return ignored.Contains((collider1, collider2)); }
    }

    public static class Random
    {
        private static readonly System.Random source = new System.Random();

        // max excluded
        public static int Range(int min, int max) { return source.Next(min, max); }
    }

    public static class Debug
    {
        public static void Log(object message) { System.Console.WriteLine(message); }
    }

    public static class Application
    {
        public static event System.Action quitting;

        /// <summary>
        /// Only raises quitting, unlike Unity, which then also closes a built player.
        /// </summary>
        public static void Quit() { quitting?.Invoke(); }
    }
}
