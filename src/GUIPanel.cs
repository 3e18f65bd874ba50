/*
 * A panel that can ask GUIManagerEx to close itself through CloseSelf.
 */
using UnityEngine;

//GUI Panelの基底クラス
[System.Serializable]
public class GUIPanel : GUIPanelBase
{
	
	protected void CloseSelf(){
		SingletonMonoBehaviour<GUIManagerEx>.Instance.Close(this);
	}
}
