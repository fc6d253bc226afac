// A stand-in for the Unity engine, not the engine: its maths, input, time, settings and the plain
// components that the game's scripts call.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 zero => default;
        public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
        public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);

        public static Vector2 Lerp(Vector2 a, Vector2 b, float t)
        {
            t = Math.Clamp(t, 0, 1);
            return new Vector2(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t);
        }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z = 0) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 forward => new Vector3(0, 0, 1);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y);
    }

    public struct Quaternion
    {
        public float x, y, z, w;
        public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

        public static Quaternion AngleAxis(float angle, Vector3 axis)
        {
            float half = angle * Mathf.Deg2Rad / 2, sin = MathF.Sin(half);
            return new Quaternion(axis.x * sin, axis.y * sin, axis.z * sin, MathF.Cos(half));
        }

        // Rotates about z, then x, then y, as the engine does.
        public static Quaternion Euler(float x, float y, float z) =>
            AngleAxis(y, new Vector3(0, 1, 0)) * AngleAxis(x, new Vector3(1, 0, 0)) * AngleAxis(z, Vector3.forward);

        public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
            a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
            a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
            a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
            a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            var p = q * new Quaternion(v.x, v.y, v.z, 0) * new Quaternion(-q.x, -q.y, -q.z, q.w);
            return new Vector3(p.x, p.y, p.z);
        }
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
    }

    public static class Mathf
    {
        public const float Rad2Deg = 180 / MathF.PI, Deg2Rad = MathF.PI / 180;
        public static float Atan2(float y, float x) => MathF.Atan2(y, x);
    }

    public static class Random
    {
        static readonly System.Random random = new();
        public static int Range(int min, int max) => random.Next(min, max);
    }

    public static class Time
    {
        public static float deltaTime, timeScale = 1;
    }

    // The keys that the host says are held: left, right, up, down, space.
    public static class Input
    {
        static HashSet<string> held = new(), last = new(), down = new();
        public static void Hold(params string[] keys) => held = new(keys);
        public static bool anyKey => held.Count > 0;
        /// <summary>
        /// Only "Jump", read from space, is known, and any other name gives false; Unity throws for
        /// a button that is not set up.
        /// </summary>
        public static bool GetButtonDown(string buttonName) => buttonName == "Jump" && down.Contains("space");
        /// <summary>
        /// Gives -1, 0 or 1 at once, unlike Unity's default axes, which ease toward the held value;
        /// any name but "Horizontal" reads up and down.
        /// </summary>
        public static float GetAxis(string axisName) => axisName == "Horizontal" ? Key("right") - Key("left") : Key("up") - Key("down");
        static float Key(string key) => held.Contains(key) ? 1 : 0;

        internal static void Frame()
        {
            down = held.Except(last).ToHashSet();
            last = new(held);
        }
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> ints = new();
        public static int GetInt(string key) => ints.GetValueOrDefault(key);
        /// <summary>
        /// Values stay in memory for the process only, unlike Unity, which saves them between runs.
        /// </summary>
        public static void SetInt(string key, int value) => ints[key] = value;
    }

    public class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max) { }
    }

    public class SerializeField : Attribute { }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public class Sprite : Object { }

    public class AudioClip : Object { }

    // Plays nothing; keeps the names of the clips played.
    public class AudioSource : Behaviour
    {
        public List<string> played = new();
        public void PlayOneShot(AudioClip clip) => played.Add(clip.name);
    }

    public class Animator : Behaviour
    {
        public Dictionary<string, bool> bools = new();
        public List<string> triggers = new();
        public void SetBool(string name, bool value) => bools[name] = value;
        public void SetTrigger(string name) => triggers.Add(name);
    }

    public class Renderer : Behaviour
    {
        public string sortingLayerName = "Default";
        public int sortingOrder;
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = new Color(1, 1, 1, 1);
        public bool flipX, flipY;
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public void AddForce(Vector2 force) => velocity += force * Time.deltaTime;
    }

    // A circle of the radius that the scene gives.
    public class Collider2D : Behaviour
    {
        public float radius = 0.5f;
    }
}
