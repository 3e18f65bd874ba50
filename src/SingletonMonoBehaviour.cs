using UnityEngine;

/// <summary>
/// The one object of type T in the scene, found on first use and found again once it is destroyed.
/// </summary>
public class SingletonMonoBehaviour<T> : MonoBehaviour where T : MonoBehaviour
{
	static T instance;

	public static T Instance {
		get {
			if (instance == null)
				instance = FindObjectOfType<T>();
			return instance;
		}
	}
}
