/*
 * Makes a dropped item float two units upward at moveSpeed and destroys it half a second after
 * Start.
 */
using UnityEngine;

public class ItemDrop : MonoBehaviour
{
	public float moveSpeed;

	Vector3 targetPoint;

	void Start ()
	{
		Destroy (gameObject, 0.5f);

		targetPoint = new Vector3 (transform.position.x,
	                         transform.position.y + 2,
	                         transform.position.z);
	}

	void Update ()
	{
		// MoveTowards stops exactly at the target and never overshoots. With moveSpeed 2 the item
		// covers only about one unit before it is destroyed.
		transform.position = Vector3.MoveTowards (transform.position
	                                     , targetPoint
	                                     , Time.deltaTime * moveSpeed);
	}
}
