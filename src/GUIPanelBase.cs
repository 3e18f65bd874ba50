/*
 * Empty virtual hooks for panel open, close, the back key and the click sound.
 */
using UnityEngine;

public class GUIPanelBase : MonoBehaviour {
	
	public virtual void OnOpen(){

	}
	public virtual void OnClose(){

	}
	
	//戻るキー
	public virtual void OnBackKeyDown(){

	}

	protected virtual void OnClickSound(){

	}
}
