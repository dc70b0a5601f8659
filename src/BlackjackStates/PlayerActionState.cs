/*
 * Carries out a hit for the player. On the first action of a turn it deals a fresh two-card hand;
 * otherwise it adds one card to the first hand that is neither bust nor staying. Enter then works
 * out whether that hand can split and whether it has bust, charges the bet to Life on a bust, and
 * queues the resulting lines on the text writer. Conduct waits until the writer has no content
 * left. It then goes to EnemyChoice once every hand is bust or staying, or back to PlayerChoice
 * otherwise.
 */
using System.Collections.Generic;
using System.Linq;

namespace BlackjackStates;

public class PlayerActionState : BaseState
{
    // Display written text
    public override void Enter(BlackjackContext context)
    {
        context.Combat.TextWriter.gameObject.SetActive(true);

        var hands = context.PlayerContext.Hands;

        // Create new hand if hands is empty, otherwise hit the opened one
        Hand hand;

        // An empty Hands list means the turn has just started, so the opening two cards are dealt
        // and the new hand becomes both CurrentHand and the only entry in Hands.
        if (hands.Count == 0)
        {
            hand = new Hand { Cards = new List<Card> { Deck.Instance.Value.NewCard(), Deck.Instance.Value.NewCard() } };
            context.PlayerContext.CurrentHand = hand;
            context.PlayerContext.Hands.Add(hand);
        }
        else
        {
            // Hitting goes to the first open hand in list order, so after a split the hands are
            // played one after another.
            hand = hands.Where(h => !h.Bust && !h.Staying).First();

            hand.Cards.Add(Deck.Instance.Value.NewCard());
            context.Combat.PlaySound(context.Combat.HitClip);
            context.Combat.Camera.Shake();
        }

        // Split is offered only for exactly two cards of equal RealValue. The flag is reset
        // otherwise, so it never carries over from an earlier hand.
        if (hand.Cards.Count == 2 && hand.Cards[0].RealValue == hand.Cards[1].RealValue)
        {
            context.PlayerContext.CanSplit = true;
        }
        else
        {
            context.PlayerContext.CanSplit = false;
        }

        // Only totals of 21 or less are kept. For example, if Permutations yields 12 and 22, sums
        // holds just 12; if every total is above 21, nothing remains and the hand has bust.
        var sums = hand.Permutations().Where(s => s <= 21).Distinct();
        if (sums.Count() == 0) // 0 means busting
        {
            var lines = new List<Line>()
                    {
                        new()
                        {
                            Text = "You bust!",
                            Callback = () => context.Combat.PlayerCardWriter.Display(hand.Cards),
                        },
                    };
            hand.Bust = true;
            // A bust costs the player's own Bet right away, before the comparison state runs; Life
            // clamps at zero in PlayerContext.
            context.PlayerContext.Life -= context.PlayerContext.Bet;
            context.Combat.PlayerLifeBar.SetValue(context.PlayerContext.Life);

            // The busted hand is now flagged, so this finds the next hand still in play, which
            // becomes CurrentHand for the following choice.
            var nextHands = hands.Where(h => !h.Bust && !h.Staying);
            if (nextHands.Any())
            {
                hand = nextHands.First();
                context.PlayerContext.CurrentHand = hand;
                lines.Add(new()
                {
                    Text = "You have another hand to play.",
                    Callback = () => context.Combat.PlayerCardWriter.Display(hand.Cards),
                });
            }

            context.Combat.TextWriter.SetText(lines);
        }
        else
        {
            var lines = new List<Line>()
                    {
                        new()
                        {
                            Text = "You have " + hand.SumsToString(sums) + ".",
                            Callback = () => context.Combat.PlayerCardWriter.Display(hand.Cards),
                        },
                    };
            if (context.PlayerContext.CanSplit)
                lines.Add(new() { Text = "Look at that, you can split this turn!" });
            context.Combat.TextWriter.SetText(lines);
        }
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


        // When every hand is bust or staying, the enemy plays; otherwise the player picks again.
        if (context.PlayerContext.Hands.All(h => h.Bust || h.Staying))
        {
            context.SetState((int)BasicStates.EnemyChoice);
        }
        else
        {
            context.SetState((int)BlackjackStates.PlayerChoice);
        }
    }
}
