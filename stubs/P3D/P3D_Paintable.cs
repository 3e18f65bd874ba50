// Replacement of the Paint in 3D painter (outside code), written from this game's calls: a brush, a
// paintable surface and its painter, painting for real into the surface's texture at the texture
// coordinate that the engine stand-in gives (both P3D_CoordType channels use it).
using UnityEngine;

[System.Serializable]
public class P3D_Brush
{
	public Color Color = Color.white;
	// Radius in pixels.
	public float Size = 8f;
}

public class P3D_Paintable : MonoBehaviour
{
	P3D_Painter painter;

	// The renderer gets its own copy of the texture, so a fresh copy of a prefab is unpainted.
	void Awake()
	{
		Material material = GetComponent<Renderer>().material;
		material.mainTexture = Instantiate((Texture2D)material.mainTexture);
	}

	public P3D_Painter GetPainter()
	{
		if (painter == null)
			painter = new P3D_Painter(GetComponent<BoxCollider>(), (Texture2D)GetComponent<Renderer>().material.mainTexture);
		return painter;
	}

	// Paints each paintable that the line from start to end crosses, at its hit.
	public static void PaintBetweenNearest(Vector3 start, Vector3 end, P3D_Brush brush, int layerMask, P3D_CoordType coord)
	{
		foreach (var hit in Physics.RaycastAll(new Ray(start, end - start), (end - start).magnitude, layerMask))
		{
			var p = hit.collider.GetComponent<P3D_Paintable>();
			if (p != null)
			{
				var painter = p.GetPainter();
				painter.SetBrush(brush);
				painter.Paint(hit.textureCoord);
			}
		}
	}
}

public class P3D_Painter
{
	BoxCollider surface;
	Texture2D canvas;
	P3D_Brush brush;

	public P3D_Painter(BoxCollider surface, Texture2D canvas)
	{
		this.surface = surface;
		this.canvas = canvas;
	}

	public void SetBrush(P3D_Brush brush)
	{
		this.brush = brush;
	}

	// Blends a disc of the brush's colour, by its alpha, into the texture.
	public void Paint(Vector2 uv)
	{
		int cx = (int)(uv.x * canvas.width), cy = (int)(uv.y * canvas.height), r = (int)brush.Size;
		for (int x = cx - r; x <= cx + r; x++)
			for (int y = cy - r; y <= cy + r; y++)
				if ((x - cx) * (x - cx) + (y - cy) * (y - cy) <= r * r)
					canvas.SetPixel(x, y, Color.Lerp(canvas.GetPixel(x, y), brush.Color, brush.Color.a));
		canvas.Apply();
	}

	// Paints at the nearest surface point when it lies within maxDistance of the point.
	public void PaintNearest(Vector3 point, float maxDistance, P3D_CoordType coord)
	{
		Vector3 nearest = surface.ClosestPoint(point);
		if ((nearest - point).magnitude <= maxDistance)
			Paint(surface.UV(nearest));
	}
}
