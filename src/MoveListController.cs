/*
 * Runs the defend-mode move list. On enable it shows the counter, randomizes each arrow to left or
 * right, and resets the step. Each click in the right or left half of the screen must match the
 * current arrow: matching all numArrow arrows succeeds, and a wrong side fails at once. Either
 * outcome, or the counter running out, goes through ProcessWhenFinishMove. That method closes
 * input, triggers the enemy's special attack and hides the list a second later.
 */
using UnityEngine;
using System.Collections;

public class MoveListController : MonoBehaviour
{
	public int numArrow;
	public ArrowScript[] arrows;
	public int currentStep;
	public static MoveListController instance;

	public GameObject bossCounter;
	public bool canPress = true;

	public int numSkillOfPlayer = 1;
	public string skillName = "Skill2";

	void Awake()
	{
		instance = this;
	}

	void OnEnable()
	{
		// Enabling the counter restarts its timer at full with the next speed.
		bossCounter.SetActive (true);
		InitMoveList ();
		currentStep = 0;
	}

	void Update()
	{
		// Clicks are ignored while paused, and after a finish until InitMoveList turns canPress
		// back on.
		if(canPress && Input.GetMouseButtonDown(0) && GameController.Instance.GSM.gameState != GameState.Paused)
		{
			// A click exactly on the centre column matches neither branch and is ignored.
			if(Input.mousePosition.x > Screen.width / 2)
			{
				//neu nguoi choi vuot phai
				if(arrows[currentStep].currentDirection == "right")
				{
					SoundManager.Instance.MakeClickSound();
					arrows[currentStep].SetSpriteWhenPress(true);
					currentStep ++;
					// Succeeds only on the last arrow. With numArrow 4, the fourth correct click
					// brings currentStep to 4.
					if(currentStep == numArrow)
						ProcessWhenFinishMove(true);
				}
				//neu nguoi choi vuot sai
				else
				{
					arrows[currentStep].SetSpriteWhenPress(false);
					ProcessWhenFinishMove(false);
				}
			}
			else if(Input.mousePosition.x < Screen.width / 2)
			{
				//neu nguoi choi vuot trai
				if(arrows[currentStep].currentDirection == "left")
				{
					SoundManager.Instance.MakeClickSound();
					arrows[currentStep].SetSpriteWhenPress(true);
					currentStep ++;
					if(currentStep == numArrow)
						ProcessWhenFinishMove(true);
				}
				//neu nguoi choi vuot sai
				else
				{
					arrows[currentStep].SetSpriteWhenPress(false);
					ProcessWhenFinishMove(false);
				}
			}
		}
	}

	public void ProcessWhenFinishMove(bool isSuccess)
	{
		// Hiding the counter here, with time still left, keeps it from reporting another failure.
		bossCounter.SetActive(false);
		canPress = false;
		EnemyControler.instance.StartCoroutine("SpecialAttack");
		StartCoroutine (HideMoveList ());
		if (isSuccess) 
		{
			PlayerControler.instance.StartCoroutine("Defend");
			ResultTextControler.instance.ShowInfoText(TypeText.TYPE_SUCCESS);
		}
		else
		{
			ResultTextControler.instance.ShowInfoText(TypeText.TYPE_FAIL);
		}
	}

	public IEnumerator HideMoveList()
	{
		yield return new WaitForSeconds (1f);
		gameObject.SetActive(false);
	}

	public void InitMoveList()
	{
		// arrows must hold at least numArrow entries. A Random.value of 0.5 or more picks right.
		for(int i = 0; i < numArrow; i ++)
		{
			arrows[i].gameObject.SetActive(true);
			if(Random.value >= 0.5f)
			{
				arrows[i].SetSPrite("right");
			}
			else
			{
				arrows[i].SetSPrite("left");
			}
		}
		canPress =  true;
	}


}
