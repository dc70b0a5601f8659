/*
 * Shows the action menu and waits for a choice. Enter hands the context to the ActionWriter, sets
 * whether splitting is offered and shows the menu. Conduct reads SelectedAction each tick and
 * switches to the hit, stay, special, flee or split state. Any other value keeps the menu up, and
 * Exit hides it.
 */
using UnityEngine;

namespace BlackjackStates
{
    public class PlayerActionChoiceState : BaseState
    {
        public override void Enter(BlackjackContext context)
        {
            var actionWriter = context.Combat.ActionWriter;
            
            // Set before the menu is activated, so the writer already holds this context when it
            // appears.
            actionWriter.Context = context;

            var hand = context.PlayerContext.CurrentHand;
            
            // Splitting is offered only for exactly two cards of equal RealValue, so a hand left
            // with one card after a split gets false.
            if (hand.Cards.Count == 2 && hand.Cards[0].RealValue == hand.Cards[1].RealValue)
            {
                context.PlayerContext.CanSplit = true;
            }
            else
            {
                context.PlayerContext.CanSplit = false;
            }
            
            actionWriter.gameObject.SetActive(true);
        }

        public override void Handle(BlackjackContext context)
        {
        }

        public override void Exit(BlackjackContext context)
        {
            context.Combat.ActionWriter.gameObject.SetActive(false);
        }

        public override void Conduct(BlackjackContext context)
        {
            if (context.SelectedAction == ActionWriter.ACTION_HIT)
            {
                context.SetState(BlackjackContext.PLAYERACTIONSTATE);
            }
            else if (context.SelectedAction == ActionWriter.ACTION_STAY)
            {
                context.SetState(BlackjackContext.PLAYERACTIONSTAYSTATE);
            }
            else if (context.SelectedAction == ActionWriter.ACTION_SPECIAL)
            {
                context.SetState(BlackjackContext.PLAYERSPECIALSTATE);
            }
            else if (context.SelectedAction == ActionWriter.ACTION_FLEE)
            {
                context.SetState(BlackjackContext.FLEEINGSTATE);
            }
            else if (context.SelectedAction == ActionWriter.ACTION_SPLIT)
            {
                context.SetState(BlackjackContext.PLAYERACTIONSPLITSTATE);
            }
        }
    }
}
