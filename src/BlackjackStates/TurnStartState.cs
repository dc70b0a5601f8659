/*
 * Opens each turn with text. The first time, it shows the rules and sets SkipStartTutorial in
 * PlayerData so they are not shown again; on later turns it clears both card displays. Once the
 * text has been shown, Conduct sends a Player turn to PlayerHit and an Enemy turn to TurnResult;
 * any other Turn value leaves the state in place.
 */
using System.Collections.Generic;


namespace BlackjackStates;

public class TurnStartState : BaseState
{
    // Display written text
    public override void Enter(BlackjackContext context)
    {
        context.Combat.TextWriter.gameObject.SetActive(true);

        var lines = new List<string>();
        if (!PlayerData.Instance.Value.SkipStartTutorial)
        {
            lines.Add("You must get a higher total than your opponent.");
            lines.Add("Be careful not to go over 21!");
            PlayerData.Instance.Value.SkipStartTutorial = true;
        }
        else
        {
            lines.Add("Let's see your next draw.");
            // Displaying empty lists replaces the cards left on screen from the previous turn.
            context.Combat.PlayerCardWriter.Display([]);
            context.Combat.EnemyCardWriter.Display([]);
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

        if (context.Turn == "Player")
            context.SetState((int)BlackjackStates.PlayerHit);
        if (context.Turn == "Enemy")
            context.SetState((int)BasicStates.TurnResult);
    }
}
