/*
 * Ends a won fight. Enter adds the enemy's money to the player's life, capped at MaxLife, saves
 * reputation, records the enemy name in BeatList and queues the victory text. Conduct waits for
 * the text to finish, then leaves combat, or loads the YouWon scene if the beaten enemy was the
 * bus driver.
 */
using System.Collections.Generic;
using System.Globalization;
using UnityEngine.SceneManagement;

namespace BlackjackStates
{
    public class CombatWonState : BaseState
    {
        public override void Enter(BlackjackContext context)
        {
            context.Combat.TextWriter.gameObject.SetActive(true);

            var reward = PlayerData.Instance.Value.Enemy.Money;
            // The part of the reward above MaxLife; e.g. reward 100, life 80 and MaxLife 150 give
            // life 150 and invested 30, which the extra lines report.
            var invested = reward + context.PlayerContext.Life - PlayerData.Instance.Value.MaxLife;
            PlayerData.Instance.Value.Life = System.Math.Min(reward + context.PlayerContext.Life, PlayerData.Instance.Value.MaxLife);
            PlayerData.Instance.Value.Reputation = context.PlayerContext.Rep;
            
            // Walker skips names in this list and counts it toward the bus driver's ten wins.
            PlayerData.Instance.Value.BeatList.Add(context.EnemyContext.Name);
            
            List<string> texts = new()
            {
                "You beat " + context.EnemyContext.Name + "!",
                context.EnemyContext.Name + ": " + PlayerData.Instance.Value.Enemy.OutroText,
                "You won " + reward.ToString("C", CultureInfo.CurrentCulture) + " dollars!"
            };

            if (invested > 0)
            {
                texts.Add("You invested " + invested.ToString("C", CultureInfo.CurrentCulture) +
                          " of it in Bitcoin.");
                texts.Add("And looks like you lost it all.");
            }


            context.Combat.TextWriter.SetText(texts);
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

            if (context.EnemyContext.Name == "Bus driver")
            {
                SceneManager.LoadScene("YouWon");
            }
            else
            {
                context.Combat.ExitCombat();
            }
        }
    }
}
