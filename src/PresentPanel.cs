/*
 * Plays the present animation for one draw. On opening it rolls a character, then waits for the
 * animation's end event before enabling the tap area. A tap tells ResultPanel the draw is finished
 * and closes this panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class PresentPanel : GUIPanel {
	[SerializeField] Animation anim;
	[SerializeField] Image itemImage;
	[SerializeField] Text itemName;
	[SerializeField] Text itemExpalin;
	[SerializeField] GameObject tapDetect;

	public override void OnOpen()
	{
		base.OnOpen();
		anim.Play("present");
		// The draw and unlock happen at open time, before the animation plays out.
		calcGatyaResult();
		tapDetect.SetActive(false);
	}

	public void OnEndAnim()
	{
		tapDetect.SetActive(true);
	}

	public void OnPressTapDetect()
	{
		GUIManagerEx.Instance.GetPanel<ResultPanel>().OnEndGatyaDirection();
		GUIManagerEx.Instance.Close<PresentPanel>();
	}

	void calcGatyaResult()
	{
		int index = SingletonMonoBehaviour<ResourceMgr>.Instance.GetRandomIndex();
		ResouceData data = SingletonMonoBehaviour<ResourceMgr>.Instance.GetData(index);

		// The drawn character becomes the current player and is unlocked in the save, even if it
		// was unlocked before.
		SingletonMonoBehaviour<PlayerMgr>.Instance.SetPlayerUsedIndex(index);
		SingletonMonoBehaviour<SaveMgr>.Instance.SaveUnLockPlayer(index, true);
		itemImage.sprite	= SingletonMonoBehaviour<ResourceMgr>.Instance.LoadPlayerThumb(index);
		itemName.text		= data.DispName;
		itemExpalin.text	= data.Explain;
	}
}
