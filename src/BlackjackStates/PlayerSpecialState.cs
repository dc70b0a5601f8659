/*
 * Shows the special-moves menu. Enter gives the SpecialWriter the context and activates it, and
 * Exit hides it. Conduct maps the selected special (split, peek, wallet or flip) to its own state,
 * or goes back to the action menu.
 */
namespace BlackjackStates
{
    public class PlayerSpecialState : BaseState
    {
        public override void Enter(BlackjackContext context)
        {
            // Set before activation, so the menu is linked to this fight's context before it
            // appears.
            context.Combat.SpecialWriter.Context = context;
            context.Combat.SpecialWriter.gameObject.SetActive(true);
        }

        public override void Handle(BlackjackContext context)
        {
        }

        public override void Exit(BlackjackContext context)
        {
            context.Combat.SpecialWriter.gameObject.SetActive(false);
        }

        /// <summary>
        /// BACK returns to the normal action menu; other values wait.
        /// </summary>
        public override void Conduct(BlackjackContext context)
        {
            switch(context.SelectedAction)
            {
                case SpecialWriter.SPECIAL_SPLIT:
                    // Each special has its own state index; adding one needs a case here, a
                    // constant in BlackjackContext and an entry in States.
                    context.SetState(BlackjackContext.PLAYERSPECIALSPLITSTATE);
                    break;
                case SpecialWriter.SPECIAL_PEEK:
                    context.SetState(BlackjackContext.PLAYERSPECIALPEEKSTATE);
                    break;
                case SpecialWriter.SPECIAL_WALLET:
                    context.SetState(BlackjackContext.PLAYERSPECIALWALLETSTATE);
                    break;
                case SpecialWriter.SPECIAL_FLIP:
                    context.SetState(BlackjackContext.PLAYERSPECIALFLIPSTATE);
                    break;
                case SpecialWriter.BACK:
                    context.SetState(BlackjackContext.PLAYERACTIONCHOICESTATE);
                    break;
                default:
                    break;
            }
        }
    }
}
