/*
 * Drains a fill-image timer while the defend move list is open. Each enable restarts it at full,
 * using the next speed from newSpeeds and holding the last one once the list is used up. Running
 * out reports a failed move.
 */
using UnityEngine;
using UnityEngine.UI;

public class DefendCounter : MonoBehaviour
{
	public float speed;
	public Image foreGround;
	public float progress = 1f;

	int counter = -1;
	public float[] newSpeeds = {0.2f, 0.3f, 0.3f, 0.4f,0.45f, 0.5f};

	public void Update ()
	{
		progress -= speed * Time.deltaTime;
		foreGround.fillAmount = progress;

		if(progress <= 0f)
		{
			gameObject.SetActive(false);
		}
	}

	void OnEnable()
	{
		progress = 1f;
		// counter starts at -1, so the first enable uses index 0: speed 0.2, and the seventh and
		// later use 0.5.
		counter ++;
		if (counter >= newSpeeds.Length)
			counter = newSpeeds.Length - 1;
		speed = newSpeeds [counter];
	}

	void OnDisable()
	{
		// Only a drained timer reports failure. When the move list hides this counter after a
		// press, progress is still above zero, so nothing is reported.
		if (progress < 0 )
			MoveListController.instance.ProcessWhenFinishMove (false);
		else
			return;
	}
}
