using UnityEngine;

// This component will cause the current mesh to be repainted when you click on it
public class P3D_ClickToPaintSubstep : MonoBehaviour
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

	// The maximum amount of pixels between 
	[Tooltip("The maximum amount of pixels between ")]
	public float StepSize = 1.0f;

	private Camera mainCamera;

	private Vector2 oldMousePosition;

	protected virtual void Update()
	{
		if (mainCamera == null)
		{
			mainCamera = Camera.main;
		}

		// A StepSize of 0 or less would make the step count divide by zero, so painting is
		// skipped.
		if (mainCamera != null && StepSize > 0.0f)
		{
			if (Input.GetKeyDown(Requires) == true)
			{
				oldMousePosition = Input.mousePosition;
			}
			
			if (Input.GetKey(Requires) == true)
			{
				var newMousePosition = (Vector2)Input.mousePosition;
				// One ray per StepSize pixels plus one, e.g. a 10 pixel drag with StepSize 2 gives
				// 6 samples.
				var steps            = Vector2.Distance(oldMousePosition, newMousePosition) / StepSize + 1.0f;

				for (int i = 0; i < steps; i++)
				{
					var mousePosition = Vector2.Lerp(oldMousePosition, newMousePosition, i / steps);

					var ray = mainCamera.ScreenPointToRay(mousePosition);
					var hit = default(RaycastHit);

					// Did we click on this shape?
					if (Physics.Raycast(ray, out hit, float.PositiveInfinity, RaycastMask) == true)
					{
						var p = hit.collider.GetComponent<P3D_Paintable>();

						if (p != null)
						{
							var painter = p.GetPainter();

							painter.SetBrush(Brush);
							painter.Paint(hit.textureCoord);
						}
					}
				}
				
				// Stored so the next frame continues the stroke from here.
				oldMousePosition = newMousePosition;
			}
		}
	}
}
