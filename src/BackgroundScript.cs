/*
 * Picks one random index at Start for both the background sprite and the score text colour, so
 * colors needs at least as many entries as backgrounds.
 */
using UnityEngine;
using UnityEngine.UI;

public class BackgroundScript : MonoBehaviour {

	public Sprite[] backgrounds;
	public Color[] colors;
	
	private SpriteRenderer sprite;
	public Text scoreTxt;

	// Use this for initialization
	void Start () 
	{
		sprite = GetComponent<SpriteRenderer>();
		int index = Random.Range(0,backgrounds.Length);

		scoreTxt.color = colors[index];
		sprite.sprite = backgrounds[index];
	}
}
