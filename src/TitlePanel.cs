using UnityEngine;
using UnityEngine.UI;
using System.Collections;

/// <summary>
/// Title screen with a vertical list of characters. Up and down buttons move the selection only
/// between unlocked entries, and tapping the panel starts a game with the selected character. The
/// list is built at the end of the frame after opening. The selection starts from the saved
/// last-used index.
/// </summary>
public class TitlePanel : GUIPanel {
	[SerializeField] PlayerSelectItem itemPrefab;
	[SerializeField] GameObject itemRoot;

	PlayerSelectItem[] items;

	[SerializeField] Button UpButton;
	[SerializeField] Button DownButton;
	int CurrentIndex;
	float itemSizeY = 80;


	#region GUI Methods
	public override void OnOpen()
	{
		base.OnOpen();
		StartCoroutine(coroutineInitLater());
	}

	public void OnPressFullScreen()
	{
		Screen.fullScreen = !Screen.fullScreen;
	}
	#endregion
	

	IEnumerator coroutineInitLater()
	{
		yield return new WaitForEndOfFrame();
		CurrentIndex = SingletonMonoBehaviour<SaveMgr>.Instance.LoadLastUsedPlayerIndex();
		initPlayerSelectItem();
	}


	void initPlayerSelectItem()
	{
		// Items are created only on the first open. Later opens only refresh each item's unlock
		// state.
		if( items == null )
		{
			int num = SingletonMonoBehaviour<ResourceMgr>.Instance.DataNum;
			items = new PlayerSelectItem[num];
			for( int i = 0; i < num; ++i )
			{
				var item = Instantiate(itemPrefab);
				item.transform.parent = this.itemRoot.transform;
				item.transform.localScale = Vector3.one;
				// Each item sits 80 units below the previous one.
				item.transform.localPosition = new Vector3(0, -i * itemSizeY, 0 );
				item.Init(i);
				items[i] = item;
			}
		}
		else{
			foreach( var x in items ){
				x.UpdateData();
			}
		}

		updatePositionAndButton();
		Debug.Log("current index " + CurrentIndex);
	}

	public void OnPressUp()
	{
		CurrentIndex = CheckUpperSelectable();
		Debug.Log("up current index " + CurrentIndex);
		updatePositionAndButton();
	}

	public void OnPressDown()
	{
		CurrentIndex = CheckDownnerSelectable();
		Debug.Log("down current index " + CurrentIndex);
		updatePositionAndButton();
	}

	void updatePositionAndButton()
	{
		// Item i is at -i*80 inside the root, so shifting the root up by CurrentIndex*80 puts the
		// selected item at the root's origin.
		itemRoot.transform.localPosition = new Vector3(0, CurrentIndex * itemSizeY, 0 );
		UpButton.interactable	= CheckUpperSelectable()	!= -1 ? true : false;
		DownButton.interactable	= CheckDownnerSelectable()	!= -1 ? true : false;
	}

	int  CheckUpperSelectable()
	{
		int selectableIndex = -1;
		// Returns the nearest unlocked index above the current one, or -1 if there is none; -1
		// disables the matching button.
		for( int i = CurrentIndex -1 ; i >= 0; --i ){
			if( items[i].isUnLock ){
				selectableIndex = i;break;
			}
		}
		return selectableIndex;
	}
	int  CheckDownnerSelectable()
	{
		int selectableIndex = -1;
		for( int i = CurrentIndex +1 ; i < items.Length; ++i ){
			if( items[i].isUnLock ){
				selectableIndex = i;break;
			}
		}
		return selectableIndex;
	}

	public void OnTapTitlePanel()
	{
		
		// Saving the index here also records it as the last used character through SaveMgr.
		SingletonMonoBehaviour<PlayerMgr>.Instance.SetPlayerUsedIndex(CurrentIndex);
		SingletonMonoBehaviour<GameMgr>.Instance.OnInitGame();
	}
}
