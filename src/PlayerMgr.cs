/*
 * Owns the player and enemy instances for one match. Entering the game spawns the chosen player at
 * spawnPos and one enemy at each object tagged EnemySpawnPos. On the player's death it switches
 * the game to the result state, stops the enemies and flies a camera down from above the player.
 * When the result screen ends, all spawned objects are destroyed.
 */
using UnityEngine;

public class PlayerMgr : ManagerBase<PlayerMgr>
{
	[System.NonSerialized] public Player player;
	public int PlayerIndex { get { return playerIndex; } }
	[SerializeField] int playerIndex;

	[SerializeField] GameObject spawnPos;
	[SerializeField] NavMeshAI enemyPrefab;
	NavMeshAI[] enemies;


	[SerializeField] GameObject gameEndCamera;
	Vector3 gameEndCameraDefPos;

	protected override void Start(){
		base.Start();
		// The camera's starting position is saved once so that each game-end fly-in finishes at
		// the same spot.
		gameEndCameraDefPos = gameEndCamera.transform.position;
	}

	public void SetPlayerUsedIndex(int index)
	{
		playerIndex = index;
		SingletonMonoBehaviour<SaveMgr>.Instance.SaveLastUsedPlayerIndex(index);
	}

	protected override void AwakeInGame(){
		base.AwakeInGame();
		spawnPlayer();
		spawnEnemy();
		gameEndCamera.SetActive(false);
		SetPlayerUsedIndex(playerIndex);
	}
	void spawnPlayer()
	{
		Player prefab = SingletonMonoBehaviour<ResourceMgr>.Instance.LoadPlayerPrefab(playerIndex);
		player = Object.Instantiate(prefab);
		player.transform.position = spawnPos.transform.position;
		player.transform.rotation = spawnPos.transform.rotation;
		player.Init();
	}
	void spawnEnemy()
	{
		GameObject[] spawnPoses = GameObject.FindGameObjectsWithTag("EnemySpawnPos");
		enemies = new NavMeshAI[spawnPoses.Length];
		for( int i = 0; i < enemies.Length; ++i ){
			enemies[i] = Object.Instantiate(enemyPrefab);
			enemies[i].transform.position = spawnPoses[i].transform.position;
			enemies[i].transform.rotation = spawnPoses[i].transform.rotation;
		}
	}

	protected override void EndResult()
	{
		base.EndResult();

		Object.Destroy(player.gameObject);
		foreach( var e in enemies)Object.Destroy(e.gameObject);
	}

	public void PlayerIsDead()
	{
		// Calls made outside the in-game state are ignored, so a second death report cannot start
		// the result state again.
		if( GameMgr.Instance.state != GameState.InGame )return;

		GameMgr.Instance.OnInitReult();
		foreach(var e in enemies)e.OnEndInGame();
		startGameEndCamera();
	}


	void startGameEndCamera(){
		gameEndCamera.SetActive(true);
		gameEndCamera.transform.position = this.gameEndCameraDefPos;
		// MoveFrom starts the camera 5 units above the player and eases it back to the saved
		// default position over 5 seconds.
		iTween.MoveFrom(gameEndCamera,
		                iTween.Hash(
			"x",	player.transform.position.x,
			"y",	player.transform.position.y + 5,
			"z",	player.transform.position.z,
			"time",	5f,
			"easetype", iTween.EaseType.easeInOutSine
		));
	}
}
