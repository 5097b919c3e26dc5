/*
 * Spawns one randomly chosen enemy prefab at the spawn point on Start. GenEnemy1 can be called
 * again through the static instance.
 */
using UnityEngine;

public class Spawner : MonoBehaviour
{
	public GameObject[] enemies;
	public static Spawner instance;

	public Transform spawnPoint;

	void Awake()
	{
		instance = this;
	}

	// Use this for initialization
	void Start ()
	{
		GenEnemy1 ();
	}

	public void GenEnemy1()
	{
		// The int overload excludes enemies.Length, so any index drawn is valid.
		int index = Random.Range (0, enemies.Length);
		Instantiate (enemies [index],spawnPoint.position,spawnPoint.rotation);
	}
}
