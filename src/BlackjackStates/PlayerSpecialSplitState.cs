/*
 * Splits the current two-card hand into two hands: the second card moves into a new hand appended
 * to Hands, and the first stays in CurrentHand. Splitting cards of equal RealValue is free, while
 * splitting different cards costs 15 reputation and is refused if Rep is below 15. Conduct returns
 * to PlayerChoice once the text has been shown, whether or not the split happened.
 */
using System.Collections.Generic;

namespace BlackjackStates;

public class PlayerSpecialSplitState : BaseState
{
    public override void Enter(BlackjackContext context)
    {
        context.Combat.TextWriter.gameObject.SetActive(true);

        var hands = context.PlayerContext.Hands;
        var hand = context.PlayerContext.CurrentHand;
        if (hand.Cards.Count != 2)
        {
            context.Combat.TextWriter.SetText([new Line("You need 2 cards to split!")]);
            return;
        }
        // CanSplit is not consulted here; unequal cards are allowed but flagged, and the flag
        // later picks both the reputation charge and the closing line.
        var shameful = hand.Cards[0].RealValue != hand.Cards[1].RealValue;
        if (shameful)
        {
            var rep = context.PlayerContext.Rep - 15;
            if (rep < 0)
            {
                context.Combat.TextWriter.SetText([new Line("You don't have a good enough reputation to split different cards!")]);
                return;
            }
            context.PlayerContext.Rep = rep;
            context.Combat.PlayerReputationBar.SetValue(context.PlayerContext.Rep);
        }

        // The new hand goes to the end of Hands, so the hit and stay states reach it only after
        // every earlier hand is bust or staying.
        hands.Add(new() { Cards = [hand.Cards[1]] });
        hand.Cards.Remove(hand.Cards[1]);
        var lines = new List<Line>
        {
            new()
            {
                Text = "You split the cards sneakily!",
                Callback = () => context.Combat.PlayerCardWriter.Display(hand.Cards),
            },
        };
        if (!shameful)
            lines.Add(new("You really didn't need to cheat here..."));
        else
            lines.Add(new("You whistle as if nothing happened."));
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
