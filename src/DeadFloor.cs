/*
 * Trigger volume that destroys whatever falls in. A Player takes 100 damage and gets a spawned
 * effect. Otherwise a NavMeshAI gets the effect and is then switched off through OnFallDown.
 */
using UnityEngine;

public class DeadFloor : MonoBehaviour 
{
	[SerializeField] GameObject effectPrefab;

	void OnTriggerEnter(Collider other) 
	{
		// The parent lookup lets a collider on any child object count as the player.
		Player player = other.gameObject.GetComponentInParent<Player>();
		if (player != null) {
			player.OnDamage(100);
			SpawnEffect(other.transform.position);
			return;
		}else{
			NavMeshAI navmeshAi = other.gameObject.GetComponentInParent<NavMeshAI>();
			if(navmeshAi != null){
				SpawnEffect(other.transform.position);
				navmeshAi.OnFallDown();
			}
		}
	}

	void SpawnEffect(Vector3 pos){
		GameObject go = Instantiate (effectPrefab);
		go.transform.position = pos;
	}

}
