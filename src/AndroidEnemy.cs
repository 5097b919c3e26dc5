/*
 * Enemy that casts a ray to the left each frame and, while canDefend is set and a "Skill"-tagged
 * collider is in range, may block it. A successful block clears canGetHit and canDefend, and a
 * coroutine restores them later.
 */
using UnityEngine;
using System.Collections;

public class AndroidEnemy : EnemyControler {

	public float percentUseSpecial;

	private RaycastHit2D[] hits;
	public Transform rayOrigion;
	public float rayLength;

	public bool canDefend = false;
	public float percentCounter;

	
	// Update is called once per frame
	new void Update () 
	{
		base.Update();

		if(health > 0)
		{
			Debug.DrawRay(rayOrigion.position,Vector2.left * rayLength,Color.red);
			hits = Physics2D.RaycastAll(rayOrigion.position , Vector2.left , rayLength);
			if(hits.Length > 0 & canDefend)
			{
				foreach(RaycastHit2D hit in hits)
				{
					if(hit.collider.gameObject.tag == "Skill" )
					{
						Defend();
						break;
					}
				}
			}
		}
	
	}

	/// <summary>
	/// Hits are allowed again after 1.5 seconds, and defending after 16.5 seconds in total.
	/// </summary>
	private IEnumerator SetCanDefend()
	{
		yield return new WaitForSeconds(1.5f);

		animator.Play("Idle");
		canGetHit = true;

		yield return new WaitForSeconds(15);
		canDefend = true;
	}

	public void Defend()
	{
		if(health < 0)
		{
			return ;
		}

		// With percentUseSpecial at 0.3, about three in ten tries block; a failed roll leaves
		// canDefend true, so the next frame rolls again.
		if(Random.value < percentUseSpecial)
		{
			 
			StartCoroutine(SetCanDefend());

			// use special
			canDefend = false;
			canGetHit = false;

			SoundManager.Instance.MakeMassCharge();
	
			animator.Play("Defend");

			if(Random.value < percentCounter)
			{
				GameController.Instance.mode = GameController.MODE_DEF;
			}

			ResultTextControler.instance.ShowInfoText(TypeText.TYPE_DEFEND);
		}

		
	}

	protected override void GetDamage(float damage)
	{
		base.GetDamage(damage);
	}



}
