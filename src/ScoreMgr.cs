/*
 * Keeps a score that is reset to zero when a game starts and increased through AddScore.
 */
using UnityEngine;

public class ScoreMgr : ManagerBase<ScoreMgr>
{
	public int Score { get; private set; }

	protected override void StartInGame(){
		base.StartInGame();
		Score = 0;
	}

	public void AddScore(int addNum)
	{
		Score += addNum;
	}
}
