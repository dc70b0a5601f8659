/*
 * Holds the player's life, reputation, scene, direction, items and BeatList in one lazily created
 * shared object reached through Instance.
 */
using System.Collections.Generic;
using Enemies;

public class PlayerData
{
    public BaseEnemy Enemy;
    public bool SkipStartTutorial;

    public string LastScene { get; set; }
    public string Direction { get; set; }
    public int MaxLife { get; set; } = 100;
    public int Life { get; set; } = 100;
    public int Reputation { get; set; } = 100;
    /// <summary>
    /// Reset sets Life back to the current MaxLife and Reputation to 100, leaving items and every
    /// other field unchanged.
    /// </summary>
    public void Reset()
    {
        Life = MaxLife;
        Reputation = 100;
    }

    public List<string> Items = new List<string>();

    public List<string> BeatList { get; set; } = new List<string>();

    public PlayerData()
    {
    }
    public static System.Lazy<PlayerData> Instance = new System.Lazy<PlayerData>(() => new PlayerData());
}
