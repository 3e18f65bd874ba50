/*
 * Effect whose lifetime equals its particle system's duration. Init clears and restarts the
 * particles and sets lifeTime before base.Init starts the timer. At the end, the particles are
 * cleared and stopped before the pool removal.
 */
using UnityEngine;

public class ParticleSystemEffect : EffectBase
{
	public override void Init(){
		GetComponent<ParticleSystem>().Clear();
		GetComponent<ParticleSystem>().Play();
		lifeTime = GetComponent<ParticleSystem>().duration;
		base.Init();
	}

	protected override void OnDestroyEffect()
	{
		GetComponent<ParticleSystem>().Clear();
		GetComponent<ParticleSystem>().Stop();
		base.OnDestroyEffect();
	}
}
