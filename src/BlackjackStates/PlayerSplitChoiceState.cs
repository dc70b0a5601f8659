/*
 * Shows the action dialog after a split and routes the player's pick to the matching state.
 */
namespace BlackjackStates;

public class PlayerSplitChoiceState : BaseState
{
    // Display action dialog
    public override void Enter(BlackjackContext context)
    {
        // The writer is given the current context before the dialog is shown.
        context.Combat.ActionWriter.Context = context;
        context.Combat.ActionWriter.gameObject.SetActive(true);
    }

    // Unused
    public override void Handle(BlackjackContext context)
    {

    }

    // Hide action dialog
    public override void Exit(BlackjackContext context)
    {
        context.Combat.ActionWriter.gameObject.SetActive(false);
    }

    // Transition into next state
    public override void Conduct(BlackjackContext context)
    {
        // SelectedAction 0 goes to PlayerHit, 1 to PlayerStay, 3 to PlayerFlip and 4 to
        // PlayerPeek. Any other value, 2 included, leaves the state unchanged and the dialog stays
        // open.
        if (context.SelectedAction == 0)
            context.SetState((int)BlackjackStates.PlayerHit);

        else if (context.SelectedAction == 1)
            context.SetState((int)BlackjackStates.PlayerStay);

        else if (context.SelectedAction == 3)
            context.SetState((int)BlackjackStates.PlayerFlip);

        else if (context.SelectedAction == 4)
            context.SetState((int)BlackjackStates.PlayerPeek);
    }
}
