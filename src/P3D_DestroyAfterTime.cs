using UnityEngine;

// This component will destroy its current GameObject after Life has elapsed.
public class P3D_DestroyAfterTime : MonoBehaviour
{
	public float Life = 1.0f;

	protected virtual void Update()
	{
		Life -= Time.deltaTime;

		// Life counts down in seconds of scaled time.
		if (Life <= 0.0f)
		{
			Destroy(gameObject);
		}
	}
}
