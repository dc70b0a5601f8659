/*
 * Lets the player flip the table for 75 reputation, which ends the combat. Enter decides whether
 * the flip happens and records the outcome in _flipped. Conduct reads that flag after the text has
 * been shown: on a refusal it returns to PlayerChoice, otherwise it copies Life and Rep back into
 * PlayerData before calling ExitCombat.
 */
using System.Collections.Generic;

namespace BlackjackStates;

public class PlayerSpecialFlipState : BaseState
{
    private bool _flipped;

    public override void Enter(BlackjackContext context)
    {
        context.Combat.TextWriter.gameObject.SetActive(true);

        // For example, Rep 100 gives 25 and the flip goes ahead, while Rep 60 gives -15 and the
        // player is refused with Rep unchanged.
        var rep = context.PlayerContext.Rep - 75;
        _flipped = rep >= 0;
        if (rep < 0)
        {
            context.Combat.TextWriter.SetText([new Line("You don't have a good enough reputation flip the table!")]);
            return;
        }
        context.PlayerContext.Rep = rep;
        context.Combat.PlayerReputationBar.SetValue(context.PlayerContext.Rep);

        Deck.Instance.Value.Peek();
        var lines = new List<string> {
            "You flip the table!",
            "It's super not cool. You lose all your rep.",
            $"{context.EnemyContext.Name} doesn't want to play against you anymore.",
        };
        context.Combat.TextWriter.SetText(lines);
    }

    // Unused
    public override void Handle(BlackjackContext context)
    {

    }

    // Hide previously opened writer
    public override void Exit(BlackjackContext context)
    {
        context.Combat.TextWriter.gameObject.SetActive(false);
    }

    // Step into next state when done writing
    public override void Conduct(BlackjackContext context)
    {
        if (context.Combat.TextWriter.HasContent)
            return;
        if (!_flipped)
        {
            context.SetState((int)BlackjackStates.PlayerChoice);
            return;
        }
        // The combat values are written into PlayerData before ExitCombat, so the life and reduced
        // reputation are carried out of this combat.
        PlayerData.Instance.Value.Life = context.PlayerContext.Life;
        PlayerData.Instance.Value.Reputation = context.PlayerContext.Rep;
        context.Combat.ExitCombat();
    }
}
