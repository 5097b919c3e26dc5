/*
 * Holds parallel arrays of objects and spawn transforms that share an index. Its helpers place and
 * activate an object, instantiate a copy, drop a coin, show two extra effects, and change the time
 * scale.
 */
using UnityEngine;

public class SkillHelper : MonoBehaviour 
{
	public GameObject[] objects;
	public Transform[] transforms;

	public GameObject coinItem;

	public GameObject extraEffect;
	public GameObject extraEffect2;

	/// <summary>
	/// Reuses the existing object instead of creating one: it moves the object to transforms[i] and
	/// activates it, so both arrays need an entry i.
	/// </summary>
	public void SumonObject(int i)
	{
		objects [i].transform.position = transforms [i].position;
		objects [i].transform.rotation = transforms [i].rotation;
		objects [i].SetActive (true);
	}

	public void SumonDestroyableObject(int i)
	{
		// Creates a new copy each call, leaving objects[i] itself untouched.
		Instantiate (objects [i], transforms [i].position, transforms [i].rotation);
	}

	public void GenCoin(Vector3 position)
	{
		// The coin's y is fixed at -0.7 whatever the given position; only x and z are kept.
		Instantiate(coinItem, new Vector3 (position.x, -0.7f, position.z), Quaternion.identity);
	}

	public void ShowExtraEffect()
	{
		extraEffect.SetActive (true);
	}

	public void ShowExtraEffect2()
	{
		extraEffect2.SetActive (true);
	}

	public void SlowTimeScale()
	{
		// Slows scaled time to a fifth. NormalTimeScale restores 1.
		Time.timeScale = 0.2f;
	}
	public void NormalTimeScale()
	{
		Time.timeScale = 1f;
	}
}
