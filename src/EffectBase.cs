/*
 * Pooled effect base class. Init starts a coroutine that waits lifeTime seconds and then passes
 * the effect to EffectMgr.Remove, but only if the object is still active.
 */
using UnityEngine;
using System.Collections;

public class EffectBase : PooledClassBase
{
	[SerializeField] protected float lifeTime = 1f;

	public override void Init(){
		base.Init();
		StartCoroutine(DestroyAtEndOfLife());
	}
	
	protected virtual IEnumerator DestroyAtEndOfLife()
	{
		yield return new WaitForSeconds(lifeTime);
		OnDestroyEffect();
	}

	protected virtual void OnDestroyEffect(){
		if(gameObject.activeSelf)
			SingletonMonoBehaviour<EffectMgr>.Instance.Remove(this);
	}
}
