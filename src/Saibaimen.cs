/*
 * Grabber that, after StartJump, moves each frame toward a point deltaYPosition above the player
 * and latches on, holding the player in the Damaged animation. After timeBeforeExplosion it
 * damages the player, advances the round, spawns the next enemy and removes itself.
 */
using UnityEngine;
using System.Collections;

public class Saibaimen : MyGameObject 
{
	public float damage;
	public float timeBeforeExplosion;


	public int typeExplosion ;
	public bool isJumping = false;

	public float deltaYPosition;
	public float speed;

	private Vector2 targetPoint;
	private bool isGrapping = false;


	// Use this for initialization
	void Start () 
	{
		base.Start();
	
		// Update retargets every frame, so this value only covers the time before the first
		// Update.
		targetPoint = new Vector2(PlayerControler.instance.transform.position.x, PlayerControler.instance.transform.position.y + deltaYPosition);
	}
	
	// Update is called once per frame
	void Update () 
	{
		targetPoint = new Vector2(PlayerControler.instance.transform.position.x, PlayerControler.instance.transform.position.y + deltaYPosition);
		
		if(isJumping)
		{
			// MoveTowards never overshoots, so on arrival the distance becomes exactly 0 and the
			// else branch latches on.
			if (Vector2.Distance(transform.position, targetPoint) > 0 && isJumping)
			{
				transform.position =Vector2.MoveTowards(transform.position,targetPoint, speed * Time.deltaTime) ;
			}
			else	if(isJumping)
			{
				transform.position = new Vector2(PlayerControler.instance.transform.position.x, PlayerControler.instance.transform.position.y + deltaYPosition);
				isJumping = false;
				isGrapping = true;
				GetComponent<Animator>().Play("Grap");
				PlayerControler.instance.animator.Play("Damaged");

				StartCoroutine(AutoExplosion());

				SoundManager.Instance.MakeLigntingCharge();

			}
		}

		if(isGrapping)
		{
			// Replayed every frame so other player animations cannot replace Damaged during the
			// grab.
			PlayerControler.instance.animator.Play("Damaged");
		}
	}

	private IEnumerator AutoExplosion()
	{
		yield return new WaitForSeconds(timeBeforeExplosion);

		isGrapping = false;
		EffectHelper.instance.GenExplosionEffect(typeExplosion,false);
		PlayerControler.instance.animator.Play("Idle");
		// SendMessage reaches the protected GetDamage by name, so the player's defend check still
		// applies.
		PlayerControler.instance.gameObject.SendMessage("GetDamage",damage);

		SoundManager.Instance.MakeMiniExplosionSound();

		// set round
		GameController.Instance.mode = GameController.MODE_ATK;
		GameController.Instance.NextRound();
		Spawner.instance.GenEnemy1();
		Remove();
	}




	public void StartJump()
	{
		isJumping = true;
		// A trigger collider and a kinematic body keep physics from pushing it while its position
		// is set directly.
		GetComponent<BoxCollider2D>().isTrigger =true;
		GetComponent<Rigidbody2D>().isKinematic = true;
	}



}
