// Stand-in for Unity's engine, not Unity itself: box colliders, a camera looking straight down, rays,
// and the renderer, text and sound parts that the scripts in src/ set. No rigidbody collisions,
// gravity, rendering or sound output: a played clip is only written down.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    // A box around the object's position, for ray hits and trigger overlaps.
    public class Collider : Component
    {
        public Vector3 size = Vector3.one;

        Vector3 Min => transform.position - size * 0.5f;
        Vector3 Max => transform.position + size * 0.5f;

        internal bool Overlaps(Collider other)
        {
            for (int a = 0; a < 3; a++)
                if (Min[a] >= other.Max[a] || other.Min[a] >= Max[a]) return false;
            return true;
        }

        internal bool Hit(Ray ray, out float distance)
        {
            float near = 0, far = float.MaxValue;
            Vector3 lo = Min, hi = Max;
            for (int a = 0; a < 3; a++)
            {
                float o = ray.origin[a], d = ray.direction[a];
                if (d == 0)
                {
                    if (o < lo[a] || o > hi[a]) { distance = 0; return false; }
                    continue;
                }
                float t1 = (lo[a] - o) / d, t2 = (hi[a] - o) / d;
                near = Math.Max(near, Math.Min(t1, t2));
                far = Math.Min(far, Math.Max(t1, t2));
            }
            distance = near;
            return near <= far;
        }
    }

    public class Rigidbody : Component
    {
        public float mass = 1;
        public Vector3 velocity;

        public Vector3 position
        {
            get => transform.position;
            set => transform.position = value;
        }
    }

    // Orthographic, looking straight down: screen x is world x, screen y is world z, 2 * orthographicSize world units to Screen.height.
    public class Camera : Behaviour
    {
        public float orthographicSize = 5;

        public static Camera main => Engine.Live().Find(g => g.CompareTag("MainCamera"))?.GetComponent<Camera>();

        float PerPixel => 2 * orthographicSize / Screen.height;

        public Ray ScreenPointToRay(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Ray(new Vector3(c.x + (p.x - Screen.width / 2f) * PerPixel, c.y, c.z + (p.y - Screen.height / 2f) * PerPixel), new Vector3(0, -1, 0));
        }

        public Vector3 WorldToScreenPoint(Vector3 w)
        {
            Vector3 c = transform.position;
            return new Vector3((w.x - c.x) / PerPixel + Screen.width / 2f, (w.z - c.z) / PerPixel + Screen.height / 2f, c.y - w.y);
        }
    }

    public struct Ray
    {
        public Vector3 origin, direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction;
        }
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public Collider collider;
    }

    public static class Physics
    {
        // The nearest live collider on the ray.
        public static bool Raycast(Ray ray, out RaycastHit hit)
        {
            hit = default;
            float best = float.MaxValue;
            foreach (Collider c in Object.FindObjectsOfType<Collider>())
                if (c.Hit(ray, out float t) && t < best)
                {
                    best = t;
                    hit = new RaycastHit { point = ray.origin + ray.direction * t, collider = c };
                }
            return hit.collider != null;
        }
    }

    public class Material : Object
    {
        public Material(string name) => this.name = name;
    }

    public class Renderer : Component
    {
        public Material sharedMaterial;
    }

    public class TextMesh : Component
    {
        public string text;
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        // What would have sounded, by clip name, for the start to read.
        public static readonly List<string> played = new List<string>();

        public AudioClip clip;

        public void Play() => played.Add(clip.name);

        public void Stop() { }
    }
}
