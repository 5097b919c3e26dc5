/*
 * Publishes this object's Slider through a static instance so other scripts can set its value.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerHealthBar : MonoBehaviour
{
	public static PlayerHealthBar instance;

	[HideInInspector]
	public Slider slider;

	void Awake ()
	{
		instance = this;
		slider = GetComponent<Slider> ();
	}

	public void SetValue (float value)
	{
		slider.value = value;
	}


}
