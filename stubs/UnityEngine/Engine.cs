// Stand-in for the Unity engine: the frame loop (the host's part), time, input and the console.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        // Empties the scene and restores time and input, so that a new level starts clean.
        public static void Reset()
        {
            GameObject.all.Clear();
            Physics.contacts.Clear();
            Time.timeScale = 1;
            Input.Next();
            Input.Next();
        }

        // One frame with these keys held: Start where due, FixedUpdate and a physics step while time runs,
        // then Update. Only behaviours whose object is active at that moment get a call.
        public static void Frame(params KeyCode[] held)
        {
            Input.Next(held);
            foreach (var b in Behaviours())
                if (!b.started && b.gameObject.activeInHierarchy)
                {
                    b.started = true;
                    Call(b, "Start");
                }
            if (Time.timeScale > 0)
            {
                Time.deltaTime = Time.fixedDeltaTime;
                Each("FixedUpdate");
                Physics.Step(Time.fixedDeltaTime);
            }
            Time.deltaTime = 0.02f * Time.timeScale;
            Each("Update");
        }

        static List<MonoBehaviour> Behaviours() => GameObject.all.SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();

        static void Each(string message)
        {
            foreach (var b in Behaviours())
                if (b.started && b.gameObject.activeInHierarchy)
                    Call(b, message);
        }

        internal static void Send(GameObject target, string message, object argument)
        {
            foreach (var b in target.components.OfType<MonoBehaviour>().ToList())
                if (target.activeInHierarchy)
                    Call(b, message, argument);
        }

        static void Call(MonoBehaviour b, string message, params object[] arguments) =>
            b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                ?.Invoke(b, BindingFlags.DoNotWrapExceptions, null, arguments, null);
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float fixedDeltaTime = 0.02f;
        public static float timeScale = 1;
    }

    public enum KeyCode { A, D, E, Space, LeftArrow, RightArrow, LeftControl, Mouse0 }

    // Keys held this frame and the last; a key is down on the first frame that holds it, up on the first that doesn't.
    public static class Input
    {
        static HashSet<KeyCode> now = new HashSet<KeyCode>(), last = new HashSet<KeyCode>();

        internal static void Next(params KeyCode[] held)
        {
            last = now;
            now = new HashSet<KeyCode>(held);
        }

        public static bool GetKey(KeyCode key) => now.Contains(key);
        public static bool GetKeyDown(KeyCode key) => now.Contains(key) && !last.Contains(key);
        public static bool GetKeyUp(KeyCode key) => !now.Contains(key) && last.Contains(key);

        public static float GetAxis(string axisName)
        {
            if (axisName != "Horizontal")
                throw new ArgumentException("Input axis " + axisName + " is not set up");
            return (GetKey(KeyCode.D) || GetKey(KeyCode.RightArrow) ? 1 : 0) - (GetKey(KeyCode.A) || GetKey(KeyCode.LeftArrow) ? 1 : 0);
        }

        public static bool GetButtonDown(string buttonName)
        {
            if (buttonName != "Fire1")
                throw new ArgumentException("Input button " + buttonName + " is not set up");
            return GetKeyDown(KeyCode.LeftControl) || GetKeyDown(KeyCode.Mouse0);
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);

        // No renderer: rays are not drawn.
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
    }

    // No editor: gizmos are not drawn, and OnDrawGizmos is never called.
    public static class Gizmos
    {
        public static Color color { get; set; }

        public static void DrawRay(Vector3 from, Vector3 direction) { }
        public static void DrawWireCube(Vector3 center, Vector3 size) { }
        public static void DrawWireSphere(Vector3 center, float radius) { }
    }
}
