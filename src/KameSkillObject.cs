/*
 * A beam that grows each frame from origionPosition in its facing direction until maxSize. It is
 * scaled along x relative to its starting width and recentred so its near edge stays at the
 * origin, and kameEnd is moved to the far tip. The parent object is destroyed at full size, on the
 * first valid hit, or when the beam leaves view.
 */
using UnityEngine;

public class KameSkillObject : SkillObject {

	public float currentSize;
	public float startWidth;
	public float speed;

	public Transform origionPosition;

	public float maxSize;
	
	public GameObject kameEnd;
	// Use this for initialization
	void Awake () 
	{
		// The collider width at Awake is the reference size; startWidth 2 and currentSize 6 give x
		// scale 3.
		startWidth = GetComponent<BoxCollider2D>().bounds.size.x;
		currentSize = startWidth;
	}
	
	void Update() {

		// The centre sits (currentSize - startWidth)/2 ahead of the origin; with 2 and 6 that is 2
		// units, with the tip at 6.
		if(currentSize < maxSize) {
				// Growth per frame uses timeScale, not deltaTime, so it depends on frame rate and
				// stops when timeScale is 0.
				currentSize = currentSize + (speed * Time.timeScale);

			// update size
			transform.localScale = new Vector3(currentSize / startWidth, transform.localScale.y, transform.localScale.z);
			// update position
			transform.position = new Vector2(
				origionPosition.position.x + ((currentSize - startWidth) / (2*GetIntDirection())), 
				origionPosition.position.y
				);
			// update kame end
			kameEnd.transform.position 
			= 
				new Vector2(origionPosition.transform.position.x + (currentSize*GetIntDirection()), 
				            kameEnd.transform.position.y);

		} else {
			// The parent is destroyed, not just this object.
			Destroy(transform.parent.gameObject);
		}

		
	}

	void OnTriggerEnter2D(Collider2D other)
	{
		if (other.tag == "Enemy" && !isSkillOfEnemy) {
			other.gameObject.SendMessage("GetDamage", damage);
			EffectHelper.instance.GenExplosionEffect(typeExplosion, isSkillOfEnemy);
			Destroy(transform.parent.gameObject);
			if (hasExplosionSound)
			{
				SoundManager.Instance.MakeMiniExplosionSound();
			}
		}	
		
		if (other.tag == "Player" && isSkillOfEnemy) {
			EffectHelper.instance.GenExplosionEffect(typeExplosion, isSkillOfEnemy);
			other.gameObject.SendMessage("GetDamage", damage);
			Destroy(transform.parent.gameObject);
			if (hasExplosionSound)
			{
				SoundManager.Instance.MakeMiniExplosionSound();
			}
		}
	}
	/// <summary>
	/// A zero y component of the parent's rotation quaternion reads as facing right; a 180° y turn
	/// gives y = 1, and so -1.
	/// </summary>
	public override int GetIntDirection()
	{
		if (transform.parent.rotation.y == 0) {
			return 1;
		}
		return -1;
	}
	void OnBecameInvisible()
	{
		Destroy(transform.parent.gameObject);
	}
}
