/*
 * Sub-panel whose OnOpen and OnClose toggle IsOpen and its GameObject. Opening the parent panel
 * resets it to closed, hidden and at local position zero.
 */
using UnityEngine;

public class SubPanelBase : MonoBehaviour {
	public bool IsOpen{
		get; private set;
	}
	public virtual void OnOpenParentPanel(){
		IsOpen = false;
		gameObject.SetActive(false);
		transform.localPosition = Vector3.zero;
	}
	
	public virtual void OnCloseParentPanel(){

	}

	
	public virtual void OnOpen(){
		IsOpen = true;
		gameObject.SetActive(true);
	}

	public virtual void OnClose(){
		IsOpen = false;
		gameObject.SetActive(false);
	}

	protected void OnClickSound(){
	}
}
