using UnityEngine;

public class PopScale : MonoBehaviour 
{
	public float minScale = 1f;
	public float maxScale = 2f;
	public float speed = 1f;
	
	void Start () {
		
	}
	
	void Update () {
		// Cos plus 1, halved, ranges over 0 to 1, so scale runs from minScale to maxScale.
		gameObject.transform.localScale = Vector3.one *
			(((Mathf.Cos(Time.timeSinceLevelLoad * speed) + 1) / 2 * (maxScale - minScale)) + minScale);
	}
}
