/*
 * A projectile that flies toward a point offset vertically by deltaYPosition from the enemy, then
 * snaps onto the enemy and plays the target animations. After timeBeforeExplosion seconds it deals
 * damage to the enemy and calls Remove. hasTarget makes the snap and the coroutine start happen
 * once.
 */
using UnityEngine;
using System.Collections;

public class BuuBodyPart : MyGameObject {

	private bool hasTarget;
	public float damage;
	public float timeBeforeExplosion;
	public int typeExplosion;
	public float speed;
	public float deltaYPosition;
	private Vector2 targetPoint;
	/// <summary>
	/// The target is fixed here, so enemy movement during flight is not followed, although the snap
	/// on arrival reads the enemy's current position.
	/// </summary>
	void Start () {
		targetPoint = new Vector2(EnemyControler.instance.transform.position.x, 
		                               EnemyControler.instance.transform.position.y + deltaYPosition);
	}

	void Update() {
		// MoveTowards never overshoots, so the distance reaches exactly 0 and the else branch runs
		// once; after that hasTarget blocks both branches.
		if (Vector2.Distance(transform.position, targetPoint) > 0 && !hasTarget) {
			transform.position = Vector2.MoveTowards(transform.position, targetPoint, speed * Time.deltaTime);
		}
		else if (!hasTarget) {
			transform.position = new Vector2(EnemyControler.instance.transform.position.x, 
			                                 EnemyControler.instance.transform.position.y + deltaYPosition);
			hasTarget = true;
			GetComponent<Animator>().Play("Target");
			EnemyControler.instance.animator.Play("Damaged");
			StartCoroutine(AutoExplosion());
		}
	}
	
	/// <summary>
	/// Damage goes to the enemy through SendMessage, so any component on it with a GetDamage method
	/// receives the value.
	/// </summary>
	private IEnumerator AutoExplosion() {
		yield return new WaitForSeconds(timeBeforeExplosion);
		// spawn explosion 
		EffectHelper.instance.GenExplosionEffect(typeExplosion, false);
		EnemyControler.instance.gameObject.SendMessage("GetDamage", damage);
		SoundManager.Instance.MakeMiniExplosionSound();
		Remove();
	}

	public void MakelightingChargeSound() {
		SoundManager.Instance.MakeLigntingCharge();
	}
}
