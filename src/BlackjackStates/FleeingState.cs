/*
 * Resolves a flee attempt. Enter picks one of two outcomes with equal odds: a leaving text that
 * also sets Leaving, or a text saying the enemy shamed the player into staying. Conduct waits for
 * the text. On success it writes the current life back to PlayerData and exits combat; otherwise
 * it returns to the action menu.
 */
using System;

namespace BlackjackStates
{
    public class FleeingState : BaseState
    {
        public override void Enter(BlackjackContext context)
        {
            context.Combat.TextWriter.gameObject.SetActive(true);

            if (new Random().Next(2) == 0)
            {
                string[] text =
                {
                    "You stood up and left the battle!",
                    "You can just do that?",
                    "You left the 10 dollars you lost."
                };

                context.Combat.TextWriter.SetText(text);

                context.PlayerContext.Leaving = true;
            }
            else
            {
                string[] text =
                {
                    context.EnemyContext.Name + " shamed you into staying!"
                };

                context.Combat.TextWriter.SetText(text);
            }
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


            if (context.PlayerContext.Leaving)
            {
                // Life lost during this fight is kept, since the current value is saved before
                // leaving.
                PlayerData.Instance.Value.Life = context.PlayerContext.Life;
                context.Combat.ExitCombat();
            }
            else
            {
                context.SetState(BlackjackContext.PLAYERACTIONCHOICESTATE);
            }
        }
    }
}
