/*
 * Instantiates the player prefab at the spawn point on Start, choosing it by the stored
 * currentPlayer index.
 */
using UnityEngine;

public class PlayerSpawner : MonoBehaviour
{
	public GameObject[] players;
	public static PlayerSpawner instance;
	public Transform spawnPoint;

	void Awake ()
	{
		instance = this;
	}

	// Use this for initialization
	void Start ()
	{
		// GetInt returns 0 when the key is missing, so the first prefab is used by default.
		int currentPlayer = PlayerPrefs.GetInt ("currentPlayer");
		GenPlayer (currentPlayer);
	}

	public void GenPlayer(int index)
	{
		Instantiate (players[index],spawnPoint.position,spawnPoint.rotation);
	}
}
