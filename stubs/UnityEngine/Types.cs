// Stand-in for the Unity engine, not the engine: the math, physics, sprite, animation and sound types the scripts use.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public record struct Vector2(float x, float y)
    {
        public static Vector2 right => new(1, 0);
        public static Vector2 operator *(Vector2 v, float f) => new(v.x * f, v.y * f);
        public static float Distance(Vector2 a, Vector2 b) => MathF.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y));
        public static implicit operator Vector3(Vector2 v) => new(v.x, v.y, 0);
        public static implicit operator Vector2(Vector3 v) => new(v.x, v.y);
    }

    public record struct Vector3(float x, float y, float z)
    {
        public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 v, float f) => new(v.x * f, v.y * f, v.z * f);
        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * Math.Clamp(t, 0, 1);

        public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
        {
            var d = target - current;
            float length = MathF.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z);
            return length <= maxDistanceDelta ? target : current + d * (maxDistanceDelta / length);
        }

        public override string ToString() => $"({x:0.00}, {y:0.00})";
    }

    // A rotation about z, in degrees: all a 2D game turns by.
    public record struct Quaternion(float angle);

    public record struct Color(float r, float g, float b, float a)
    {
        public static Color red => new(1, 0, 0, 1);
        public static Color white => new(1, 1, 1, 1);
    }

    public static class Mathf
    {
        public static float Abs(float f) => Math.Abs(f);
    }

    // Every collider here is a box of the given size, centred on its object.
    public class Collider2D : Component
    {
        public bool isTrigger;
        public Vector2 size = new(1, 1);

        internal bool Overlaps(Collider2D other)
        {
            Vector3 a = transform.position, b = other.transform.position;
            return Math.Abs(a.x - b.x) < (size.x + other.size.x) / 2 && Math.Abs(a.y - b.y) < (size.y + other.size.y) / 2;
        }
    }

    public class BoxCollider2D : Collider2D { }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;

        // Force times the fixed step (0.02 s) over the mass (1).
        public void AddForce(Vector2 force)
        {
            velocity.x += force.x * 0.02f;
            velocity.y += force.y * 0.02f;
        }

        // Falls with gravity and lands on the ground, a solid collider that has no Rigidbody2D, which slows it with
        // the default friction (0.4).
        internal void Move(float dt)
        {
            velocity.y -= 9.81f * dt;
            var box = GetComponent<Collider2D>();
            var p = transform.position;
            float half = box.size.y / 2, bottom = p.y - half;
            p += velocity * dt;
            foreach (var ground in Engine.Live<Collider2D>())
            {
                var g = ground.transform.position;
                float top = g.y + ground.size.y / 2;
                if (!ground.isTrigger && !ground.GetComponent<Rigidbody2D>() && Math.Abs(p.x - g.x) < (box.size.x + ground.size.x) / 2
                    && bottom >= top - 0.01f && p.y - half < top)
                {
                    p.y = top + half;
                    velocity.y = 0;
                    velocity.x -= Math.Clamp(velocity.x, -3.92f * dt, 3.92f * dt);
                }
            }
            transform.position = p;
        }
    }

    public static class Physics2D
    {
        static HashSet<(Collider2D, Collider2D)> touching = new();

        public static Collider2D OverlapCircle(Vector2 point, float radius) => Engine.Live<Collider2D>().FirstOrDefault(c =>
        {
            var p = c.transform.position;
            float dx = Math.Max(Math.Abs(point.x - p.x) - c.size.x / 2, 0), dy = Math.Max(Math.Abs(point.y - p.y) - c.size.y / 2, 0);
            return dx * dx + dy * dy <= radius * radius;
        });

        // OnTriggerEnter2D goes to the scripts of both objects when two colliders begin to overlap and one is a trigger.
        internal static void Contacts()
        {
            var all = Engine.Live<Collider2D>();
            var now = new HashSet<(Collider2D, Collider2D)>();
            foreach (var a in all)
                foreach (var b in all)
                    if (a != b && (a.isTrigger || b.isTrigger) && a.Overlaps(b) && now.Add((a, b)) && !touching.Contains((a, b)))
                        foreach (var script in a.gameObject.components.OfType<MonoBehaviour>()) Engine.Send(script, "OnTriggerEnter2D", b);
            touching = now;
        }
    }

    public class Camera : Component
    {
        public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();
    }

    public class SpriteRenderer : Component
    {
        public bool flipX, enabled = true;
        public Color color = Color.white;
    }

    public class Sprite : Object { }

    // Keeps the last value of each parameter.
    public class Animator : Component
    {
        public readonly Dictionary<string, object> parameters = new();
        public void SetBool(string name, bool value) => parameters[name] = value;
        public void SetInteger(string name, int value) => parameters[name] = value;
        public void SetFloat(string name, float value) => parameters[name] = value;
        public void SetTrigger(string name) => parameters[name] = true;
    }

    public class AudioClip : Object { }

    // Keeps what it played instead of playing it.
    public class AudioSource : Component
    {
        public AudioClip clip;
        public readonly List<AudioClip> played = new();
        public void Play() => played.Add(clip);
        public void PlayOneShot(AudioClip clip, float volumeScale) => played.Add(clip);
    }
}
