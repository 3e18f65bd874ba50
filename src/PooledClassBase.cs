using UnityEngine;

public class PooledClassBase : MonoBehaviour
{
	/// <summary>
	/// Shows the object again when it is taken from the pool.
	/// </summary>
	public virtual void Init(){
		gameObject.SetActive(true);
	}
}
