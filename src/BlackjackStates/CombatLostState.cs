/*
 * Ends a lost fight: Enter shows the loss text with the enemy's name, and Conduct, once the writer
 * has no content left, loads the YouLost scene instead of calling SetState.
 */
using UnityEngine.SceneManagement;

namespace BlackjackStates
{
    public class CombatLostState : BaseState
    {
        public override void Enter(BlackjackContext context)
        {
            context.Combat.TextWriter.gameObject.SetActive(true);

            string[] text =
            {
                context.EnemyContext.Name + " beat you!",
                "Unable to leave Vegas, you started taking cooking classes.",
                "You met your future spouce there and often cook together.",
                "But you're still in Vegas, so"
            };

            context.Combat.TextWriter.SetText(text);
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
            // Conduct runs every tick, so this check holds the state until the last line has been
            // shown.
            if (context.Combat.TextWriter.HasContent)
            {
                return;
            }

            SceneManager.LoadScene("YouLost");
        }
    }
}
