/*
 * Holds the current game state and a static instance. A later copy destroys its own GameObject in
 * Awake, so the first copy remains.
 */
using UnityEngine;

public class GameManager : MonoBehaviour
{

    public static GameManager instance;

    public gameState state;
    public enum gameState
    {
        MainMenu,
        LevelStart,
        GamePlay,
        LevelFail,
        LevelComplete,
    }

    private void Awake()
    {
       
        if (instance != null)
        {
            Destroy(gameObject);
            return;
        }

        instance = this;
    }
}
