/*
 * Enemy that may block a hit by chance. A block halves the damage, shows the defend text and may
 * switch the game to defend mode, and UseSpecial does not check canGetHit.
 */
using UnityEngine;

public class DefendEnemy : EnemyControler {

	public float percentUseSpecial;
	public float specialSkillDamage;
	public float percentCounter;

	protected override void GetDamage(float damage)
	{
		if(health < 0)
		{
			return ;
		}

		if(Random.value < percentUseSpecial)
		{
			// use special
			UseSpecial(damage);
		}
		else
		{
			base.GetDamage(damage);
		}
	}

	public void UseSpecial(float damage)
	{
		// Blocked hits cost half, so 10 damage removes 5 health.
		damage/=2;
		health-=damage;
		EnemyHealthBar.instance.SetValue(health/maxHealth);
		if(health > 0)
		{
			if(Random.value < percentCounter)
			{
				// Defend mode is only set when the block leaves the enemy alive.
				GameController.Instance.mode = GameController.MODE_DEF;
			}
			ResultTextControler.instance.ShowInfoText(TypeText.TYPE_DEFEND);
			animator.Play("Defend");
		}
		else
		{
			Die();
		}
	}

	public void DirectlyAttackPlayer()
	{
		// Goes through the player's public wrapper because GetDamage is protected.
		PlayerControler.instance.GetDirectlyDamaged(specialSkillDamage);
		EffectHelper.instance.GenExplosionEffect(2,true);

		SoundManager.Instance.ExplosionSound();
	}
	

}
