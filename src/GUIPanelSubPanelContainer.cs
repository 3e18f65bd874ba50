/*
 * A panel that collects its SubPanelType children on Awake, keys them by their concrete runtime
 * type, and opens, closes or returns one by generic type. Each sub-panel starts reset to local
 * position zero and inactive. Opening or closing this panel forwards OnOpenParentPanel or
 * OnCloseParentPanel to every sub-panel.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class GUIPanelSubPanelContainer<SubPanelType> : GUIPanel where SubPanelType : SubPanelBase
{
	SubPanelType[] subPanels = null;
	Dictionary<System.Type, SubPanelType> subPanelDic = null;
	protected virtual void Awake(){
		subPanels = GetComponentsInChildren<SubPanelType>();
		initSubPanels();
	}
	private void initSubPanels() {
		subPanelDic = new Dictionary<System.Type, SubPanelType>();
		foreach(SubPanelType sub in subPanels) {
			// Add throws if two children share a concrete type, so each sub-panel type may appear
			// only once.
			subPanelDic.Add(sub.GetType(), sub);
		}
		foreach (SubPanelType sub in subPanels) {
			sub.transform.localPosition = Vector3.zero;
			sub.gameObject.SetActive(false);
		}
	}

	public override void OnOpen(){
		base.OnOpen();
		foreach(SubPanelType sub in subPanels) sub.OnOpenParentPanel();
	}

	public override void OnClose(){
		base.OnClose();
		foreach(SubPanelType sub in subPanels) sub.OnCloseParentPanel();
	}

	public T OpenSubPanel<T>() where T:SubPanelType
	{
		// typeof(T) must equal the stored type exactly; asking for a base type that was never
		// registered throws KeyNotFoundException.
		SubPanelType sp = subPanelDic[typeof(T)];
		sp.OnOpen();
		return (T)sp;
	}

	public T CloseSubPanel<T>() where T:SubPanelType
	{
		SubPanelType sp = subPanelDic[typeof(T)];
		sp.OnClose();
		return (T)sp;
	}
	
	public T GetSubPanel<T>() where T:SubPanelType
	{
		SubPanelType sp = subPanelDic[typeof(T)];
		return (T)sp;
	}

	public void CloseAllSubPanel(){
		foreach(var pair in subPanelDic) {
			pair.Value.OnClose();
		}
	}
}
