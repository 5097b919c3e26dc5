/*
 * Base enemy that registers itself as the static instance and plays its named skill animations in
 * turn. It applies damage with a short stun, and on death it drops coins, sets the game to attack
 * mode and spawns the next enemy one second later. ReturnIdleAfterUseSkill moves the game
 * controller on to the next round.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class EnemyControler : AbstractCharacterControler 
{
	public string[] skills;
	protected int numSkill;
	public int indexOfSkill = 0;

	public float delayTimeAfterSkill;
	public  float xForce;
	public float yForce;

	[HideInInspector]
	public float delayBeforeAtk = 1;
	public bool canGetHit = true;

	public static EnemyControler instance;
	protected float maxHealth;

	[HideInInspector]
	public Slider healthBar;

	public int numCoinDrop=0;
	public float perCentDropCoin;

	public float delayBeforeNextRound = 1.5f;

	public bool isCounter = false;
	public string specialSkillName;

	public bool isDamaged = false;
	public float MAX_COOLDOWN = 0.8f;
	public float stunCooldown;
	private bool hasDie = false;


	
	/// <summary>
	/// Awake runs before Start, so maxHealth holds the Inspector health before any damage and
	/// numSkill is ready for the skill cycle.
	/// </summary>
	void Awake()
	{
		instance = this;
		maxHealth = health;
		numSkill = skills.Length;
	}


	// Use this for initialization
	new protected void Start () 
	{
		base.Start();

		EnemyHealthBar.instance.SetValue(1.0f);
	}

	// Update is called once per frame
	protected void Update () 
	{
		// Pressing D fires the next skill outside the round flow.
		if(Input.GetKeyDown(KeyCode.D))
		{
			UseSkill();
		}

		if(isDamaged)
		{
			stunCooldown -= Time.deltaTime;
			if(stunCooldown <  0 )
			{
				if(health > 0)
				{
					animator.Play("Idle");
					isDamaged = false;
				}

			}
		}
	}

	// attack player
	public IEnumerator Attack()
	{
		yield return new WaitForSeconds(1);
		UseSkill();
	}

	// attack player
	public IEnumerator SpecialAttack()
	{
		yield return new WaitForSeconds(1);
		animator.Play(specialSkillName);

		// Moves the index on without playing skills[indexOfSkill], so the next normal skill passes
		// over that entry.
		indexOfSkill = (indexOfSkill +1)% numSkill;
	}

	protected void UseSkill()
	{
		animator.Play(skills[indexOfSkill]);
		// The index wraps, so with three skills it runs 0, 1, 2, 0.
		indexOfSkill= (indexOfSkill +1)% numSkill;
	}


	protected override void GetDamage(float damage)
	{
		// Hits are ignored while canGetHit is false and once health is below zero.
		if(!canGetHit|| health <0)
		{
			return ;
		}

		health-=damage;
		EnemyHealthBar.instance.SetValue(health/maxHealth);
		if(health > 0)
		{
			animator.Play("Damaged");
			isDamaged = true;
			// The stun lasts MAX_COOLDOWN seconds; Update counts it down and returns to Idle only
			// while health stays positive.
			stunCooldown = MAX_COOLDOWN;
		}
		else
		{
			Die();
		}
	}


	protected override void Die()
	{
		if(!hasDie)
		{
			// Set first, so a second death call cannot drop coins or spawn an enemy twice.
			hasDie = true;

			canGetHit = false;
			GameController.Instance.mode = GameController.MODE_ATK;
			
			DropCoin();

			animator.Play("Die");
			rig2d.AddForce(new Vector2(xForce,yForce));

			StartCoroutine("RemoveThread");
		}
	}

	private IEnumerator RemoveThread()
	{
		yield return new WaitForSeconds(1);

		Spawner.instance.GenEnemy1();
		Remove();
	}

	public IEnumerator ReturnIdleAfterUseSkill()
	{
		yield return new WaitForSeconds(delayTimeAfterSkill);
		animator.Play("Idle");

		yield return new WaitForSeconds(delayBeforeNextRound);
		GameController.Instance.mode = GameController.MODE_ATK;
		GameController.Instance.NextRound();
	}

	protected void DropCoin()
	{
		if(Random.value < perCentDropCoin)
		{
			SoundManager.Instance.MakeCoinSound();
		
			// tao drop coin
			EffectHelper.instance.GenCoin(transform.position);
			
			// add coin
			GameController.Instance.IncreaseCoin(numCoinDrop);
		}
	}

	public void AttackBack()
	{
		canGetHit = true;
		animator.Play("Counter");
	}


}
