/*
 * Shared base for player and enemy characters: caches the Animator and Rigidbody2D at Start and
 * leaves empty damage and death hooks for subclasses to override.
 */
using UnityEngine;

public class AbstractCharacterControler : MyGameObject
{

	public float health;

	[HideInInspector]
	public Animator animator;
	[HideInInspector]
	public Rigidbody2D rig2d;



	 // Use this for initialization
	protected void Start () 
	{
		base.Start();
		animator = GetComponent<Animator>();
		rig2d = GetComponent<Rigidbody2D>();
	}

	protected virtual void GetDamage(float damage)
	{

	}

	protected virtual void Die()
	{
		
	}
}
