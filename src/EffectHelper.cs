using UnityEngine;

public class EffectHelper : SkillHelper
{
	public static EffectHelper instance;

	// Use this for initialization
	void Start ()
	{
		// Set in Start rather than Awake, so instance is null until this Start has run.
		instance = this;
	}

	public void GenExplosionEffect(int i, bool isSkillOfEnemy)
	{
		//neu skill cua may thi no xuat hien ben phai cua no
		if (isSkillOfEnemy) {
			Vector2 newPosition = new Vector2 (PlayerControler.instance.transform.position.x,
		                                  transforms [1].position.y);
			Instantiate (objects [i], 
			                                newPosition, 
			                                transforms [1].rotation);
		}
		//neu skill cua nguoi choi thi no xuat hien ben trai cua may
		else {
			Vector2 newPosition = new Vector2 (EnemyControler.instance.transform.position.x,
		                                  transforms [0].position.y);
			Instantiate (objects [i], 
			                                newPosition, 
			                                EnemyControler.instance.transform.rotation);
		}
	}

	public void GenExplosionEffect(int type, Transform transformEffect)
	{
		// Spawns a copy of objects[type] at the given transform.
		Instantiate (objects [type], transformEffect.position, transformEffect.rotation);
	}
}
