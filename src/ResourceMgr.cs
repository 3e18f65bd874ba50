/*
 * Holds the serialized list of playable characters and loads each character's prefab and thumbnail
 * from Resources by index. The index also selects a character by weighted random draw. At Start,
 * any entry with a weight of zero or less gets an equal share of whatever probability the other
 * entries leave unused.
 */
using UnityEngine;
using System.Collections.Generic;

public class ResourceMgr : ManagerBase<ResourceMgr> {
	const string prefabPath = "Player/";
	const string texPath	= "PlayerTex/";
	[SerializeField] List<ResouceData> data;
	public int DataNum { get { return data.Count; } }


	protected override void Start(){
		base.Start();
		deciedeRandomPercent();
	}

	public Player LoadPlayerPrefab(int index)
	{
		// Only indices past the end are checked. In that case the error is logged and null is
		// returned.
		if( this.data.Count <= index ){
			Debug.LogError("out of range " + index + "/" + data.Count);
			return null;
		}

		Player p = Resources.Load<Player>(prefabPath + data[index].PrefabName);
		if( p == null ){
			Debug.LogError("Cannnot laod Player/" + data[index].PrefabName);
		}
		return p;
	}

	public Sprite LoadPlayerThumb(int index)
	{
		if( this.data.Count <= index ){
			Debug.LogError("out of range " + index + "/" + data.Count);
			return null;
		}
		// Thumbnails use the same PrefabName as the prefab, but are loaded from the PlayerTex
		// folder.
		Sprite p = Resources.Load<Sprite>(texPath + data[index].PrefabName);
		if( p == null ){
			Debug.LogError("Cannnot laod PlayerTex/" + data[index].PrefabName);
		}
		return p;
	}


	public ResouceData GetData(int index)
	{
		if( this.data.Count <= index ){
			Debug.LogError("out of range " + index + "/" + data.Count);
			return null;
		}
		return this.data[index];
	}

	/// <summary>
	/// Walks the cumulative weights: with weights 0.2, 0.3, 0.5 and r = 0.6, the result is index 2.
	/// If the weights total less than r, the last index is returned.
	/// </summary>
	public int GetRandomIndex()
	{
		float r = Random.Range(0f, 1f);
		int index = 0;
		foreach( var d in data )
		{
			r -= d.GatyaPer;
			if( r <= 0 )break;
			index++;
		}
		return Mathf.Min(index, data.Count - 1);
	}


	/// <summary>
	/// Example: weights 0.5, 0 and 0 sum to 0.5 with two unset entries, so each unset entry gets (1
	/// - 0.5) / 2 = 0.25. Positive weights are never changed.
	/// </summary>
	void deciedeRandomPercent()
	{
		float sum	= 0;
		int defaultCnt = 0;
		foreach( var d in data ){
			sum	+= d.GatyaPer;
			if (d.GatyaPer <= 0)defaultCnt++;
		}
		float defalutTotal = 1f - sum;
		float defaultPer = defalutTotal / defaultCnt;
		foreach( var d in data ){
			if( d.GatyaPer <= 0 )d.GatyaPer = defaultPer;
		}
	}
}


[System.Serializable]
public class ResouceData
{
	public string PrefabName;
	public string DispName;
	public string Explain;
	public float GatyaPer;
}
