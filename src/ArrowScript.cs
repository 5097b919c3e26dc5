/*
 * Shows one arrow of a move list, taking its sprite from indices 0 to 3 of sprites: first by
 * direction, then by whether the player's press matched it.
 */
using UnityEngine;

public class ArrowScript : MonoBehaviour
{
	public Sprite[] sprites;
	public SpriteRenderer currentSprite;
	public string currentDirection; //direction : left or right

	void Awake()
	{
		currentSprite = GetComponent<SpriteRenderer> ();
	}

	public void SetSPrite(string direction)
	{
		currentDirection = direction;
		// Any value other than "right" gets the left sprite at index 0.
		if (currentDirection == "right")
			currentSprite.sprite = sprites [1];
		else
			currentSprite.sprite = sprites [0];
	}

	public void SetSpriteWhenPress(bool isCorrect)
	{
		if (isCorrect)
			currentSprite.sprite = sprites [2];
		else
			currentSprite.sprite = sprites [3];
	}


}
