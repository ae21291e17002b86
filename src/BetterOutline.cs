/*
 * Draws an outline around UI text by adding eight offset copies of the text's vertices in
 * effectColor, four diagonal and four along the axes, using the Shadow base class's
 * ApplyShadowZeroAlloc, then rebuilding the mesh from the enlarged list.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[AddComponentMenu("UI/ToJ Effects/Better Outline")]
[RequireComponent (typeof(Text))]
public class BetterOutline : Shadow
{
	protected BetterOutline()
	{}

	public override void ModifyMesh(VertexHelper vh)
	{
		if (!IsActive())
			return;

        List<UIVertex> verts = new List<UIVertex>();
        vh.GetUIVertexStream(verts);

        // With N original vertices, the eight passes leave 9N, so verts.Count - start below is 8N.
        var start = verts.Count;
        
        var startIndex = 0;
        var endIndex = 0;

        for (int x = -1; x <= 1; x++)
        {
            for (int y = -1; y <= 1; y++)
            {
                if (x == 0 || y == 0)
                    continue;

                // Each pass reads the range the previous pass appended: with N vertices, pass one
                // reads [0,N), pass two [N,2N), so every call works on exactly N vertices.
                startIndex = endIndex;
                endIndex = verts.Count;
                // 0.707 is about 1/√2, so with effectDistance (2,2) a diagonal copy moves
                // (1.414,1.414), length 2, the same as the axial copies.
                ApplyShadowZeroAlloc(verts, effectColor, startIndex, verts.Count, x * effectDistance.x * 0.707f, y * effectDistance.y * 0.707f);
            }
        }

        startIndex = endIndex;
        endIndex = verts.Count;
        ApplyShadowZeroAlloc(verts, effectColor, startIndex, verts.Count, -effectDistance.x, 0);

        startIndex = endIndex;
        endIndex = verts.Count;
        ApplyShadowZeroAlloc(verts, effectColor, startIndex, verts.Count, effectDistance.x, 0);

        startIndex = endIndex;
        endIndex = verts.Count;
        ApplyShadowZeroAlloc(verts, effectColor, startIndex, verts.Count, 0, -effectDistance.y);

        startIndex = endIndex;
        endIndex = verts.Count;
        ApplyShadowZeroAlloc(verts, effectColor, startIndex, verts.Count, 0, effectDistance.y);

        // With the Fancy Text shader, uv1 is set to zero on the first 8N vertices, and the last N
        // keep theirs.
        if (GetComponent<Text>().material.shader == Shader.Find("Text Effects/Fancy Text"))
        {
            for (int i = 0; i < verts.Count - start; i++)
            {
                UIVertex vt = verts[i];
                vt.uv1 = Vector2.zero;
                verts[i] = vt;
            }
        }

        vh.Clear();
        vh.AddUIVertexTriangleStream(verts);
	}
}
