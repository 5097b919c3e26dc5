using UnityEngine;

public class GotenksSkillHelper : MonoBehaviour {

	public float deltaX;
	public float deltaY;
	
	/// <summary>
	/// Shifts by (deltaX, deltaY) and makes the body kinematic. JumpToStartPosition subtracts the
	/// same offset and leaves isKinematic unchanged.
	/// </summary>
	public void JumpToPosition() {
		transform.position = new Vector2(transform.position.x + deltaX, transform.position.y + deltaY);
		GetComponent<Rigidbody2D>().isKinematic = true;
		
	}
	
	public void JumpToStartPosition() {
		transform.position = new Vector2(transform.position.x - deltaX, transform.position.y - deltaY);
	}
}
