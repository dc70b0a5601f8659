/*
 * Handles the player choosing to stay. The current hand is flagged as staying, a single-card hand
 * earns 50 reputation, and CurrentHand moves on to the first hand still in play if there is one.
 * Conduct waits for the text writer to empty, then returns to PlayerChoice while some hand is
 * neither staying nor bust, or hands over to EnemyChoice.
 */
using System.Collections.Generic;
using System.Linq;

namespace BlackjackStates;

public class PlayerActionStayState : BaseState
{
    // Display written text
    public override void Enter(BlackjackContext context)
    {
        context.Combat.TextWriter.gameObject.SetActive(true);

        context.PlayerContext.CurrentHand.Staying = true;

        var lines = new List<Line>
        {
            new("You stay."),
        };

        // A hand can hold one card here, such as the first hand left behind by a split, and
        // staying on it is rewarded.
        if (context.PlayerContext.CurrentHand.Cards.Count < 2)
        {
            lines.Add(new("With a single card? That's needlessly dangerous."));
            lines.Add(new("But also super cool!"));
            lines.Add(new("You gain 50 reputation."));
            context.PlayerContext.Rep += 50;
            context.Combat.PlayerReputationBar.SetValue(context.PlayerContext.Rep);
        }

        // The current hand is already flagged as staying, so it is excluded and the search lands
        // on the next open hand.
        var nextHands = context.PlayerContext.Hands.Where(h => !h.Staying && !h.Bust);
        if (nextHands.Any())
        {
            var h = nextHands.First();
            context.PlayerContext.CurrentHand = h;
            lines.Add(new()
            {
                Text = "You have another hand to play.",
                Callback = () => context.Combat.PlayerCardWriter.Display(h.Cards)
            });
        }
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


        if (context.PlayerContext.Hands.Where(h => !h.Staying && !h.Bust).Any())
        {
            context.SetState((int)BlackjackStates.PlayerChoice);
        }
        else
        {
            context.SetState((int)BasicStates.EnemyChoice);
        }
    }
}
