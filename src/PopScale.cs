using UnityEngine;

public class PopScale : MonoBehaviour 
{
	public float minScale = 1f;
	public float maxScale = 2f;
	public float speed = 1f;
	
	void Start () {
		
	}
	
	void Update () {
		// Cos plus 2 ranges over 1 to 3, so scale runs from 2*max - min to 3*max - 2*min, e.g. 3
		// to 5 with the defaults, never down to minScale.
		gameObject.transform.localScale = Vector3.one *
			(((Mathf.Cos(Time.timeSinceLevelLoad * speed) + 2) * (maxScale - minScale)) + minScale);
	}
}
