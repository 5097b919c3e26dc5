/*
 * Base projectile that adds damage, owner side, effect type and a sound toggle to MoveAbleObject's
 * motion. A trigger hit on the opposite side (Enemy when player-owned, Player when enemy-owned)
 * damages it and calls Remove. Meeting a Skill-tagged object destroys both, and leaving view calls
 * Remove.
 */
using UnityEngine;

public class SkillObject : MoveAbleObject
{
	public float damage;
	public bool isSkillOfEnemy;
	public int typeExplosion;
	public bool hasExplosionSound = true;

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
			Remove();
		}		

		if (other.tag == "Player" && isSkillOfEnemy) {
			EffectHelper.instance.GenExplosionEffect(typeExplosion, isSkillOfEnemy);
			if (hasExplosionSound)
			{
				// Type 5 plays the hit sound instead of the explosion, and only in the enemy-owned
				// branch.
				if (typeExplosion != 5) {
					SoundManager.Instance.ExplosionSound();
				} else {
					SoundManager.Instance.HitSound();
				}
				
			}
			other.gameObject.SendMessage("GetDamage", damage);
			Remove();
		}
		// There is no owner check, so any two Skill-tagged objects cancel out; other.gameObject is
		// still usable after Destroy because Unity defers destruction to the end of the frame.
		if (other.tag == "Skill") {
			Destroy(other.gameObject);
			Remove();
			SoundManager.Instance.ExplosionSound();
			EffectHelper.instance.GenExplosionEffect(typeExplosion, other.gameObject.transform);
		}
	}

	/// <summary>
	/// Unity calls this when no camera renders the object any longer.
	/// </summary>
	void OnBecameInvisible()
	{
		Remove();
	}
}
