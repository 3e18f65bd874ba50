/*
 * Receives animation events from the present animation and forwards them to PresentPanel and the
 * sound manager.
 */
using UnityEngine;

public class PresentAnim : MonoBehaviour {
	public void OnEndAnim()
	{
		SingletonMonoBehaviour<GUIManagerEx>.Instance.GetPanel<PresentPanel>().OnEndAnim();
	}

	public void ChargeSound()
	{
		SingletonMonoBehaviour<SoundEffectMgr>.Instance.Set( SoundEffectMgr.SEType.Present_Charge );
	}

	public void OpenSound()
	{
		SingletonMonoBehaviour<SoundEffectMgr>.Instance.Set( SoundEffectMgr.SEType.Present_Open );
	}
}
