/*
 * Casts a ray to the right each frame. When it hits an enemy skill, it rolls once to play the
 * defend animation, and hasTouch then blocks further rolls for delayBetweenCastTime seconds. The
 * teleport methods retag the object while that defence plays.
 */
using UnityEngine;
using System.Collections;

public class PlayerDefendDetector : MonoBehaviour {

	public string defendSkillName;
	public float teleportDefendDelayTime;

	public float rayLength;
	private RaycastHit2D[] hits;
	public Transform rayOrigion;

	private bool hasTouch = false;

	public float percentUseSpecial;
	public float delayBetweenCastTime = 3;


	void Update()
	{
		Debug.DrawRay(rayOrigion.position,Vector2.right * rayLength,Color.red);
		hits = Physics2D.RaycastAll(rayOrigion.position , Vector2.right , rayLength);

		foreach(RaycastHit2D hit in hits)
		{
			// Enemy skills are either tagged "Skill" with isSkillOfEnemy set, or tagged
			// "SkillEnemy".
			if( (hit.collider.gameObject.tag == "Skill" && hit.collider.gameObject.GetComponent<SkillObject>().isSkillOfEnemy )|| hit.collider.gameObject.tag =="SkillEnemy")
			{
				if(!hasTouch )
				{
					if(Random.value < percentUseSpecial)
					{
						GetComponent<Animator>().Play(defendSkillName);
					}

					// Set whether or not the roll succeeds, so each touch gets one chance.
					hasTouch = true;
					StartCoroutine(EnableHasTouch());
				}
			}
		}
	}

	private IEnumerator EnableHasTouch()
	{
		yield return new WaitForSeconds(delayBetweenCastTime);
		hasTouch = false;
	}

	


	// teleportPlayer
	public void ChangeTag()
	{
		gameObject.tag = "Teleporting";
	}

	public IEnumerator ReturnIdleAfterTeleport()
	{
		yield return new WaitForSeconds(teleportDefendDelayTime);

		GetComponent<Animator>().Play("Idle");
		// Restores the "Player" tag that ChangeTag replaced.
		gameObject.tag ="Player";

	}



}
