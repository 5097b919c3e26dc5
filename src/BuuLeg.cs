/*
 * A skill object that shifts horizontally by deltaXMove on each Move call. On trigger contact it
 * damages an Enemy when player-owned, or a Player when enemy-owned.
 */
using UnityEngine;

public class BuuLeg : SkillObject {

	public float deltaXMove;
	// Use this for initialization
	void Start () 
	{
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}
	
	/// <summary>
	/// A fixed world-space step with no deltaTime and no GetIntDirection, so a positive deltaXMove
	/// always moves right.
	/// </summary>
	public void Move() {
		Vector2 newPosition = transform.position;
		newPosition.x = newPosition.x + deltaXMove;
		transform.position = newPosition;
	}

	/// <summary>
	/// This handler never calls Remove, so the leg can hit again on every new trigger entry.
	/// </summary>
	void OnTriggerEnter2D(Collider2D other)
	{
		if (other.tag == "Enemy" && !isSkillOfEnemy) {
			//spawn explosion
			EffectHelper.instance.GenExplosionEffect(typeExplosion, isSkillOfEnemy);
			SoundManager.Instance.HitSound();
			other.gameObject.SendMessage("GetDamage", damage);
		}
		
		if (other.tag == "Player" && isSkillOfEnemy) {
			EffectHelper.instance.GenExplosionEffect(typeExplosion, isSkillOfEnemy);
			SoundManager.Instance.HitSound();
			other.gameObject.SendMessage("GetDamage", damage);
		}
	}
}
