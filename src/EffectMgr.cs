using UnityEngine;

public class EffectMgr : ManagerBase<EffectMgr>
{
	/// <summary>
	/// Takes an effect back into the pool: it stays hidden until its Init shows it again.
	/// </summary>
	public void Remove(PooledClassBase effect)
	{
		effect.gameObject.SetActive(false);
	}
}
