/*
 * Bends UI text vertically along an animation curve. Each vertex's x, normalised across a
 * horizontal span, is passed to the curve, and the result times strength is added to its y. In
 * FullRect mode the span is the RectTransform's rect; in TextArea mode it is the extent of the
 * text's own vertices. Setting curve or strength marks the graphic's vertices dirty so the mesh is
 * rebuilt.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[AddComponentMenu("UI/ToJ Effects/Curve Effect", 6)]
[RequireComponent (typeof(Text))]
public class CurveEffect : BaseMeshEffect
{
	public enum CurveMode { TextArea, FullRect };
    
	[SerializeField]
	private CurveMode m_CurveMode = CurveMode.TextArea;
    
	[SerializeField]
	private AnimationCurve m_Curve = new AnimationCurve(new Keyframe(0, 0, 0, 2), new Keyframe(1, 0, -2, 0));
	[SerializeField]
	private float m_Strength = 1f;

	protected CurveEffect()
	{}

	#region Properties

	public AnimationCurve curve
	{
		get { return m_Curve; }
		set
		{
			// Equal values return early to avoid a rebuild; graphic can be null when no Graphic is
			// attached.
			if (m_Curve == value)
				return;

			m_Curve = value;
			if (graphic != null)
				graphic.SetVerticesDirty();
		}
	}
	public float strength
	{
		get { return m_Strength; }
		set
		{
			if (m_Strength == value)
				return;

			m_Strength = value;
			if (graphic != null)
				graphic.SetVerticesDirty();
		}
	}

	#endregion
    
	#region Code

	public override void ModifyMesh(VertexHelper vh)
	{
		if (!IsActive())
			return;

		var verts = new List<UIVertex>();
		vh.GetUIVertexStream(verts);

		// An empty mesh has no extent to measure, so it is left unchanged.
		if (verts.Count == 0)
			return;

		Vector2 min = Vector2.zero, max = Vector2.zero;
		if (m_CurveMode == CurveMode.FullRect)
		{
			var rect = GetComponent<RectTransform>().rect;
			// min holds the left and top edges and max the right and bottom; only the x components
			// are used further down.
			min = new Vector2(rect.xMin, rect.yMax);
			max = new Vector2(rect.xMax, rect.yMin);
		}
		else
		{
			// Seeded from the first and last vertices, then widened by the scan so min.x and max.x
			// become the leftmost and rightmost x.
			min = verts[0].position;
			max = verts[verts.Count - 1].position;

			for (int i = 0; i < verts.Count; i++)
			{
				//position minimum/max values
				if (verts[i].position.x < min.x)
					min.x = verts[i].position.x;
				if (verts[i].position.y > min.y)
					min.y = verts[i].position.y;
				if (verts[i].position.x > max.x)
					max.x = verts[i].position.x;
				if (verts[i].position.y < max.y)
					max.y = verts[i].position.y;
			}
		}

		// (x - min.x) / width maps the left edge to 0 and the right edge to 1; for a span from 0
		// to 200, a vertex at 50 samples the curve at 0.25.
		var width = max.x - min.x;
		for (int i = 0; i < verts.Count; i++)
		{
			//apply curve on y axis
			UIVertex v = verts[i];
			// Offsets are in local units: with strength 20 and the default curve, the middle of
			// the text rises by 10.
			v.position.y += curve.Evaluate((v.position.x - min.x) / width) * strength;
			verts[i] = v;
		}

		//assign settings back to vert helper
		vh.Clear();
		vh.AddUIVertexTriangleStream(verts);
	}
	#endregion
}
