using UnityEngine;

// This component will paint all P3D_Paintable components that intersect the line from the screen to the world
public class P3D_ClickToPaintAll : MonoBehaviour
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
			
			// Paint all P3D_Paintables between hit and start
			P3D_Paintable.PaintBetweenNearest(ray.GetPoint(mainCamera.nearClipPlane), ray.GetPoint(mainCamera.farClipPlane), Brush, RaycastMask, P3D_CoordType.UV1);
		}
	}
}
