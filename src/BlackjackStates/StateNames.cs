namespace BlackjackStates;

/// <summary>
/// Other names for BlackjackContext's state constants, used by the states written with file-scoped
/// namespaces.
/// </summary>
public enum BlackjackStates
{
    PlayerChoice = BlackjackContext.PLAYERACTIONCHOICESTATE,
    PlayerHit = BlackjackContext.PLAYERACTIONSTATE,
    PlayerStay = BlackjackContext.PLAYERACTIONSTAYSTATE,
    PlayerFlip = BlackjackContext.PLAYERSPECIALFLIPSTATE,
    PlayerPeek = BlackjackContext.PLAYERSPECIALPEEKSTATE,
}

public enum BasicStates
{
    TurnResult = BlackjackContext.TURNRESULTCOMPARISONSTATE,
    EndingVictory = BlackjackContext.COMBATWONSTATE,
    EndingDefeat = BlackjackContext.COMBATLOSTSTATE,
    EnemyChoice = BlackjackContext.ENEMYACTIONSTATE,
}
