using UnityEngine;

// This component will throw the prefab from the camera when you click
public class P3D_ClickToThrow : MonoBehaviour
{
	// The prefab we want to throw
	[Tooltip("The prefab we want to throw")]
	public GameObject Prefab;

	// The key that must be held down to mouse look
	[Tooltip("The key that must be held down to mouse look")]
	public KeyCode Requires = KeyCode.Mouse0;

	// The speed the thrown object is given
	[Tooltip("The layer mask used when raycasting into the scene")]
	public float Speed = 10.0f;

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
			var obj = Instantiate(Prefab, ray.origin, Quaternion.LookRotation(ray.direction));
			var body = obj.GetComponent<Rigidbody>();

			if (body != null)
			{
				// Only prefabs with a Rigidbody are given the throw speed.
				body.velocity = obj.transform.forward * Speed;
			}
		}
	}
}
