/*
 * Scores the result of a match by sampling the main textures of every paintable object in the
 * scene. A pixel counts for the team if it is strongly red and for the enemy if it is strongly
 * green. The counts are published through properties and the IsResultReady flag. When the result
 * screen ends, the painted arena is replaced.
 */
using UnityEngine;
using System.Collections;

public class PaintMgr : ManagerBase<PaintMgr>
{
	[SerializeField] GameObject paintableAreaRoot;
	[SerializeField] GameObject paintableAreaPrefab;

	public bool IsResultReady	{ get; private set; }
	public float AreaCnt		{ get; private set; }
	public float TeamCnt		{ get; private set; }
	public float EnemyCnt		{ get; private set; }
	
	protected override void AwakeResult(){
		base.AwakeResult();
		StartCoroutine(calcPaintArea());
	}
	/// <summary>
	/// One texture is processed per frame, so a scene with N paintables needs about N frames before
	/// IsResultReady turns true.
	/// </summary>
	IEnumerator calcPaintArea()
	{
		IsResultReady = false;
		P3D_Paintable[] paintables	= Object.FindObjectsOfType<P3D_Paintable>();
		int areaCnt = 0;
		int redCnt	= 0;
		int greenCnt= 0;


		for (int i = 0; i < paintables.Length; i++)
		{
			Renderer rend = paintables[i].GetComponent<Renderer>();
			Texture2D tex = rend.material.mainTexture as Texture2D;
			calcTexture(tex, ref areaCnt, ref redCnt, ref greenCnt);

			yield return new WaitForEndOfFrame();
		}	
		Debug.Log("area " + areaCnt + "  red" + redCnt + " grnCnt" + greenCnt);
		AreaCnt = areaCnt;
		TeamCnt = redCnt;
		EnemyCnt = greenCnt;
		IsResultReady = true;
	}
	void calcTexture(Texture2D tex, ref int areaCnt, ref int redCnt, ref int greenCnt)
	{
		// Samples every 5th pixel in both directions. A 512x512 texture gives 103 x 103 = 10609
		// samples, and each one adds to areaCnt.
		const int unit	= 5;
		int width		= tex.width;
		int height		= tex.height;
		for( float x = 0; x < width; x += unit){
			for( float y = 0; y < height; y += unit){
				areaCnt++;
				Color c = tex.GetPixel((int)x, (int)y);
				// A pixel with both red and green at or above 0.8 is counted only as red.
				if(c.r >= 0.8f)redCnt++;
				else if(c.g >= 0.8f)greenCnt++;
			}
		}
	}

	protected override void EndResult(){
		base.EndResult();
		// boostup next game frame to fast load resource
		// The painted arena is replaced with a fresh copy of the prefab so the next game starts
		// unpainted.
		GameObject.Destroy(paintableAreaRoot);
		paintableAreaRoot = GameObject.Instantiate(paintableAreaPrefab);
		Resources.UnloadUnusedAssets();
		System.GC.Collect();
	}

}
