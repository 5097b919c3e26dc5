using UnityEngine;

/// <summary>
/// Menu scene controller. It shows the popup that tells the player there is no network.
/// </summary>
public class MenuControler : MonoBehaviour
{
	public static MenuControler instance;
	public GameObject networkPopup;

	void Awake ()
	{
		instance = this;
	}

	public void ShowStateNetworkPopup ()
	{
		networkPopup.SetActive (true);
	}
}
