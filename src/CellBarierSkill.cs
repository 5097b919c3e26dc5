/*
 * Teleport moves the object to (newXPos, newYPos) and makes its rigidbody kinematic. After
 * deltaTime seconds it returns to the original coordinates, physics is restored and the Teleport
 * animation plays, then the next round starts after the player's delay.
 */
using UnityEngine;
using System.Collections;

public class CellBarierSkill : MonoBehaviour {

	public float newXPos;
	public float newYPos;
	public float origionalX;
	public float origionalY;

	public float deltaTime;
	
	public void Teleport() {
		
		transform.position = new Vector2(newXPos, newYPos);
		// Kinematic, so physics does not pull the object away from the placed position while it
		// waits.
		GetComponent<Rigidbody2D>().isKinematic = true;
		StartCoroutine(AutoReturn());
	}
	
	private IEnumerator AutoReturn() {
		yield return new WaitForSeconds(deltaTime);
		transform.position = new Vector2(origionalX, origionalY);
		GetComponent<Animator>().Play("Teleport");
		GetComponent<Rigidbody2D>().isKinematic = false;
		yield return new WaitForSeconds(PlayerControler.instance.delayBeforeNextRound);
		GameController.Instance.NextRound();
	}
}
