/*
 * Holds the player's per-combat state that the blackjack states read and write: life, reputation,
 * the hands in play and which one is current, the bet, and the split and leaving flags.
 */
using System.Collections.Generic;

namespace BlackjackStates;

public class PlayerContext
{
    private int _life = 0;
    /// <summary>
    /// Both Life and Rep clamp negative assignments to zero. With Life 10 and Bet 15, a loss leaves
    /// 0, which is the value the result state checks for defeat.
    /// </summary>
    public int Life
    {
        get { return _life; }
        set
        {
            _life = value;
            if (_life < 0)
                _life = 0;
        }
    }
    public List<Hand> Hands { get; set; } = new();
    public Hand CurrentHand { get; set; }
    public string Name { get; set; }
    public int Bet { get; set; } = 15;
    private int _reputation = 0;
    public int Rep
    {
        get { return _reputation; }
        set
        {
            _reputation = value;
            if (_reputation < 0)
                _reputation = 0;
        }
    }
    public bool CanSplit { get; set; }
    public bool Leaving { get; set; }
}
