/*
 * On hitting an Enemy while player-owned, this skill deals damage, stops moving horizontally and
 * plays Explosion, and does not call Remove.
 */
using UnityEngine;

public class ExplosionSkill : SkillObject
{
	void OnTriggerEnter2D(Collider2D other)
	{
		if (other.tag == "Enemy" && !isSkillOfEnemy) {
			//spawn explosion
			EffectHelper.instance.GenExplosionEffect(typeExplosion, isSkillOfEnemy);
			if (hasExplosionSound)
			{
				SoundManager.Instance.ExplosionSound();
			}
			other.gameObject.SendMessage("GetDamage", damage);
			moveSpeedX = 0;
			GetComponent<Animator>().Play("Explosion");
		}		
	}
}
