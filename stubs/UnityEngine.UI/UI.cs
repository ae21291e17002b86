// Stand-in for Unity's UI package (UnityEngine.UI): graphics that keep their colour, text and
// material, and the mesh-effect types with a plain vertex list; nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        Material _material;

        public Color color = Color.white;

        public Material material
        {
            get => _material ?? (_material = new Material(Shader.Find("UI/Default")));
            set => _material = value;
        }

        // Asks the renderer to rebuild the mesh; there is no renderer here.
        public void SetVerticesDirty() { }
    }

    public class Text : Graphic
    {
        public string text;
    }

    public class Image : Graphic
    {
    }

    public class InputField : MonoBehaviour
    {
        public string text;
    }

    public struct UIVertex
    {
        public Vector3 position;
        public Color color;
        public Vector2 uv1;
    }

    /// <summary>
    /// The mesh of a graphic, kept as a triangle stream: three vertices a triangle.
    /// </summary>
    public class VertexHelper
    {
        readonly List<UIVertex> stream = new List<UIVertex>();

        public void GetUIVertexStream(List<UIVertex> output)
        {
            output.Clear();
            output.AddRange(stream);
        }

        public void Clear() => stream.Clear();

        public void AddUIVertexTriangleStream(List<UIVertex> verts) => stream.AddRange(verts);
    }

    public abstract class BaseMeshEffect : MonoBehaviour
    {
        public Graphic graphic => GetComponent<Graphic>();

        public bool IsActive() => isActiveAndEnabled;

        public abstract void ModifyMesh(VertexHelper vh);
    }

    public abstract class Shadow : BaseMeshEffect
    {
        public Color effectColor = new Color(0, 0, 0, 0.5f);
        public Vector2 effectDistance = new Vector2(1, -1);

        /// <summary>
        /// For each vertex from start to end, appends it to the end of the list and turns the one
        /// in its place into its shadow: moved by x and y, in the given colour.
        /// </summary>
        protected void ApplyShadowZeroAlloc(List<UIVertex> verts, Color color, int start, int end, float x, float y)
        {
            for (int i = start; i < end; i++)
            {
                var vertex = verts[i];
                verts.Add(vertex);
                vertex.position.x += x;
                vertex.position.y += y;
                vertex.color = color;
                verts[i] = vertex;
            }
        }
    }
}
