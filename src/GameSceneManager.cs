/*
 * Lazily created single shared object that holds the name of the selected car; as a static it
 * outlives scene loads.
 */
using UnityEngine;

public class GameSceneManager  {
    
    private static GameSceneManager instance;

    public GameSceneManager() { }

    public static GameSceneManager GetInstance()
    {
        if (instance == null)
        {
            instance = new GameSceneManager();
        }
        return instance;
    }
    public string SelectCar { get; set; }
}
