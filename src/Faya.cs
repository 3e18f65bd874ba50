/*
 * On start, switches background music to the Special type and then removes this component.
 */
using UnityEngine;

public class Faya : MonoBehaviour 
{
	void Start () {
		SingletonMonoBehaviour<BGMMgrEx>.Instance.Set(BGMType.Special);
		Destroy(this);
	}

}
