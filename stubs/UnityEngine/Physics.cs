// Stand-in for the Unity engine's physics, camera, screen, input and time, kept plain: colliders
// are axis-aligned boxes, the main camera looks straight down, and the host sets the pointer.
using System;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// An axis-aligned box of the given size around its object's position.
    /// </summary>
    public class Collider : Component
    {
        public Vector3 size = new Vector3(1, 1, 1);
        public bool isTrigger;

        internal bool Overlaps(Collider other)
        {
            Vector3 a = transform.position, b = other.transform.position;
            for (int i = 0; i < 3; i++)
                if (Math.Abs(a[i] - b[i]) >= (size[i] + other.size[i]) / 2)
                    return false;
            return true;
        }

        // Distance at which the ray enters the box, or -1; a ray that starts inside, or only grazes an
        // edge, does not hit.
        internal float Enter(Ray ray)
        {
            float near = float.NegativeInfinity, far = float.PositiveInfinity;
            for (int i = 0; i < 3; i++)
            {
                float min = transform.position[i] - size[i] / 2, max = transform.position[i] + size[i] / 2, o = ray.origin[i], d = ray.direction[i];
                if (Math.Abs(d) < 1e-6f)
                {
                    if (o < min || o > max)
                        return -1;
                    continue;
                }
                float t1 = (min - o) / d, t2 = (max - o) / d;
                near = Math.Max(near, Math.Min(t1, t2));
                far = Math.Min(far, Math.Max(t1, t2));
            }
            return near > 0 && near < far ? near : -1;
        }
    }

    public static class Physics
    {
        public static bool Raycast(Ray ray, float maxDistance, int layerMask) => Raycast(ray, out _, maxDistance, layerMask);

        /// <summary>
        /// The nearest collider on the mask's layers that the ray enters within maxDistance.
        /// </summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = new RaycastHit { distance = float.PositiveInfinity };
            foreach (var collider in Engine.Scene<Collider>().Where(c => (layerMask & (1 << c.gameObject.layer)) != 0))
            {
                var distance = collider.Enter(ray);
                if (distance > 0 && distance <= maxDistance && distance < hitInfo.distance)
                    hitInfo = new RaycastHit { point = ray.origin + ray.direction * distance, collider = collider, distance = distance };
            }
            return hitInfo.collider != null;
        }
    }

    /// <summary>
    /// A top-down view: x and z around the camera's position map to screen pixels from the
    /// screen's centre, PixelsPerUnit pixels a unit.
    /// </summary>
    public class Camera : Behaviour
    {
        public const float PixelsPerUnit = 10;

        public static Camera main => Engine.Scene<Camera>().FirstOrDefault(c => c.CompareTag("MainCamera"));

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            var eye = transform.position;
            return new Vector3(Screen.width / 2f + (position.x - eye.x) * PixelsPerUnit, Screen.height / 2f + (position.z - eye.z) * PixelsPerUnit, eye.y - position.y);
        }

        // A ray straight down from the camera's height.
        public Ray ScreenPointToRay(Vector3 position)
        {
            var eye = transform.position;
            return new Ray(new Vector3(eye.x + (position.x - Screen.width / 2f) / PixelsPerUnit, eye.y, eye.z + (position.y - Screen.height / 2f) / PixelsPerUnit), new Vector3(0, -1, 0));
        }
    }

    public static class Screen
    {
        public static int width = 1080;
        public static int height = 1920;
    }

    /// <summary>
    /// The host sets the pointer and what its left button did in the coming frame.
    /// </summary>
    public static class Input
    {
        public static Vector3 mousePosition;
        public static bool buttonDown, buttonUp;

        public static bool GetMouseButtonDown(int button) => button == 0 && buttonDown;

        public static bool GetMouseButtonUp(int button) => button == 0 && buttonUp;
    }

    public static class Time
    {
        public static float timeScale = 1;

        public static float deltaTime { get; internal set; }
    }
}
