using UnityEngine;

/// <summary>
/// Lazily created keeper of the player's saved gold ("playerGold").
/// </summary>
public class PlayerInfoManager
{
    static PlayerInfoManager instance;

    public PlayerInfoManager() { }
    public static PlayerInfoManager GetInstance()
    {
        if (instance == null)
        {
            instance = new PlayerInfoManager();
        }
        return instance;
    }

    public void AddPlayerGold(int gold)
    {
        PlayerPrefs.SetInt("playerGold", PlayerPrefs.GetInt("playerGold") + gold);
    }
}
