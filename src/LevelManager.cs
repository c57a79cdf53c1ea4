/*
 * Loads levels by instantiating prefabs from the Levels list. The level index is saved in
 * PlayerPrefs under "level", and Awake sets it to 0 the first time. Start loads the saved index.
 * loadLevel destroys the current level, instantiates the chosen prefab, raises LevelLoaded and
 * then stores the new instance as current. An index outside the list throws.
 */
using System.Collections.Generic;
using UnityEngine;

public class LevelManager : MonoBehaviour
{
    public static LevelManager instance;

   

    public List<Level> Levels;
    public Transform levelParent;
    public Level currentLevel;
    public int level
    {
        get
        {
            return PlayerPrefs.GetInt("level");
        }
        set
        {
            PlayerPrefs.SetInt("level", value);
        }
    }

    void Awake()
    {
        instance = this;
        if (!PlayerPrefs.HasKey("level"))
        {
            PlayerPrefs.SetInt("level", 0);
        }
    }
    void Start()
    {
        loadLevel(level);
    }
    public void loadLevel(int i_level)
    {
        
        if (currentLevel)
        {
            currentLevel.Destroy();
        }
        Level level = Levels[i_level];
        
        if (level != null)
        {
            level = Instantiate(level);
            // The new Level's OnEnable runs during Instantiate, so it has already subscribed when
            // LevelLoaded is raised here.
            EventsManager.LevelLoaded?.Invoke();
            currentLevel = level;
        }
    }
}
