/*
 * A bomb that flies forward along its local x until AutoStopThread stops it, idles for
 * timeExplosion, then homes straight to a point offset from the enemy. Start sets the facing and a
 * random tilt and flight time, and records the target. Waits are multiplied by timescale; when
 * Time.timeScale equals it, timeMove 0.2 at 0.5 waits 0.1 scaled seconds, which is 0.2 real.
 */
using UnityEngine;
using System.Collections;

public class MiniBomb : SkillObject {

	public float moveSpeed;
	public bool hasStop;
	public float timeMove;
	public float timeExplosion;
	public bool hasExplosion;
	public bool isMoving;
	private Vector2 targetPoint;
	public float deltaYPosition;
	public bool hasTarget;

	public float timescale;

	// Use this for initialization
	void Start () {

		int rotY;
		// Quaternion y is 0 when unturned, giving 0°; any other value gives 180°.
		if (transform.rotation.y == 0)
		{
			rotY = 0;
		} else 
		{
			rotY = 180;
		}


		timeMove = Random.Range(0.05f, 0.25f);

		// The int overload excludes the maximum, so the tilt is -15 to 39 degrees.
		int rotZ = Random.Range(-15, 40);

		transform.rotation = Quaternion.Euler(new Vector3(transform.rotation.x, rotY, rotZ));
		StartCoroutine(AutoStopThread());

		targetPoint = new Vector2(EnemyControler.instance.transform.position.x, 
		                          EnemyControler.instance.transform.position.y + deltaYPosition);
	}
	void Update() {
		if (!hasStop)
		{
			// Dividing by timescale offsets the scaled deltaTime when Time.timeScale matches it.
			transform.Translate(new Vector2(moveSpeed * Time.deltaTime / timescale, 0));
		}

		if (isMoving && Vector2.Distance(transform.position, targetPoint) > 0) {
			transform.position = Vector2.MoveTowards(transform.position, targetPoint, moveSpeed * Time.deltaTime / Time.timeScale);
		}
	}

	private IEnumerator AutoStopThread() {
		yield return new WaitForSeconds(timeMove * timescale);
		hasStop = true;
		GetComponent<Animator>().Play("Idle");
		yield return new WaitForSeconds(timeExplosion * timescale);
		isMoving = true;

	}


	/// <summary>
	/// Hits any Enemy-tagged collider whatever isSkillOfEnemy is, and does not remove itself here.
	/// </summary>
	void OnTriggerEnter2D(Collider2D other)
	{
		if (other.tag == "Enemy") {
			//spawn explosion
			GetComponent<Animator>().Play("Explosion");
			other.gameObject.SendMessage("GetDamage", damage);
			
			SoundManager.Instance.MakeMiniExplosionSound();
		}
	}
}
