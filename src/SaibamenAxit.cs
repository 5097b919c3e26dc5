/*
 * Gets one AddForce of (xForce, yForce) at Start. Hitting any Player-tagged collider, whatever
 * isSkillOfEnemy is, spawns the effect and sound, deals damage and calls Remove.
 */
using UnityEngine;

public class SaibamenAxit : SkillObject
{

	public float xForce;
	public float yForce;

	// Use this for initialization
	void Start () 
	{
		GetComponent<Rigidbody2D>().AddForce(new Vector2(xForce, yForce));
	}

	void OnTriggerEnter2D(Collider2D other)
	{
		if (other.tag == "Player") {
			// spawn explosion
			EffectHelper.instance.GenExplosionEffect(typeExplosion, isSkillOfEnemy);
			SoundManager.Instance.MakeAxit();
			other.gameObject.SendMessage("GetDamage", damage);
			Remove();
		}		
	}
}
