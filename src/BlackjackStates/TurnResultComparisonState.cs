/*
 * Settles a turn by pairing the player's and enemy's hands that are not bust, best total first,
 * and charging the loser of each pair the winner's bet. Hands left without a partner win outright
 * against the side with fewer hands. Exit clears both sides' hands so the next turn starts empty.
 * Once the text is shown, Conduct ends in victory or defeat when a side's life has reached zero,
 * or otherwise starts a new turn.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace BlackjackStates;

public class TurnResultComparisonState : BaseState
{
    // Display written text
    public override void Enter(BlackjackContext context)
    {
        context.Combat.TextWriter.gameObject.SetActive(true);

        var lines = new List<string>();

        // These queries are deferred and filter out hands already marked Winning or Blocking, so
        // each enumeration returns only the unsettled hands, highest Best() first.
        var bestPlayerHands = context.PlayerContext.Hands.Where(h => !h.Bust && !h.Winning && !h.Blocking).OrderBy(h => -h.Best());
        var bestEnemyHands = context.EnemyContext.Hands.Where(h => !h.Bust && !h.Winning && !h.Blocking).OrderBy(h => -h.Best());

        var minCount = Mathf.Min(bestPlayerHands.Count(), bestEnemyHands.Count());
        for (var i = 0; i < minCount; i++)
        {
            // First() re-runs the query, and hands marked in the previous pass are filtered out.
            // With player totals 20 and 18 against enemy 19 and 17, the pairs are 20 vs 19, then
            // 18 vs 17.
            var playerHand = bestPlayerHands.First();
            var enemyHand = bestEnemyHands.First();
            if (playerHand.Best() > enemyHand.Best())
            {
                lines.Add($"You win a hand with {playerHand.Best()} vs {enemyHand.Best()}!");
                playerHand.Winning = true;
                enemyHand.Blocking = true;
                context.EnemyContext.Life -= context.PlayerContext.Bet;
                context.Combat.EnemyLifeBar.SetValue(context.EnemyContext.Life);
            }
            else if (playerHand.Best() < enemyHand.Best())
            {
                lines.Add($"{context.EnemyContext.Name} wins a hand with {enemyHand.Best()} vs your {playerHand.Best()}!");
                enemyHand.Winning = true;
                playerHand.Blocking = true;
                context.PlayerContext.Life -= context.EnemyContext.Bet;
                context.Combat.PlayerLifeBar.SetValue(context.PlayerContext.Life);
            }
            else
            {
                // A tie marks both hands Blocking and moves no life.
                lines.Add($"You both have {playerHand.Best()}, what a battle!");
                playerHand.Blocking = true;
                enemyHand.Blocking = true;
            }

        }

        // After the pairs, one side may have extra hands. Last() is its lowest remaining hand, and
        // marking it Winning drops it from the query, so the loop repeats once per unanswered hand
        // until the counts are equal.
        while (bestPlayerHands.Count() > bestEnemyHands.Count())
        {
            lines.Add($"{context.EnemyContext.Name} cannot answer your {bestPlayerHands.Last().Best()}!");
            bestPlayerHands.Last().Winning = true;
            context.EnemyContext.Life -= context.PlayerContext.Bet;
            context.Combat.EnemyLifeBar.SetValue(context.EnemyContext.Life);
        }
        while (bestPlayerHands.Count() < bestEnemyHands.Count())
        {
            lines.Add($"{context.EnemyContext.Name} has a {bestEnemyHands.Last().Best()} that you cannot answer!");
            bestEnemyHands.Last().Winning = true;
            context.PlayerContext.Life -= context.EnemyContext.Bet;
            context.Combat.PlayerLifeBar.SetValue(context.PlayerContext.Life);
        }

        // Apply display
        context.Combat.TextWriter.SetText(lines);
    }

    // Unused
    public override void Handle(BlackjackContext context)
    {

    }

    // Hide previously opened writer
    public override void Exit(BlackjackContext context)
    {
        // Hands are cleared on exit so the next turn's hit state sees an empty list and deals a
        // fresh hand.
        context.PlayerContext.Hands.Clear();
        context.EnemyContext.Hands.Clear();
        context.Combat.TextWriter.gameObject.SetActive(false);
    }

    // Step into next state when done writing
    public override void Conduct(BlackjackContext context)
    {
        if (context.Combat.TextWriter.HasContent)
            return;

        // Enemy life is checked first, so when both sides reach zero the result is victory.
        if (context.EnemyContext.Life == 0)
        {
            context.SetState((int)BasicStates.EndingVictory);
        }
        else if (context.PlayerContext.Life == 0)
        {
            context.SetState((int)BasicStates.EndingDefeat);
        }
        else
        {
            context.SetState(BlackjackContext.TURNSTARTSTATE);
        }

    }
}
