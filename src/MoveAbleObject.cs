/*
 * Each frame the object moves by moveSpeedX per second along the direction from GetIntDirection,
 * and by moveSpeedY per second vertically.
 */
using UnityEngine;

public class MoveAbleObject : MyGameObject
{

	public float moveSpeedX;

	public float moveSpeedY;
	
	void Update() {
		Vector2 newPosition = transform.position;
		newPosition.x = newPosition.x + moveSpeedX * Time.deltaTime * GetIntDirection();
		newPosition.y = newPosition.y + moveSpeedY * Time.deltaTime;
		transform.position = newPosition;
	}
}
