/*
 * One entry in the character select list, showing a character's name, description and thumbnail
 * from ResourceMgr. Locked characters have the thumbnail tinted black.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerSelectItem : MonoBehaviour {
	public int ID;
	public bool isUnLock;
	[SerializeField] Text nameText;
	[SerializeField] Text explainText;
	[SerializeField] Image thumb;

	public void Init(int id)
	{
		// ID must be set before UpdateData, because that method uses it to look up the unlock
		// state.
		ID = id;
		UpdateData();
		ResouceData data = SingletonMonoBehaviour<ResourceMgr>.Instance.GetData(id);
		nameText.text		= data.DispName;
		explainText.text	= data.Explain;
		thumb.sprite		= SingletonMonoBehaviour<ResourceMgr>.Instance.LoadPlayerThumb(id);
	}

	public void UpdateData()
	{
		isUnLock = SingletonMonoBehaviour<SaveMgr>.Instance.LoadUnLockPlayer(ID);
		thumb.color = isUnLock ? Color.white : Color.black;
	}
}
