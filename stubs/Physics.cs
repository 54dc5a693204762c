// Stand-in for the Unity engine, which can't be had here: vectors, rotations, box colliders, rays,
// and the components that play a sound, an animation or a force by printing it. Not Unity's code.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero => new(0, 0, 0);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new(a.x * d, a.y * d, a.z * d);

        public static Vector3 ClampMagnitude(Vector3 vector, float maxLength)
        {
            float length = MathF.Sqrt(vector.x * vector.x + vector.y * vector.y + vector.z * vector.z);
            return length > maxLength ? vector * (maxLength / length) : vector;
        }

        public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
    }

    public struct Quaternion
    {
        float x, y, z, w;
        Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

        static Quaternion Turn(float degrees, float ax, float ay, float az)
        {
            float half = degrees * MathF.PI / 360, s = MathF.Sin(half);
            return new(ax * s, ay * s, az * s, MathF.Cos(half));
        }

        /// <summary>Unity's order: z first, then x, then y.</summary>
        public static Quaternion Euler(Vector3 euler) => Turn(euler.y, 0, 1, 0) * Turn(euler.x, 1, 0, 0) * Turn(euler.z, 0, 0, 1);
        internal Quaternion Inverse() => new(-x, -y, -z, w);

        public static Quaternion operator *(Quaternion a, Quaternion b) => new(
            a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
            a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
            a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
            a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            var r = q * new Quaternion(v.x, v.y, v.z, 0) * q.Inverse();
            return new(r.x, r.y, r.z);
        }
    }

    public static class Mathf
    {
        static readonly int[] perm = Shuffled();

        static int[] Shuffled()
        {
            var p = Enumerable.Range(0, 256).ToArray();
            new Random(1).Shuffle(p);
            return p.Concat(p).ToArray();
        }

        public static float Clamp(float value, float min, float max) => Math.Clamp(value, min, max);
        public static float Lerp(float a, float b, float t) => a + (b - a) * Math.Clamp(t, 0, 1);

        /// <summary>2D gradient noise with diagonal gradients, scaled from -1..1 into 0..1.</summary>
        public static float PerlinNoise(float x, float y)
        {
            int i = (int)MathF.Floor(x) & 255, j = (int)MathF.Floor(y) & 255;
            x -= MathF.Floor(x);
            y -= MathF.Floor(y);
            float Fade(float t) => t * t * t * (t * (t * 6 - 15) + 10);
            float Grad(int hash, float dx, float dy) => ((hash & 1) == 0 ? dx : -dx) + ((hash & 2) == 0 ? dy : -dy);
            int a = perm[i] + j, b = perm[i + 1] + j;
            float u = Fade(x), v = Fade(y);
            float n = Lerp(Lerp(Grad(perm[a], x, y), Grad(perm[b], x - 1, y), u),
                Lerp(Grad(perm[a + 1], x, y - 1), Grad(perm[b + 1], x - 1, y - 1), u), v);
            return (n + 1) / 2;
        }
    }

    public struct LayerMask
    {
        int mask;
        public static implicit operator int(LayerMask m) => m.mask;
        public static implicit operator LayerMask(int mask) => new() { mask = mask };
    }

    public struct Ray
    {
        internal Vector3 origin, direction;
        /// <summary>
        /// The direction is kept as given, so distances count in its lengths; Unity's Ray
        /// normalizes it.
        /// </summary>
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
    }

    public struct RaycastHit
    {
        public Transform transform;
    }

    /// <summary>A collider is an axis-aligned box of Size around its object's position.</summary>
    public abstract class Collider : Behaviour
    {
        public bool isTrigger;
        internal abstract Vector3 Size { get; }

        /// <summary>
        /// Boxes ignore the object's rotation and scale and have no center offset, all of which
        /// Unity colliders follow; a SphereCollider is tested as a cube here.
        /// </summary>
        internal bool Overlaps(Collider other)
        {
            Vector3 d = transform.position - other.transform.position, s = (Size + other.Size) * .5f;
            return MathF.Abs(d.x) < s.x && MathF.Abs(d.y) < s.y && MathF.Abs(d.z) < s.z;
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = new(1, 1, 1);
        internal override Vector3 Size => size;
    }

    public class SphereCollider : Collider
    {
        public float radius = .5f;
        internal override Vector3 Size => new(2 * radius, 2 * radius, 2 * radius);
    }

    public class CharacterController : Collider
    {
        public float radius = .5f, height = 2;
        public bool isGrounded;
        internal override Vector3 Size => new(2 * radius, height, 2 * radius);

        /// <summary>Moves, stands the foot on the floor at y = 0, and enters the triggers it comes to overlap.</summary>
        public void Move(Vector3 motion)
        {
            // Solid colliders don't stop the motion here, only the floor at y = 0 does, and
            // OnTriggerEnter goes only to the trigger's scripts, while Unity's controller slides
            // along colliders and also messages its own object.
            var before = Physics.Colliders().Where(c => c.isTrigger && Overlaps(c)).ToList();
            var p = transform.position + motion;
            isGrounded = p.y - height / 2 <= 0;
            if (isGrounded) p.y = height / 2;
            transform.position = p;
            foreach (var c in Physics.Colliders().Where(c => c.isTrigger && Overlaps(c) && !before.Contains(c)).ToList())
                foreach (var b in c.gameObject.components.OfType<MonoBehaviour>().ToList())
                    Engine.Call(b, "OnTriggerEnter", this);
        }
    }

    public static class Physics
    {
        public static Vector3 gravity = new(0, -9.81f, 0);

        internal static IEnumerable<Collider> Colliders() =>
            Engine.Active().SelectMany(g => g.components.OfType<Collider>()).Where(c => c.enabled);

        public static bool Raycast(Ray ray, float maxDistance, int layerMask) => Raycast(ray, out _, maxDistance, layerMask);

        /// <summary>The nearest collider in the mask hit from outside within maxDistance.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = default;
            foreach (var c in Colliders().Where(c => (layerMask >> c.gameObject.layer & 1) != 0))
            {
                Vector3 low = c.transform.position - c.Size * .5f, high = c.transform.position + c.Size * .5f;
                float near = 0, far = float.MaxValue;
                void Slab(float origin, float direction, float a, float b)
                {
                    float t1 = (a - origin) / direction, t2 = (b - origin) / direction;
                    near = Math.Max(near, Math.Min(t1, t2));
                    far = Math.Min(far, Math.Max(t1, t2));
                }
                Slab(ray.origin.x, ray.direction.x, low.x, high.x);
                Slab(ray.origin.y, ray.direction.y, low.y, high.y);
                Slab(ray.origin.z, ray.direction.z, low.z, high.z);
                if (near > 0 && near <= far && near <= maxDistance)
                {
                    maxDistance = near;
                    hitInfo.transform = c.transform;
                }
            }
            return hitInfo.transform != null;
        }
    }

    public enum RigidbodyConstraints { None, FreezeRotation }

    public class Rigidbody : Component
    {
        /// <summary>
        /// Nothing is simulated in this stub: gravity, drag and isKinematic move no body, and the
        /// explosion force is only printed.
        /// </summary>
        public bool isKinematic;
        public float drag;
        public RigidbodyConstraints constraints;

        public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius) =>
            Console.WriteLine($"explosion force {explosionForce} at {explosionPosition} radius {explosionRadius} on {name}");
    }

    public class SpringJoint : Component
    {
        /// <summary>
        /// connectedBody is only stored; no spring pulls the body.
        /// </summary>
        public Rigidbody connectedBody;
    }

    public class Camera : Behaviour
    {
        public static Camera main => Engine.Active().Where(g => g.tag == "MainCamera")
            .Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c && c.enabled);
    }

    public class Animator : Behaviour
    {
        public bool applyRootMotion = true;
        /// <summary>
        /// Prints the trigger; no animation plays.
        /// </summary>
        public void SetTrigger(string name) => Console.WriteLine($"animation {gameObject.name} {name}");
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        /// <summary>
        /// Sound is only printed, with the clip's name.
        /// </summary>
        public void Play() => PlayClipAtPoint(clip, transform.position);

        public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume = 1) =>
            Console.WriteLine($"sound {clip?.name} at {position} volume {volume}");
    }

    public class Light : Behaviour
    {
        public float intensity = 1;
    }

    public class Canvas : Behaviour
    {
        public int sortingOrder;
    }

    public class Sprite : Object { }
}

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text = "";
    }

    public class Toggle : MonoBehaviour
    {
        public bool isOn;
    }

    public class Dropdown : MonoBehaviour
    {
        public class OptionData { public string text; }
        public List<OptionData> options = new();
        /// <summary>
        /// A plain field: setting it neither clamps to the options nor raises onValueChanged as
        /// Unity's Dropdown does.
        /// </summary>
        public int value;
        public void AddOptions(List<string> options) => this.options.AddRange(options.Select(o => new OptionData { text = o }));
        public void RefreshShownValue() { }
    }
}
