/*
 * Player character registered as the static instance, playing its skills in turn like the enemy.
 * Damage is ignored while a Defend coroutine runs, and death happens only once and starts the
 * controller's GameOver coroutine. In test mode, Space replays one fixed skill and does not move
 * the cycle on.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class PlayerControler : AbstractCharacterControler 
{
	public string[] skills;
	protected int numSkill;
	public int indexOfSkill = 0;

	public float delayTimeAfterSkill;
	public  float xForce;
	public float yForce;

	[HideInInspector]
	public bool isDie = false;

	[HideInInspector]
	private float maxHealth;
	public Slider healthBar;

	public static PlayerControler instance;

	public bool isTestMode = false;
	public int currentTestSkill = 0;

	public float delayBeforeNextRound = 1.5f;


	public bool isDefend = false;

	public float multiSkillTime;
	public string finishMultiName;
	public float delayBeforeAtk = 1;

	void Awake()
	{
		instance = this;
	}


	// Use this for initialization
	void Start () 
	{
		base.Start();
		// Because maxHealth is the starting health, the health bar ratio starts at 1.
		maxHealth = health;
		numSkill = skills.Length;

		PlayerHealthBar.instance.SetValue(1.0f);
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(Input.GetKeyDown(KeyCode.Space))
		{
			if(isTestMode)
			{
				animator.Play(skills[currentTestSkill]);
			}
			else
			{
				UseSkill();
			}
		}
	}

	public IEnumerator Attack()
	{
		yield return new WaitForSeconds(delayBeforeAtk);
		UseSkill();
	}

	

	protected void UseSkill()
	{
		animator.Play(skills[indexOfSkill]);
		indexOfSkill= (indexOfSkill +1)% numSkill;
	}


	protected override void GetDamage(float damage)
	{
		if(isDefend)
		{
			// Blocks all damage, including the direct hits sent through GetDirectlyDamaged.
			return ;
		}
		health-=damage;
		PlayerHealthBar.instance.SetValue(health/maxHealth);
		if(health > 0)
		{
			animator.Play("Damaged");
		}
		else
		{
			Die();
		}
	}


	protected override void Die()
	{
		if(isDie)
			return ;
		isDie = true;

		animator.Play("Die");
		rig2d.AddForce(new Vector2(xForce,yForce));

		// GameOver is started by name on the GameController, not on this object.
		GameController.Instance.StartCoroutine("GameOver");
	}

	public IEnumerator ReturnIdleAfterUseSkill()
	{
		yield return new WaitForSeconds(delayTimeAfterSkill);
		animator.Play("Idle");

		yield return new WaitForSeconds(delayBeforeNextRound);
		GameController.Instance.NextRound();
	}


	public IEnumerator Defend()
	{
		// Raised at once, so damage is blocked for the full three seconds, including the second
		// before the Defend animation plays.
		isDefend = true;
		yield return new WaitForSeconds(1);

		animator.Play("Defend");

		yield return new WaitForSeconds(2);
		isDefend = false;
		animator.Play("Idle");
	}

	/// <summary>
	/// Public way into the protected damage path, used by DefendEnemy.
	/// </summary>
	public void GetDirectlyDamaged(float damage)
	{
		GetDamage(damage);
	}

	public IEnumerator AutoReturnAfterMultiSkill()
	{
		yield return new WaitForSeconds(multiSkillTime);
		animator.Play(finishMultiName);
	}


	
}
