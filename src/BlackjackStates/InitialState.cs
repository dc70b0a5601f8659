/*
 * Starting state: Conduct moves straight to the challenge intro, and Exit, which SetState runs
 * first, gives the context fresh player and enemy contexts for the intro's Enter to fill.
 */
namespace BlackjackStates
{
    public class InitialState : BaseState
    {
        public override void Enter(BlackjackContext context)
        {
            // no -op
        }

        public override void Handle(BlackjackContext context)
        {
        }

        public override void Exit(BlackjackContext context)
        {
            context.PlayerContext = new PlayerContext();
            context.EnemyContext = new PlayerContext();
        }

        public override void Conduct(BlackjackContext context)
        {
            context.SetState(BlackjackContext.CHALLENGEINTROSTATE);
        }
    }
}
