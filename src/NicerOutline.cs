/*
 * A UI mesh effect that draws an outline by stamping eight offset copies of the graphic's
 * vertices, at the four diagonals and the four axis directions, beneath the original. ModifyMesh
 * reads the vertex stream, calls ApplyShadow once per direction and writes the expanded stream
 * back. Each property setter marks the graphic's vertices dirty so the mesh is rebuilt.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class NicerOutline : BaseMeshEffect
{
	
	[SerializeField]
	private Color m_EffectColor = new Color(0f, 0f, 0f, 0.5f);
    public Color effectColor { get { return m_EffectColor; } set { m_EffectColor = value; if (graphic != null) graphic.SetVerticesDirty(); } }
    
    [SerializeField]
    private Vector2 m_EffectDistance = new Vector2(1f, -1f);
    /// <summary>
    /// Each component is clamped to -600..600, and an unchanged value skips the rebuild.
    /// </summary>
    public Vector2 effectDistance { get { return m_EffectDistance; } set { if (value.x > 600) value.x = 600; if (value.x < -600) value.x = -600; if (value.y > 600) value.y = 600; if (value.y < -600) value.y = -600; if (m_EffectDistance == value) return; m_EffectDistance = value; if (graphic != null) graphic.SetVerticesDirty(); } }

    [SerializeField]
    private bool m_UseGraphicAlpha = true;
    public bool useGraphicAlpha { get { return m_UseGraphicAlpha; } set { m_UseGraphicAlpha = value; if (graphic != null) graphic.SetVerticesDirty(); } }

    /// <summary>
    /// Appends an unmodified copy of each vertex in [start, end) and turns the vertex in place into
    /// a shadow, offset by (x, y) and recoloured. Because the originals move to the end, the next
    /// call on the appended range works on clean vertices again.
    /// </summary>
    protected void ApplyShadowZeroAlloc(List<UIVertex> verts, Color32 color, int start, int end, float x, float y)
    {
        var neededCapacity = verts.Count * 2;
        if (verts.Capacity < neededCapacity)
            verts.Capacity = neededCapacity;

        for (int i = start; i < end; ++i)
        {
            var vt = verts[i];
            verts.Add(vt);

            Vector3 v = vt.position;
            v.x += x;
            v.y += y;
            vt.position = v;
            var newColor = color;
            if (m_UseGraphicAlpha)
                newColor.a = (byte)((newColor.a * verts[i].color.a) / 255);
            vt.color = newColor;
            verts[i] = vt;
        }
    }

    protected void ApplyShadow(List<UIVertex> verts, Color32 color, int start, int end, float x, float y)
    {
        var neededCpacity = verts.Count * 2;
        if (verts.Capacity < neededCpacity)
            verts.Capacity = neededCpacity;

        ApplyShadowZeroAlloc(verts, color, start, end, x, y);
    }

	public override void ModifyMesh (VertexHelper vh)
	{
		  
		if (!IsActive ())
			return;
		
		var output = new List<UIVertex> ();

		vh.GetUIVertexStream (output);
		
		Text text = GetComponent<Text>();
		float scale = 1f;
		if (text != null && text.resizeTextForBestFit)
		{
			// Shrinks the outline with best-fit text: a best-fit size of 30 with a max size of 61
			// gives 0.5, so a distance of (1,-1) becomes (0.5,-0.5).
			scale = (float)text.cachedTextGenerator.fontSizeUsedForBestFit / (text.resizeTextMaxSize - 1);
		}

		float x = effectDistance.x * scale;
		float y = effectDistance.y * scale;


		int start = 0;
		int end = output.Count;


		// Each pass shadows the last block of n vertices and appends n fresh originals, so n
		// vertices grow to 9n: eight shadow blocks followed by the original, which draws on top.
		ApplyShadow (output, effectColor, start, output.Count, x, y);


		start = end;
		end = output.Count;
		ApplyShadow (output, effectColor, start, output.Count, x, -y);
        
		start = end;
		end = output.Count;
		ApplyShadow (output, effectColor, start, output.Count, -x, y);
        
		start = end;
		end = output.Count;
		ApplyShadow (output, effectColor, start, output.Count, -x, -y);

		start = end;
		end = output.Count;
		ApplyShadow (output, effectColor, start, output.Count, x, 0);

		start = end;
		end = output.Count;
		ApplyShadow (output, effectColor, start, output.Count, -x, 0);


		start = end;
		end = output.Count;
		ApplyShadow (output, effectColor, start, output.Count, 0, y);

		start = end;
		end = output.Count;
		ApplyShadow (output, effectColor, start, output.Count, 0, -y);

		vh.Clear ();
		vh.AddUIVertexTriangleStream (output);
	}
}
