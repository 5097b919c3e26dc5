/*
 * Trigger watcher that asks its TeleportEnemy to teleport when a player skill enters, then ignores
 * further skills for MAX_COOLDOWN seconds.
 */
using UnityEngine;

public class DetectorScript : MonoBehaviour {

	public TeleportEnemy enemy;
	public bool hasTeleport = false;
	public float cooldown = 0;
	public float MAX_COOLDOWN = 3;

	void Update()
	{
		if(hasTeleport)
		{
			cooldown -= Time.deltaTime;
			if(cooldown < 0)
			{
				hasTeleport = false;
			}
		}
	}

	void OnTriggerEnter2D(Collider2D other)
	{
		if(other.tag == "Skill" && !other.GetComponent<SkillObject>().isSkillOfEnemy  && !hasTeleport ) 
		{
			// The cooldown restarts whether or not the teleport roll succeeds.
			cooldown = MAX_COOLDOWN;
			enemy.Teleport();

			hasTeleport = true ;
		}
	}
}
