// Stand-in for Unity's value types and static services (UnityEngine): vectors, time, screen,
// keyboard input, the console, coroutine waits. Not Unity; only what the scripts call.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static Vector2 down => new Vector2(0, -1);
        public static Vector2 operator *(Vector2 v, float d) => new Vector2(v.x * d, v.y * d);
        // Approximate, as in Unity.
        public static bool operator ==(Vector2 a, Vector2 b) => (a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y) < 1e-10f;
        public static bool operator !=(Vector2 a, Vector2 b) => !(a == b);
        public override bool Equals(object other) => other is Vector2 v && v == this;
        public override int GetHashCode() => (x, y).GetHashCode();
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z = 0)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
    }

    public static class Time
    {
        public static float time { get; internal set; }
        /// <summary>
        /// deltaTime is fixed at 0.02 seconds in this stub, unlike Unity, where it is the measured
        /// time the last frame took.
        /// </summary>
        public static float deltaTime => 0.02f;
    }

    public struct Resolution
    {
        public int width, height;
    }

    // A fixed 1920x1080 display.
    public static class Screen
    {
        public static Resolution currentResolution => new Resolution { width = 1920, height = 1080 };
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public enum KeyCode { E }

    public static class Input
    {
        internal static Buttons keys = new Buttons();
        public static bool GetKeyDown(KeyCode key) => keys.Down(key.ToString());
        // The host holds (true) or releases (false) a key.
        public static void SetKey(KeyCode key, bool held) => keys.Set(key.ToString(), held);
    }

    // Held buttons with the state of the frame before, so a change is seen on one frame only.
    internal class Buttons
    {
        HashSet<string> held = new HashSet<string>(), before = new HashSet<string>();
        public void Set(string name, bool down)
        {
            if (down) held.Add(name);
            else held.Remove(name);
        }
        public bool Down(string name) => held.Contains(name) && !before.Contains(name);
        public bool Up(string name) => !held.Contains(name) && before.Contains(name);
        public void Roll() => before = new HashSet<string>(held);
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }
}
