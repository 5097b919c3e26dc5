/*
 * Enemy that may teleport by chance when its detector asks. It retags itself "Teleporting", shows
 * the defend text and may switch to defend mode, until the animation clip calls SetNormalTag.
 */
using UnityEngine;

public class TeleportEnemy : EnemyControler {

	public float percentTeleport;
	public bool isTeleporting = false;
	public float percentCounter;

	public void Teleport()
	{
		// isTeleporting stops a second teleport from starting before SetNormalTag clears it.
		if( Random.value <percentTeleport && !isTeleporting)
		{
			isTeleporting = true;
			animator.Play("Teleport");
			gameObject.tag = "Teleporting";

			ResultTextControler.instance.ShowInfoText(TypeText.TYPE_DEFEND);
			if(Random.value < percentCounter)
			{
				GameController.Instance.mode = GameController.MODE_DEF;
			}

			SoundManager.Instance.TeleportSound();
			// Stops every coroutine started on this component.
			StopAllCoroutines();
		}
		else
		{
			Debug.Log("ko teleprot dc ");
		}
	}

	// set in animation clip
	public void SetNormalTag()
	{
		gameObject.tag ="Enemy";
		isTeleporting = false;
	}
}
