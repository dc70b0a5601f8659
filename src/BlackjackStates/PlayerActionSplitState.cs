/*
 * Splits the player's current hand. Enter moves its second card into a new hand appended to
 * PlayerContext.Hands and shows a line whose callback redraws the remaining card. Conduct waits
 * for the line, then returns to the action menu to go on with the current hand.
 */
using System.Collections.Generic;

namespace BlackjackStates
{
    public class PlayerActionSplitState : BaseState
    {
        public override void Enter(BlackjackContext context)
        {
            context.Combat.TextWriter.gameObject.SetActive(true);

            var hands = context.PlayerContext.Hands;
            var hand = context.PlayerContext.CurrentHand;
            
            // The new hand starts with one card and the current hand keeps only its first, e.g. a
            // pair of eights becomes two one-card hands.
            hands.Add(new Hand()
            {
                Cards = new List<Card> { hand.Cards[1] }
            });
            
            hand.Cards.Remove(hand.Cards[1]);

            context.Combat.TextWriter.SetText(new[]
            {
                new Line()
                {
                    Text = "You split your cards!",
                    Callback = () =>
                    {
                        context.Combat.PlayerCardWriter.Display(hand.Cards);
                    }
                }
            });
        }

        public override void Handle(BlackjackContext context)
        {
        }

        public override void Exit(BlackjackContext context)
        {
            context.Combat.TextWriter.gameObject.SetActive(false);
        }

        public override void Conduct(BlackjackContext context)
        {
            if (context.Combat.TextWriter.HasContent)
            {
                return;
            }

            context.SetState(BlackjackContext.PLAYERACTIONCHOICESTATE);
        }
    }
}
