/*
 * Destroys its GameObject five seconds after Start runs.
 */
using UnityEngine;

public class DestroyLater : MonoBehaviour {

	float DestoryTime = 5f;

	void Start () {
		Destroy(gameObject, DestoryTime);
	}
	
}
