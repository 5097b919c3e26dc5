/*
 * Shows a result message by swapping its sprite to the entry of textSprite at the given code.
 */
using UnityEngine;
using UnityEngine.UI;

public class ResultText : MyGameObject
{
	public Sprite[] textSprite;
	public SpriteRenderer sprite;

	void Start ()
	{
		// Calls the base Start so the starting sprite is recorded for Hide.
		base.Start();
		sprite = GetComponent<SpriteRenderer> ();
	}

	public void SetText(int code)
	{
		sprite.sprite = textSprite [code];
	}
}
