using UnityEngine;

// This component will cause the current mesh to be repainted when you click on it
public class P3D_ClickToPaint : MonoBehaviour
{
	// The settings for the brush we will paint with
	[Tooltip("The settings for the brush we will paint with")]
	public P3D_Brush Brush;
	
	// The key that must be held down to mouse look
	[Tooltip("The key that must be held down to mouse look")]
	public KeyCode Requires = KeyCode.Mouse0;
	
	// The layer mask used when raycasting into the scene
	[Tooltip("The layer mask used when raycasting into the scene")]
	public LayerMask RaycastMask = -1;
	
	private Camera mainCamera;
	
	protected virtual void Update()
	{
		if (mainCamera == null)
		{
			mainCamera = Camera.main;
		}
		
		if (mainCamera != null && Input.GetKey(Requires) == true)
		{
			var ray = mainCamera.ScreenPointToRay(Input.mousePosition);
			var hit = default(RaycastHit);

			// Did we click on this shape?
			if (Physics.Raycast(ray, out hit, float.PositiveInfinity, RaycastMask) == true)
			{
				var p = hit.collider.GetComponent<P3D_Paintable>();

				if (p != null)
				{
					var painter = p.GetPainter();

					painter.SetBrush(Brush);
					// Paints at the hit UV in the brush's default coordinates.
					painter.Paint(hit.textureCoord);
				}
			}
		}
	}
}
