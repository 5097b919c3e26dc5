/*
 * Runs the attack-mode timing bar. A MovingPart slides between edges, and a tap in the middle band
 * of the screen stops it; the tap scores a hit if its collider overlaps the target's along x.
 * Rounds come in runs of one type, and each type sets the target width and bar speed.
 * SetCurrentSpeedAndTargetWidth advances the round and switches to a random type once maxRound is
 * passed. Start picks the first type and launches OnStart for round one. Later rounds come from
 * GameController.NextRound calling ResetKiBar.
 */
using UnityEngine;
using System.Collections;

public class KiBar : MonoBehaviour
{
	public static KiBar instance;
	public GameObject movingPart;
	public GameObject targetPart;
	public float currentSpeed;
	public Transform topLeft;
	public Transform topRight;
	public Transform startPosition;
	public float delayBeforeNextRound;

	Bounds movingPartBound;
	Bounds targetBound;

	public int maxRound;
	public int currentRound;
	public int currentType;
	public int currentIndexInType;
	public int maxIndexOfType;

	public float[] speedOfType123;

	public float[] widthOfType4;

	public int currentLevel;

	public bool canClick;

	public float startDelay;
	public GameObject readyText;

	void Awake ()
	{
		instance = this;
	}

	// Use this for initialization
	void Start ()
	{
		currentRound = 0;
		// The int Random.Range excludes its upper bound, so the first type is 1 or 2 and maxRound
		// is 3 or 4.
		currentType = Random.Range (1, 3);
		if (currentType != 3)
			maxRound = Random.Range (3, 5);
		else
			maxRound = Random.Range (1, 4);

		StartCoroutine (OnStart ());
	}
	
	// Update is called once per frame
	void Update ()
	{

		
		// Taps count only while playing and inside a band above the bottom seventh and below the
		// top fifth of the screen. On a 1000-pixel-high screen, y must be above 142 and below 800.
		if (Input.GetMouseButtonDown (0) && canClick) {

            if (Input.mousePosition.y > Screen.height / 7)
            {
                if (Input.mousePosition.y < 4 * Screen.height / 5)
                {
                    if (GameController.Instance.GSM.gameState == GameState.Playing)
                    {
                        Tap();
                    }
                }
            }
		}

	}

	public void Tap()
	{
		// Clearing canClick first makes only one tap count per round, until NextRound re-arms it.
		canClick = false;
		// SendMessage calls MovingPart.Stop, freezing the bar where it was tapped.
		movingPart.SendMessage ("Stop");

		// A hit shows the attack text, starts the player's Attack coroutine and adds one point. A
		// miss shows the miss text and lets the enemy attack.
		if (CheckCollision ())
		{
			ResultTextControler.instance.ShowInfoText(TypeText.TYPE_ATTACK);
			PlayerControler.instance.StartCoroutine("Attack");
            GameController.Instance.IncreaseScore();
            SoundManager.Instance.MakeAttackSound1();
        }
		else
		{
			ResultTextControler.instance.ShowInfoText(TypeText.TYPE_MISS);
            EnemyControler.instance.StartCoroutine("Attack");
            SoundManager.Instance.MissSound();
        }
	}

	public void ResetKiBar()
	{

		float leftX = topLeft.position.x;
		float rightX = topRight.position.x;
		// The target gets a random x between the two markers; its z is forced to -1.
		float randomPos = Random.Range (leftX, rightX);
		targetPart.transform.position = new Vector3 (randomPos, targetPart.transform.position.y, -1);

		movingPart.transform.position = startPosition.position;

		// Each reset also advances the round and may switch the type.
		SetCurrentSpeedAndTargetWidth ();
	}

	/// <summary>
	/// Types other than 3 get a run of 3 to 5 rounds, and type 3 gets 1 or 2. The starting index
	/// into speedOfType123 and the highest allowed index are also chosen here; types 3 and 4 start
	/// at index 0.
	/// </summary>
	void SwitchType()
	{
		// The round that switches is the new type's first.
		currentRound = 1;
		// Picks a type from 1 to 5, since the upper bound is excluded.
		currentType = Random.Range (1, 6);

		if (currentType != 3)
			maxRound = Random.Range (3, 6);
		else
			maxRound = Random.Range (1, 3);

		currentIndexInType = 0;

		switch (currentType) {
			
		case 1:
				currentIndexInType = Random.Range (0, 3);
				maxIndexOfType = 3;
				break;

			case 2:
				currentIndexInType = Random.Range (0, 2);
				maxIndexOfType = 3;
				break;

			case 3:
				maxIndexOfType = 2;
				break;
			
		case 4:
				maxIndexOfType = 2;
				break;

		case 5:
			currentIndexInType = Random.Range (0, 3);
			maxIndexOfType = 5;
				break;

		}

	}

	void SetCurrentSpeedAndTargetWidth()
	{
		currentRound ++;
		// When the run is over, switch before reading currentType. With maxRound 3, rounds 1 to 3
		// use the old type, and the fourth call switches and becomes round 1 of the new type.
		if(currentRound > maxRound)
			SwitchType ();

		int currentScore = GameController.Instance.score;
		switch (currentType) {
		case 1:
			// Type 1 uses a full-width target and the base speed at the current index. With a base
			// of 2.0, score 12 gives 2.4 and score 20 gives 2.7.
			currentSpeed = speedOfType123 [currentIndexInType];

			// Adds 0.4 for scores 11 to 19 and 0.7 from 20 up.
			if (currentScore > 10 && currentScore < 20)
				currentSpeed += 0.4f;
			else if (currentScore >= 20)
				currentSpeed += 0.7f;

			targetPart.transform.localScale = new Vector2 (1f, targetPart.transform.localScale.y);
			break;
		
		case 2:
			// Type 2 narrows the target to 0.7 and adds 0.2 to the speed above score 15.
			currentSpeed = speedOfType123 [currentIndexInType];
			
			if (currentScore > 15)
				currentSpeed += 0.2f;

			targetPart.transform.localScale = new Vector2 (0.7f, targetPart.transform.localScale.y);
			break;


		case 3:
			// Type 3 has the narrowest table-driven target and no score bonus.
			currentSpeed = speedOfType123 [currentIndexInType];
			targetPart.transform.localScale = new Vector2 (0.45f, targetPart.transform.localScale.y);
			break;
		
		case 4:
			// Type 4 ignores the speed table. It uses a 0.3-wide target and a random float speed
			// from 1.8 to 2.3, shifted to 2.1 to 2.6 above score 15.
			float fTargetLocalScaleX = 0.3f;
			targetPart.transform.localScale = new Vector2 (fTargetLocalScaleX, targetPart.transform.localScale.y);

			float minSpeed = 1.8f;
			float maxSpeed = 2.3f;

			if(GameController.Instance.score > 15 )
			{
				minSpeed += 0.3f;
				maxSpeed += 0.3f;
			}

			currentSpeed = Random.Range (minSpeed,maxSpeed);
			break;

		case 5:
			// widthRate is 4 or 5, so the width is 0.4 or 0.5. The int overload below gives a
			// speed of 3, 4 or 5.
			int widthRate = Random.Range(4,6);
			float fWidth = widthRate / 10f;
			targetPart.transform.localScale = new Vector2 ( fWidth , targetPart.transform.localScale.y);


			currentSpeed = Random.Range(3,6);
			break;
		}

		// The index advances every round. Past maxIndexOfType it restarts at a random value from 2
		// up to that maximum; with a maximum of 3 it becomes 2 or 3. Types 1 to 3 can read index
		// 3, so speedOfType123 needs at least four entries.
		currentIndexInType ++;
		if (currentIndexInType > maxIndexOfType)
			currentIndexInType = Random.Range (2, maxIndexOfType + 1);

		// The speed's sign sets the bar's direction, and MovingPart flips it at the edges.
		movingPart.GetComponent<MovingPart> ().SetSpeed (currentSpeed);
	}
	
	/// <summary>
	/// Round one is configured only after the ready text and delay, when the bar is enabled and
	/// clicks are allowed.
	/// </summary>
	IEnumerator OnStart()
	{
		yield return new WaitForSeconds (0.1f);
		readyText.SetActive (true); 
		yield return new WaitForSeconds (startDelay);

		canClick = true;
		movingPart.GetComponent<MovingPart>().enabled = true;

		SetCurrentSpeedAndTargetWidth ();
	}

	/// <summary>
	/// The boxes overlap when their x ranges intersect; y is ignored. Touching edges do not count:
	/// a bar spanning 1.0 to 1.2 and a target spanning 1.2 to 1.5 give false.
	/// </summary>
	bool CheckCollision()
	{
		movingPartBound = movingPart.GetComponent<BoxCollider2D> ().bounds;
		targetBound = targetPart.GetComponent<BoxCollider2D> ().bounds;

		if(movingPartBound.max.x > targetBound.min.x)
		{
			if(movingPartBound.min.x < targetBound.max.x)
			{
				return true;	
			}
		}
		return false;
	}
}
