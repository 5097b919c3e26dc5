/*
 * Runs a match. It owns a GameStateManager and reacts to each state change by toggling the info,
 * pause and game-over panels and setting Time.timeScale. On game over it records the high score
 * and adds the session's coins through DataScript. Each new round shows UI by mode: attack mode
 * re-arms the KiBar timing bar, and defend mode lets the enemy strike and then opens the move
 * list. Keyboard R replays, and Escape toggles pause or quits from the game-over screen.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameController : MonoBehaviour
{
    /// <summary>
    /// Values for mode; NextRound switches on them.
    /// </summary>
    public const int MODE_ATK = 1;
    public const int MODE_DEF = 2;

    public float delayGameOver;
    public GameStateManager GSM;
    public static GameController Instance;
    
    public int mode = MODE_ATK;

    public GameObject infoGroup;
    public int score;
    public Text scoreText;

    public GameObject gameoverPanel;
    public GameObject pausePanel;
    public Text gameover_score_txt;
    public Text gameover_hiscore_txt;

    public int coin;
    public Text coinTxt;

    public GameObject kibar;
    public GameObject movelist;

    public float delayBeforeNextRound;

    void Awake()
    {
        Instance = this;

        // The handler is subscribed before the first SetGameState, so the Playing branch runs
        // immediately, showing the info group and setting timeScale to 1.
        GSM = new GameStateManager();
        GSM.OnStateChange += ProcessWhenGameStateChange;
        GSM.SetGameState(GameState.Playing);

        scoreText.text = "0";
        coinTxt.text = "0";
    }

    // Update is called once per frame
    void Update()
    {
        // R works in any state, including paused and game over.
        if(Input.GetKeyDown(KeyCode.R))
        {
            Replay();
        }

        if(Input.GetKeyDown(KeyCode.Escape))
        {
            // On the game-over screen Escape loads scene 0 instead of toggling pause.
            if(GSM.gameState != GameState.GameOver)
            {
                if(GSM.gameState != GameState.Paused)
                    Pause();
                else
                    Resume();
            }
            else
            {
                Quit();
            }
        }


    }

    void ProcessWhenGameStateChange()
    {
        Debug.Log("Gamestate change from " + GSM.lastGameState + " to " + GSM.gameState);

        GameState current = GSM.gameState;

        switch(current)
        {
            case GameState.GameOver:
                infoGroup.SetActive(false);
                pausePanel.SetActive(false);
                gameoverPanel.SetActive(true);

                // Copies the displayed text, which IncreaseScore keeps equal to score.
                gameover_score_txt.text = scoreText.text;
                int hiscore = DataScript.Instance.GetHiScore();
                // A tie also rewrites the stored value. With score 7 and hiscore 9, nothing is
                // saved and 9 is shown.
                if (score >= hiscore)
                {
                    hiscore = score;
                    DataScript.Instance.SaveHiScore(hiscore);
                }

                gameover_hiscore_txt.text = hiscore + "";
                // SaveCoin adds coin to the stored total instead of replacing it.
                DataScript.Instance.SaveCoin(coin);

                // Freezes scaled time, so coroutines waiting on WaitForSeconds stall until Resume,
                // Quit or Replay sets timeScale back to 1.
                Time.timeScale = 0f;
                AdmobManager.Instance.CheckTimeToShowFullBanner();
                break;

            case GameState.Paused:
                Time.timeScale = 0;
                infoGroup.SetActive(false);
                pausePanel.SetActive(true);
                break;

            case GameState.Playing:
                infoGroup.SetActive(true);
                pausePanel.SetActive(false);

                Time.timeScale = 1;
                break;

            case GameState.MainMenu:
                break;
        }
    }

    /// <summary>
    /// Attack mode re-enables clicking and resets the KiBar, which also advances its round. Defend
    /// mode runs EnemyAttackBack.
    /// </summary>
    public void NextRound()
    {
        switch (mode)
        {
            case MODE_ATK:
                kibar.SetActive(true);
                movelist.SetActive(false);

                kibar.GetComponent<KiBar>().canClick = true;
                kibar.GetComponent<KiBar>().ResetKiBar();
                break;

            case MODE_DEF:
                StartCoroutine(EnemyAttackBack());
                break;

        }
    }

    /// <summary>
    /// Hides the KiBar, triggers the enemy's attack, and opens the move list half a second later.
    /// Enabling the move list starts its arrows and its counter.
    /// </summary>
    IEnumerator EnemyAttackBack()
    {
        kibar.SetActive(false);
        EnemyControler.instance.AttackBack();
        yield return new WaitForSeconds(0.5f);
        movelist.SetActive(true);
    }

    

    /// <summary>
    /// Runs as a coroutine and waits delayGameOver seconds of scaled time before the switch fires
    /// the game-over branch of the handler.
    /// </summary>
    public IEnumerator GameOver()
    {
        yield return new WaitForSeconds(delayGameOver);
        GSM.SetGameState(GameState.GameOver);
    }

    #region Public Method

    public void Pause()
    {
        // Pressing pause on the game-over screen quits instead.
        if(GSM.gameState != GameState.GameOver)
        {
            GSM.SetGameState(GameState.Paused);
            SoundManager.Instance.MakeClickSound();
        }
        else
        {
            Quit();
        }
    }

    public void Resume()
    {
        GSM.SetGameState(GameState.Playing);
        SoundManager.Instance.MakeClickSound();
    }

    public void Quit()
    {
        // timeScale is reset first because pause or game over left it at 0, and the value carries
        // over into the loaded scene.
        Time.timeScale = 1;
        Application.LoadLevel(0);
        // The coroutine is started by name on the AdmobManager object, so it keeps running after
        // this scene unloads.
        AdmobManager.Instance.StartCoroutine("ThreadCheckShowFullBanner");
        SoundManager.Instance.MakeClickSound();
    }

    public void Replay()
    {
        Time.timeScale = 1;
        SoundManager.Instance.MakeClickSound();
        // Reloads the current scene by index, which recreates this controller and runs Awake
        // again. DataScript persists across the reload.
        SceneManager.LoadScene(Application.loadedLevel);
        AdmobManager.Instance.CheckTimeToShowFullBanner();
    }

    public void Share()
    {
        SoundManager.Instance.MakeClickSound();
        UM_ShareUtility.FacebookShare("https://play.google.com/store/apps/details?id=com.example.tapfighter");
    }

    public void Rate()
    {
        SoundManager.Instance.MakeClickSound();
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.tapfighter");
    }


    public void IncreaseScore()
    {
        score++;
        scoreText.text = score + "";
    }

    public void IncreaseCoin(int numCoin)
    {
        coin += numCoin;
        coinTxt.text = coin + "";
    }

    /// <summary>
    /// Waits delayBeforeNextRound seconds of scaled time, so a pause also delays the next round.
    /// </summary>
    public IEnumerator NextRoundThread()
    {
        yield return new WaitForSeconds(delayBeforeNextRound);
        NextRound();
    }

    #endregion

}
