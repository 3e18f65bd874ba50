using UnityEngine;

/// <summary>
/// Opens and closes the panels under it; all of them are closed at start.
/// </summary>
public class GUIManagerEx : ManagerBase<GUIManagerEx>
{
	GUIPanel[] panels;

	protected override void Awake(){
		base.Awake();
		panels = GetComponentsInChildren<GUIPanel>(true);
		foreach(GUIPanel panel in panels)
			panel.gameObject.SetActive(false);
	}

	public void Open<T>() where T : GUIPanel
	{
		T panel = GetPanel<T>();
		panel.gameObject.SetActive(true);
		panel.OnOpen();
	}

	public void Close<T>() where T : GUIPanel
	{
		Close(GetPanel<T>());
	}

	public void Close(GUIPanel panel)
	{
		panel.OnClose();
		panel.gameObject.SetActive(false);
	}

	/// <summary>
	/// The panel of type T, open or not.
	/// </summary>
	public T GetPanel<T>() where T : GUIPanel
	{
		foreach(GUIPanel panel in panels)
			if(panel is T) return (T)panel;
		return null;
	}
}
