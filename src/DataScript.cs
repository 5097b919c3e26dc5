/*
 * Keeps one instance alive across scene loads and stores the high score and coin total in
 * PlayerPrefs. Start seeds both keys with zero on first run.
 */
using UnityEngine;

public class DataScript : MonoBehaviour
{
	public static DataScript Instance;

	void Awake ()
	{
		// The first instance survives scene loads. Any later copy destroys its whole game object.
		if (Instance == null) 
		{
			Instance = this;
			DontDestroyOnLoad(gameObject);
		} 
		else if (this != Instance) 
		{
			Destroy(gameObject);
		}
	}

	// Use this for initialization
	void Start ()
	{
		if(!PlayerPrefs.HasKey("HiScore"))
		{
			PlayerPrefs.SetInt("HiScore", 0);
		}
		if(!PlayerPrefs.HasKey("Coin"))
		{
			PlayerPrefs.SetInt("Coin", 0);
		}
		PlayerPrefs.Save();
	}

	public int GetCoin()
	{
		return PlayerPrefs.GetInt ("Coin");
	}

	public void SaveCoin(int numCoin)
	{
		// Adds to the stored total rather than replacing it, so each call banks more coins.
		int oldCoin = GetCoin ();
		oldCoin += numCoin;
		PlayerPrefs.SetInt ("Coin", oldCoin);
		PlayerPrefs.Save ();
	}

	public int GetHiScore()
	{
		return PlayerPrefs.GetInt ("HiScore");
	}

	public void SaveHiScore(int newHiScore)
	{
		// Overwrites the stored value without comparing; GameController checks against the old
		// value before calling.
		PlayerPrefs.SetInt ("HiScore", newHiScore);
		PlayerPrefs.Save ();
	}

}
