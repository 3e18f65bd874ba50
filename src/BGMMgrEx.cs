using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class BGMMgrEx : ManagerBase<BGMMgrEx>
{
	/// <summary>
	/// One clip per BGMType, indexed by its number.
	/// </summary>
	[SerializeField] AudioClip[] clips;

	public void Set(BGMType type)
	{
		AudioSource source = GetComponent<AudioSource>();
		source.clip = clips[(int)type];
		source.loop = true;
		source.Play();
	}
}
