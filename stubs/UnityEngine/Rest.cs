// Stand-in for the rest of the Unity engine that the scripts use: renderers and materials, gizmos,
// the console, sound, assets, WaitForSeconds and the editor's attributes.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Renderer : Component
    {
        Material[] shared = new Material[1];
        bool ownMaterial;

        // The getter gives the renderer its own copy of its material on first use.
        public Material material
        {
            get
            {
                if (!ownMaterial && shared[0] != null)
                {
                    shared[0] = new Material(shared[0]);
                    ownMaterial = true;
                }
                return shared[0];
            }
            set
            {
                shared = new[] { value };
                ownMaterial = false;
            }
        }

        public Material[] materials
        {
            // Unity instantiates every material on this getter; here the array is copied but holds
            // the shared objects themselves.
            get => (Material[])shared.Clone();
            set
            {
                shared = (Material[])value.Clone();
                ownMaterial = false;
            }
        }
    }

    public class SkinnedMeshRenderer : Renderer
    {
    }

    public class Material : Object
    {
        public Color color = Color.white;
        public Shader shader;

        public Material(Shader shader)
        {
            this.shader = shader;
        }

        public Material(Material source)
        {
            name = source.name;
            color = source.color;
            shader = source.shader;
        }
    }

    public class Shader : Object
    {
        static readonly Dictionary<string, Shader> shaders = new Dictionary<string, Shader>();

        // One shader a name.
        public static Shader Find(string name)
        {
            // Unity returns null for an unknown shader; this stub creates and keeps one for any
            // name.
            if (!shaders.TryGetValue(name, out var shader))
                shaders[name] = shader = new Shader { name = name };
            return shader;
        }
    }

    /// <summary>
    /// Keeps what was drawn for the host to read.
    /// </summary>
    public static class Gizmos
    {
        public static readonly List<(Vector3 center, float radius, Color color)> drawn = new List<(Vector3, float, Color)>();

        public static Color color;

        public static void DrawSphere(Vector3 center, float radius) => drawn.Add((center, radius, color));
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);

        public static void LogError(object message) => Console.Error.WriteLine(message);

        /// <summary>
        /// Draws nothing, unlike Unity, which shows the ray in the Scene view.
        /// </summary>
        public static void DrawRay(Vector3 start, Vector3 dir, Color color = default) { }
    }

    public class AudioSource : Behaviour
    {
        public bool isPlaying { get; private set; }

        /// <summary>
        /// Only raises the flag, which nothing here clears; Unity plays the clip and clears
        /// isPlaying when it stops.
        /// </summary>
        public void Play() => isPlaying = true;
    }

    public static class Application
    {
        public static bool isPlaying { get; internal set; }
    }

    public class TextAsset : Object
    {
        public TextAsset(string text)
        {
            this.text = text;
        }

        public string text { get; }
    }

    public class ScriptableObject : Object
    {
    }

    public class Sprite : Object
    {
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class ExecuteInEditMode : Attribute
    {
    }

    public class HideInInspector : Attribute
    {
    }

    public class SerializeField : Attribute
    {
    }

    // The editor's attributes below take their arguments; only the editor would read them.
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    public class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName, int order = 0) { }
    }

    public class RequireComponent : Attribute
    {
        public RequireComponent(Type requiredComponent) { }
    }

    public class CreateAssetMenuAttribute : Attribute
    {
        public string fileName { get; set; }
        public string menuName { get; set; }
    }
}
