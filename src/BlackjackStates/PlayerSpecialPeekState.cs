/*
 * Lets the player spend 25 reputation to see the card returned by Deck's Peek named in the text.
 * With too little reputation, only a refusal line is shown and Rep is left alone. Either way,
 * Conduct waits for the writer to empty and returns to PlayerChoice.
 */
using System.Collections.Generic;

namespace BlackjackStates;

public class PlayerSpecialPeekState : BaseState
{
    public override void Enter(BlackjackContext context)
    {
        context.Combat.TextWriter.gameObject.SetActive(true);

        // Rep 30 leaves 5 and the peek happens; Rep 20 would go to -5, so the state stops after
        // the refusal line.
        var rep = context.PlayerContext.Rep - 25;
        if (rep < 0)
        {
            context.Combat.TextWriter.SetText([new Line("You don't have a good enough reputation to peek!")]);
            return;
        }
        context.PlayerContext.Rep = rep;
        context.Combat.PlayerReputationBar.SetValue(context.PlayerContext.Rep);

        var card = Deck.Instance.Value.Peek();
        var lines = new List<string> {
            "You point behind " + context.EnemyContext.Name + " and made them look.",
            "You peek at the next card, it's " + card.ToString() + "!",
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
        context.SetState((int)BlackjackStates.PlayerChoice);
    }
}
