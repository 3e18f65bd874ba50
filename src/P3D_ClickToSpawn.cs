using UnityEngine;

// This component will cause the current shape to be spawned when you click on it
public class P3D_ClickToSpawn : MonoBehaviour
{
	// The prefab we want to spawn
	[Tooltip("The prefab we want to spawn")]
	public GameObject Prefab;
	
	// The key that must be held down to spawn
	[Tooltip("The key that must be held down to spawn")]
	public KeyCode Requires = KeyCode.Mouse0;
	
	// The layer mask used when raycasting into the scene
	[Tooltip("The layer mask used when raycasting into the scene")]
	public LayerMask RaycastMask = -1;
	
	// How far from the hit point the position should be offset
	[Tooltip("How far from the hit point the position should be offset")]
	public float Offset = 0.1f;

	private Camera mainCamera;

	protected virtual void Update()
	{
		if (mainCamera == null)
		{
			mainCamera = Camera.main;
		}
		
		// Only run this code once
		if (Prefab != null && mainCamera != null && Input.GetKeyDown(Requires) == true)
		{
			var ray = mainCamera.ScreenPointToRay(Input.mousePosition);
			var hit = default(RaycastHit);

			// Did we click on any shape?
			if (Physics.Raycast(ray, out hit, float.PositiveInfinity, RaycastMask) == true)
			{
				Debug.Log("spawn");
				// Offset along the surface normal so the spawn sits just off the surface.
				Instantiate(Prefab, hit.point + hit.normal * Offset, transform.rotation);
			}
		}
	}
}
