/*
 * Stores persistent progress as integer keys in a SaveSettingFile: paint points, the last used
 * character index, and one unlock flag per character index. Points and unlocks are flushed as soon
 * as they are written.
 */
using UnityEngine;

public class SaveMgr : ManagerBase<SaveMgr> {
	const string PaintPointKey = "PaintPoint";
	/// <summary>
	/// The default equals ResultPanel.GatyaPoint, so a save with no stored points starts with
	/// exactly enough for one draw.
	/// </summary>
	const int PaintPointDefaultValue = 5000;


	const string LastUsedPlayerIndexKey = "LastUsedPlayerIndex";
	const int LastUsedPlayerIndexDefaultValue = 0;


	const string UnLockPlayerKey = "UnLockPlayer";
	const int UnLockPlayerDefaultValue = 0;


	SaveSettingFile settingSave;

	protected override void Awake() {
		base.Awake();
		this.settingSave = new SaveSettingFile("savefile.txt");
	}

	public void ResetSave(){
		this.settingSave.ResetSave();
	}

	public void AddPaintPoint(int num)
	{
		SavePaintPoint( LoadPaintPoint() + num );
		this.settingSave.Flush();
	}

	void SavePaintPoint(int num) 
	{
		this.settingSave.Save(PaintPointKey, num);
	}
	public int LoadPaintPoint() 
	{
		return this.settingSave.Load(PaintPointKey, PaintPointDefaultValue);
	}



	/// <summary>
	/// Unlike the points and unlock writers, this method does not call Flush.
	/// </summary>
	public void SaveLastUsedPlayerIndex(int num) 
	{
		this.settingSave.Save(LastUsedPlayerIndexKey, num);
	}

	public int LoadLastUsedPlayerIndex() 
	{
		return this.settingSave.Load(LastUsedPlayerIndexKey, LastUsedPlayerIndexDefaultValue);
	}

	public void SaveUnLockPlayer(int index, bool unlock)
	{
		// Each character has its own key, such as "UnLockPlayer3", storing 1 for unlocked and 0
		// for locked.
		this.settingSave.Save(UnLockPlayerKey + index, unlock ? 1 : 0 );
		this.settingSave.Flush();
	}

	public bool LoadUnLockPlayer(int index)
	{
		// Index 0 always counts as unlocked, without reading the save.
		if( index == 0 )return true;
		return this.settingSave.Load(UnLockPlayerKey + index, UnLockPlayerDefaultValue) == 1 ? true : false;
	}
}
