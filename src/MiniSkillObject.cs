/*
 * When it hits the opposing side's tag, this skill spawns the effect, plays the mini explosion
 * sound (or, when enemy-owned, the hit sound for type 5), deals damage and calls Remove;
 * Skill-tagged contacts are not handled.
 */
using UnityEngine;

public class MiniSkillObject : SkillObject {

	void OnTriggerEnter2D(Collider2D other)
	{
		if (other.tag == "Enemy" && !isSkillOfEnemy) {
			EffectHelper.instance.GenExplosionEffect(typeExplosion, isSkillOfEnemy);
			if (hasExplosionSound)
			{
				SoundManager.Instance.MakeMiniExplosionSound();
			}
			other.gameObject.SendMessage("GetDamage", damage);
			Remove();
		}	
		
		if (other.tag == "Player" && isSkillOfEnemy) {
			EffectHelper.instance.GenExplosionEffect(typeExplosion, isSkillOfEnemy);
			if (hasExplosionSound)
			{
				if (typeExplosion != 5) {
					SoundManager.Instance.MakeMiniExplosionSound();
				} else {
					SoundManager.Instance.HitSound();
				}
				
			}
			other.gameObject.SendMessage("GetDamage", damage);
			Remove();
		}
	}
}
