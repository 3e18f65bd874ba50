/*
 * An EffectBase with no added behavior; it only gives a separate type.
 */
using UnityEngine;

public class HitEffect : EffectBase
{
}
