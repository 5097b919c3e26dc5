/*
 * Sets the result text's sprite by type code, then activates it, through a static instance other
 * scripts call.
 */
using UnityEngine;

public class ResultTextControler : MonoBehaviour
{
	public static ResultTextControler instance;
	public GameObject resultText;

	void Awake()
	{
		instance = this;
	}

	public void ShowInfoText(int type)
	{
		resultText.GetComponent<ResultText>().SetText(type);
		resultText.SetActive (true);
	}
}
