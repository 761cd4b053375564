// A plain stand-in for the Unity engine's keyboard and loop: the example says which keys are
// held and runs the fixed steps.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public enum KeyCode { Space, M, UpArrow, DownArrow, LeftArrow, RightArrow, W, A, S, D }

    public static class Input
    {
        /// <summary>The keys held down, set by whoever plays.</summary>
        public static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();

        public static bool GetKey(KeyCode key) => held.Contains(key);
    }

    /// <summary>
    /// Calls the behaviours' messages as the engine does, private ones too: Awake then Start once,
    /// then each fixed step FixedUpdate, OnTriggerEnter2D for trigger pairs that began to
    /// overlap, and Update.
    /// </summary>
    public static class EngineLoop
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        static HashSet<(BoxCollider2D, BoxCollider2D)> touching = new HashSet<(BoxCollider2D, BoxCollider2D)>();
        static bool started;

        /// <summary>Empties the level, so that it can be built afresh.</summary>
        public static void Clear()
        {
            objects.Clear();
            touching.Clear();
            Input.held.Clear();
            started = false;
        }

        public static void FixedStep()
        {
            if (!started)
            {
                started = true;
                Send("Awake");
                Send("Start");
            }
            Send("FixedUpdate");
            var colliders = Components<BoxCollider2D>().ToList();
            var now = new HashSet<(BoxCollider2D, BoxCollider2D)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    var (a, b) = (colliders[i], colliders[j]);
                    if ((a.isTrigger || b.isTrigger) && Physics2D.Overlap(a.transform.position, a.size, b))
                    {
                        now.Add((a, b));
                    }
                }
            }
            foreach (var (a, b) in now.Except(touching))
            {
                Send(a.gameObject, "OnTriggerEnter2D", b);
                Send(b.gameObject, "OnTriggerEnter2D", a);
            }
            touching = now;
            Send("Update");
        }

        /// <summary>The components of that kind on the level's objects, in the order they were made.</summary>
        internal static IEnumerable<T> Components<T>() => objects.SelectMany(gameObject => gameObject.components).OfType<T>();

        static void Send(string message)
        {
            foreach (var gameObject in objects)
            {
                Send(gameObject, message);
            }
        }

        static void Send(GameObject gameObject, string message, params object[] arguments)
        {
            foreach (var behaviour in gameObject.components.OfType<MonoBehaviour>())
            {
                behaviour.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    ?.Invoke(behaviour, arguments);
            }
        }
    }
}
