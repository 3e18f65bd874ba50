using UnityEngine;

/// <summary>
/// Base of the managers. GameMgr calls the state hooks by name on a change of state: End of the old
/// state, then Awake and Start of the new one.
/// </summary>
public class ManagerBase<T> : SingletonMonoBehaviour<T> where T : MonoBehaviour
{
	protected virtual void Awake(){
	}
	protected virtual void Start(){
	}
	protected virtual void Update(){
	}

	protected virtual void AwakeInGame(){
	}
	protected virtual void StartInGame(){
	}
	protected virtual void AwakeResult(){
	}
	protected virtual void EndResult(){
	}
}
