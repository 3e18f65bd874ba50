/*
 * Plays one-shot sound effects looked up by SEType from a serialized clip list. After a sound
 * plays, others are dropped for 3 frames unless they have a higher priority than the last sound
 * played. Volume is switched between 0.8 and 0.
 */
using UnityEngine;
using System.Collections.Generic;

[RequireComponent(typeof(AudioSource))]
public class SoundEffectMgr : ManagerBase<SoundEffectMgr>
{
	const int SoundIntervalFrame = 3;
	const float DefaultVolume = 0.8f;

	public enum SEType {
		Present_Charge,
		Present_Open,
		Low_Fuel,
		PIPIPI,
		Whistle,
		BOM,
	}


	[SerializeField]
	public List<SoundEffectClip> SoundClips;
	Dictionary<SEType, SoundEffectClip> soundDic;

	protected override void Awake()
	{
		base.Awake();
		initDic();
		// Sets a starting clip so that the priority comparison in Set always has a clip to read.
		if( SoundClips != null && SoundClips.Count > 0 )lastPleyedSound = SoundClips[0];
	}

	void initDic()
	{
		soundDic = new Dictionary<SEType, SoundEffectClip>();
		// Dictionary.Add throws if two list entries share the same type.
		foreach( var x in SoundClips ){ soundDic.Add( x.type, x ); }
	}


	int NextAllowedSoundTime;
	SoundEffectClip lastPleyedSound;

	public void Set(SEType type)
	{
		bool bPlayNow = false;
		SoundEffectClip clip;
		soundDic.TryGetValue(type, out clip);
		if( clip == null ){ Debug.LogError("Not Found Sound : " + type.ToString()); return; }
		// sound is not overrapped
		if( Time.frameCount >= NextAllowedSoundTime ){
			bPlayNow = true;
		}
		// sound is overrapped but priority is higher 
		else if( lastPleyedSound.priority < clip.priority )
		{
			bPlayNow = true;
		}

		if( bPlayNow ){
			NextAllowedSoundTime = Time.frameCount + SoundIntervalFrame;
			lastPleyedSound = clip;
			GetComponent<AudioSource>().PlayOneShot( clip.audioClip );
		}
	}


	public void SetVolumeOnOff(bool isOn)
	{
		if( isOn ){
			GetComponent<AudioSource>().volume = DefaultVolume;
		}
		else{
			GetComponent<AudioSource>().volume	= 0;
		}
	}
}


[System.Serializable]
public class SoundEffectClip {
	public SoundEffectMgr.SEType type;
	public AudioClip audioClip;
	public float priority = 1.0f;
}
