/*
 * Base behaviour for sprite objects. It remembers the starting sprite so Hide and becoming
 * invisible can restore it, wraps show, hide and destroy, and reads facing from the rotation's y
 * component.
 */
using UnityEngine;

public class MyGameObject : MonoBehaviour
{

	Sprite startSprite;
	// Use this for initialization
	protected void Start ()
	{
		// Subclasses that define their own Start must call this one, or startSprite stays null.
		startSprite = GetComponent<SpriteRenderer> ().sprite;
	}

	public void Hide ()
	{
		GetComponent<SpriteRenderer>().sprite = startSprite;
		gameObject.SetActive (false);	
	}

	void OnBecameInvisible ()
	{
		GetComponent<SpriteRenderer>().sprite = startSprite;
		return;
	}

	public void Show ()
	{
		gameObject.SetActive (true);
	}

	public void Remove ()
	{
		Destroy (gameObject);
	}

	public Vector2 GetVectorDirection ()
	{
		Vector2 direction;
		// rotation.y is a quaternion component, not an angle. It is 0 when unrotated and 1 after a
		// 180-degree turn about y, which gives left.
		if (transform.rotation.y == 0f) {
			direction = new Vector2 (1, 0);
		} else
			direction = new Vector2 (-1, 0);
		return direction;
	}

	public virtual int GetIntDirection ()
	{
		if (transform.rotation.y == 0f) {
			return 1;
		} else
			return -1;
	}
}
