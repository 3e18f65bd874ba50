/*
 * Wrapper over Unity's PlayerPrefs for int, float and string values. The constructor does not use
 * fileName, so every instance reads and writes the same store. Flush forces pending writes to
 * disk.
 */
using UnityEngine;

//セーブデータを扱うクラス
public class SaveSettingFile 
{
	public SaveSettingFile (string fileName) {
	}

	public void Save (string Key, int value){
		PlayerPrefs.SetInt(Key, value);
	}
	
	public void Save (string Key, float value){
		PlayerPrefs.SetFloat(Key, value);
	}
	
	public void Save (string Key, string value){
		PlayerPrefs.SetString(Key, value);
	}

	public bool HasKey(string Key){
		return PlayerPrefs.HasKey(Key);
	}
	
	public void Flush(){
		PlayerPrefs.Save();
	}
	
	public int Load(string Key, int defaultValue){
		return PlayerPrefs.GetInt(Key, defaultValue);
	}
	public float Load(string Key, float defaultValue){
		return PlayerPrefs.GetFloat(Key, defaultValue);
	}
	public string Load(string Key, string defaultValue){
		return PlayerPrefs.GetString(Key, defaultValue);
	}
	
	/// <summary>
	/// Deletes every PlayerPrefs key, including any written outside this class.
	/// </summary>
	public void ResetSave(){
		PlayerPrefs.DeleteAll();
	}
}
