/*
 * Declares each combat state's steps: Enter and Exit on switches, Handle then Conduct every tick.
 */
namespace BlackjackStates
{
    public abstract class BaseState
    {
        public abstract void Enter(BlackjackContext context);

        public abstract void Handle(BlackjackContext context);

        public abstract void Exit(BlackjackContext context);
        public abstract void Conduct(BlackjackContext context);
    }
}
