/*
 * Drives a dash attack. EnableFastMove starts the object moving at fastMoveSpeed, and each frame a
 * rightward ray from rayOrigion looks for Enemy-tagged colliders. A forward hit deals atkDamage,
 * spawns the effect and reverses the speed to -4. After timeBefore seconds the object teleports
 * back to origionalX, and after the player's round delay the game moves to the next round.
 */
using UnityEngine;
using System.Collections;

public class BuuFastMoveAtk : MonoBehaviour {

	public float fastMoveSpeed;
	public bool isMoving;
	public float movingSpeed; 
	
	public float rayLength;
	public float atkDamage;
	
	private RaycastHit2D[] hits;
	
	public Transform rayOrigion;

	public float origionalX;
	public float timeBefore;

	void Update() {
		if (isMoving) {
			Debug.DrawRay (rayOrigion.position, Vector2.right * rayLength, Color.red);
			
			// The object moves before the ray is cast, so the ray starts from this frame's new
			// position.
			transform.Translate(new Vector2(movingSpeed * Time.deltaTime, 0));
			hits = Physics2D.RaycastAll(rayOrigion.position, Vector2.right, rayLength);
			
			if (hits.Length > 0) {
				// movingSpeed turns negative inside the loop, so only the first Enemy hit in the
				// array counts and only one coroutine starts per dash.
				foreach (RaycastHit2D hit in hits)
				{
					// Only the dash forward hits: backing off, the ray may still touch the enemy.
					if (hit.collider.tag == "Enemy" && movingSpeed > 0) {
						// Do some damage.
						hit.collider.gameObject.SendMessage("GetDamage", atkDamage);
						// Spawning effect;
						EffectHelper.instance.GenExplosionEffect(5, false);
						// Make sound
						SoundManager.Instance.HitSound();
						// return to origional
						movingSpeed = -4f;
						StartCoroutine(TeleportToOrigionalPos());
					}
				}
			}
		}
	}

	/// <summary>
	/// isMoving stays true during timeBefore, so the object keeps backing off at 4 units per
	/// second; timeBefore 0.5 moves it back 2 units before the teleport.
	/// </summary>
	private IEnumerator TeleportToOrigionalPos() {
		yield return new WaitForSeconds(timeBefore);
		isMoving = false;
		GetComponent<Animator>().Play("Teleport");
		// move to new pos
		transform.position = new Vector2(origionalX, transform.position.y);
		yield return new WaitForSeconds(PlayerControler.instance.delayBeforeNextRound);
		GameController.Instance.NextRound();
	} 
	
	/// <summary>
	/// speed is reloaded from fastMoveSpeed because an earlier hit left it at -4.
	/// </summary>
	public void EnableFastMove()
	{
		isMoving = true;
		movingSpeed = fastMoveSpeed;
	}
}
