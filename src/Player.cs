/*
 * Tracks the player's fuel. It drains by 1 per second, halved while SumiSlipper reports slipping,
 * and also drops by damage. Update refreshes the GUI fuel gauge, beeps once at 30% and calls
 * onDead at zero or below. Init must run first; until then CurrentFuel is 0 and each Update calls
 * onDead.
 */
using UnityEngine;

public class Player : MonoBehaviour 
{
	float CurrentFuel;
	[SerializeField] float Fuel = 100;
	float timeUseFuel = 1;
	SumiSlipper slipper;
	bool isBeepLowFuel = false;

	public void Init(){
		CurrentFuel = Fuel;
		slipper = GetComponent<SumiSlipper>();
	}

	void Update () 
	{
		float useFuel = timeUseFuel * Time.deltaTime;
		if(slipper != null)
			useFuel *= slipper.IsSlip ? 0.5f : 1f;
		
		CurrentFuel -= useFuel;
		// CurrentFuel > 0 keeps the beep from sounding on the frame the fuel runs out.
		if(isBeepLowFuel == false && CurrentFuel / Fuel <= 0.3f && CurrentFuel > 0){
			isBeepLowFuel = true;
			SingletonMonoBehaviour<SoundEffectMgr>.Instance.Set(SoundEffectMgr.SEType.Low_Fuel);
		}

		SingletonMonoBehaviour<GUIManagerEx>.Instance.GetPanel<GamePanel>().SetFuel(CurrentFuel / Fuel);
		
		if(CurrentFuel <= 0)
			onDead();
	}
	
	public void OnDamage(float power){
		CurrentFuel -= power;
	}
	
	public void OnFallDown() {
		onDead();
	}

	/// <summary>
	/// Switches off every child AudioSource before PlayerMgr handles the death.
	/// </summary>
	void onDead(){
		AudioSource[] audioSources = GetComponentsInChildren<AudioSource>();
		foreach(AudioSource audio in audioSources)
			audio.enabled = false;
		
		SingletonMonoBehaviour<PlayerMgr>.Instance.PlayerIsDead();
	}
}
