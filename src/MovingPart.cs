/*
 * Slides the timing bar horizontally at moveSpeed, whose sign is its direction. It reverses after
 * passing leftX or rightX, or on meeting an edge trigger while heading toward it, and records
 * overlap with the target trigger in correct.
 */
using UnityEngine;
using System.Collections;

public class MovingPart : MonoBehaviour
{
	public float moveSpeed;
	float lastSpeed;

	public bool correct;
	public float leftX;
	public float rightX;

	public float changeDirectionDelay;

	void Update ()
	{
		Vector2 tmp = transform.position;
		tmp.x += moveSpeed * Time.deltaTime;
		transform.position = tmp;


		// Checking the direction as well stops the bar flipping every frame while it is still
		// beyond a bound. Once reversed it heads back inside, so the test fails until the bar
		// crosses again.
		if (tmp.x > rightX && moveSpeed > 0 || tmp.x < leftX && moveSpeed < 0) {
			ChangeDirection ();
		}
	}

	public void Stop()
	{
		lastSpeed = moveSpeed;
		// Movement resumes only when SetSpeed is called, as KiBar does at the next round.
		moveSpeed = 0;
	}

	IEnumerator ChangeDirectionThread()
	{
		float lastMoveSpeed = moveSpeed;
		moveSpeed = 0;
		yield return new WaitForSeconds (changeDirectionDelay);
		moveSpeed = lastMoveSpeed;
		ChangeDirection ();
	}

	public void SetSpeed(float speed)
	{
		moveSpeed = speed;
	}

	public void ChangeDirection()
	{
		// Negating keeps the magnitude, so a speed of 2.4 becomes -2.4.
		moveSpeed *= -1; 
	}

	void OnTriggerEnter2D(Collider2D other)
	{
		if (other.tag == "EdgeRight" && moveSpeed > 0 || other.tag == "EdgeLeft" && moveSpeed < 0) 
		{
			ChangeDirection ();
		}

		if (other.tag == "TargetPart") 
		{
			correct = true;
		}
	}

	void OnTriggerExit2D(Collider2D other)
	{
		if (other.tag == "TargetPart") 
		{
			correct = false;
		}
	}
}
