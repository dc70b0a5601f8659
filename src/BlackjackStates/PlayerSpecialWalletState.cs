/*
 * Shows two lines of text for the wallet action without changing the player's life, reputation or
 * hands, then returns to PlayerChoice once the text writer has no content left.
 */
using System.Collections.Generic;

namespace BlackjackStates;

public class PlayerSpecialWalletState : BaseState
{
    public override void Enter(BlackjackContext context)
    {
        context.Combat.TextWriter.gameObject.SetActive(true);

        Deck.Instance.Value.Peek();
        var lines = new List<string> {
            "You open a wallet you \"found\".",
            "You get some money back!",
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
