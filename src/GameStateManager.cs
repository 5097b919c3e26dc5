/*
 * Holds the current and previous game state and raises OnStateChange after every set. Handlers
 * read both states through the properties.
 */
using UnityEngine;

public enum GameState { Playing, Paused, GameOver, MainMenu }

public delegate void OnStateChangeHandler();

public class GameStateManager
{
    public event OnStateChangeHandler OnStateChange;

    public GameState gameState { get; private set; }
    public GameState lastGameState { get; private set; }

    private static GameStateManager _instance = null;

    /// <summary>
    /// Lazily creates a shared instance. GameController builds its own with new and does not use
    /// this one.
    /// </summary>
    public static GameStateManager Instance()
    {
        if (_instance == null)
        {
            _instance = new GameStateManager();
        }
        return _instance;
    }

    public void SetGameState(GameState newGameState)
    {
        // The previous state is saved before the overwrite so handlers can report the transition.
        lastGameState = gameState;
        gameState = newGameState;
        // Fires even when the new state equals the old one. With no subscribers the change is
        // silent.
        if(OnStateChange != null)
        {
            OnStateChange();
        }
    }
}
