/*
 * Opens a fight. Enter announces the enemy from PlayerData and loads the player's saved life and
 * reputation and the enemy's money into the two PlayerContexts and their bars. Conduct waits until
 * the text writer has nothing left to show, then starts the first turn.
 */
namespace BlackjackStates
{
    public class ChallengeIntroState : BaseState
    {
        public override void Enter(BlackjackContext context)
        {
            var enemy = PlayerData.Instance.Value.Enemy;
            string[] text =
            {
                enemy.Name + " is challenging you!"
            };
            
            context.Combat.TextWriter.SetText(text);

            context.PlayerContext.Life = PlayerData.Instance.Value.Life;
            context.Combat.PlayerLifeBar.SetInitialValue(context.PlayerContext.Life);
            
            context.PlayerContext.Rep = PlayerData.Instance.Value.Reputation;
            context.Combat.PlayerReputationBar.SetInitialValue(context.PlayerContext.Rep);

            // The enemy's money serves as its life for the fight, and CombatWonState later pays
            // that same Money out as the reward.
            context.EnemyContext.Life = enemy.Money;
            context.Combat.EnemyLifeBar.SetInitialValue(context.EnemyContext.Life);

            context.EnemyContext.Name = enemy.Name;
            context.Combat.EnemySprite.SetSprite(enemy.SpriteIndex);
        }

        public override void Handle(BlackjackContext context)
        {
        }

        public override void Exit(BlackjackContext context)
        {
        }

        public override void Conduct(BlackjackContext context)
        {
            if (context.Combat.TextWriter.HasContent)
            {
                return;
            }

            context.SetState(BlackjackContext.TURNSTARTSTATE);
        }
    }
}
