/*
 * Steers an AI car by moving a detached waypoint object toward the player along a NavMesh path.
 * Start unparents the waypoint and plans a first path. While the game is in progress, Update
 * checks for being stuck every frame and re-plans at most every 0.2 seconds. OnEndInGame switches
 * off CarAIControl and parents the waypoint back to the car.
 */
using UnityEngine;
using UnityStandardAssets.Vehicles.Car;

public class NavMeshAI : MonoBehaviour {
	const float CheckInterval = 0.2f;
	
	[SerializeField] GameObject waypoint;
	GameObject player;
	NavMeshPath path;
	float nextCheckTime;

	Vector3 lastPos;
	float stuckTime;
	
	void Start() {
		player = SingletonMonoBehaviour<PlayerMgr>.Instance.player.gameObject;
		path = new NavMeshPath();
		waypoint.transform.parent = null;
		
		calcPos();
	}

	void Update () 
	{
		if(SingletonMonoBehaviour<GameMgr>.Instance.state != GameState.InGame)
			return;

		stuckCheck();
		if (nextCheckTime > Time.time) 
			return;
		nextCheckTime = Time.time + CheckInterval;

		Vector3 delta = transform.position - waypoint.transform.position;
		float diff = (transform.position - player.transform.position).sqrMagnitude;
		// Squared distances with a factor of 5 mean the waypoint jumps onto the player when the
		// player is at most about 0.45 times as far as the waypoint. Example: player 4 units away
		// gives 16 × 5 = 80; waypoint 9 units away gives 81, so it jumps.
		if(diff * 5 <= delta.sqrMagnitude){
			waypoint.transform.position = player.transform.position;
			return;
		}else if(delta.sqrMagnitude >= 30){
			return;
		}
		

		calcPos ();
	}

	void calcPos() {
		// Area mask 1 limits the path to the first NavMesh area. Corner 0 is the start point, so
		// corner 1 is the next target.
		NavMesh.CalculatePath (transform.position, player.transform.position, 1, path);
		if (path.corners.Length > 1) {
			waypoint.transform.position = path.corners [1];
		}
	}
	
	void stuckCheck() {
		const float stuckInterval = 10f;
		// Moving no more than 1 unit from lastPos counts as stuck. After 10 seconds stuck, with
		// the player at least 10 units away, the car backs up 3 units and re-plans.
		if ((lastPos - transform.position).sqrMagnitude <= 1f) {
			stuckTime += Time.deltaTime;
			if(stuckTime >= stuckInterval){
				float diff = (player.transform.position - transform.position).sqrMagnitude;
				if(diff >= 100){
					transform.position += transform.forward * -3;
					stuckTime = 0f;
					calcPos();
				}
			}
		} else {
			lastPos = transform.position;
			stuckTime = 0f;
		}
	}

	void OnDrawGizmos() {
		if (waypoint == null || path == null)
			return;

		Vector3 before = waypoint.transform.position;
		foreach(var p in path.corners) {
			Gizmos.DrawLine(before, p);
			before = p;
		}
	}

	public void OnEndInGame() {
		GetComponent<CarAIControl>().enabled = false;
		waypoint.transform.parent = transform;
	}

	public void OnFallDown(){
		gameObject.SetActive(false);
	}
}
