// Stand-in for the ad service wrapper (no ads are served): prints what the player would see.
using System.Collections;
using UnityEngine;

public class AdmobManager : MonoBehaviour
{
	public static AdmobManager Instance;
	bool bannerShown;

	/// <summary>
	/// The first instance survives scene loads; later copies destroy themselves.
	/// </summary>
	void Awake()
	{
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

	public void ShowBanner()
	{
		if (!bannerShown)
			Debug.Log("[ad] banner shown");
		bannerShown = true;
	}

	public void HideBanner()
	{
		if (bannerShown)
			Debug.Log("[ad] banner hidden");
		bannerShown = false;
	}

	public void CheckTimeToShowFullBanner()
	{
		Debug.Log("[ad] full-screen ad would be shown");
	}

	IEnumerator ThreadCheckShowFullBanner()
	{
		yield return null;
		CheckTimeToShowFullBanner();
	}
}
