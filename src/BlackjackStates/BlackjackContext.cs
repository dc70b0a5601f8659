/*
 * Runs blackjack combat as a state machine. Each state is a shared BaseState picked by an integer
 * constant, and the context carries the per-fight data: both player contexts, the Combat view,
 * whose turn it is and the menu choice. SetState runs the old state's Exit before the new state's
 * Enter. Tick runs the current state's Handle and then its Conduct, so states move on by calling
 * SetState from Conduct. A fight starts in InitialState, which leads into the challenge intro.
 */
using InputCollectors;

namespace BlackjackStates
{
    public class BlackjackContext : IContext
    {
        /// <summary>
        /// Indices into States, each below STATECOUNT, which sizes the array; a new state needs a
        /// new index, a larger STATECOUNT and an entry in the getter.
        /// </summary>
        public const int
            PLAYERACTIONSTATE = 0,
            TURNRESULTCOMPARISONSTATE = 1,
            TURNSTARTSTATE = 2,
            COMBATLOSTSTATE = 3,
            ENEMYACTIONSTATE = 4,
            COMBATWONSTATE = 5,
            CHALLENGEINTROSTATE = 6,
            INITIALSTATE = 7,
            PLAYERACTIONCHOICESTATE = 8,
            FLEEINGSTATE = 9,
            PLAYERSPECIALSTATE = 10,
            PLAYERACTIONSPLITSTATE = 11,
            PLAYERACTIONSTAYSTATE = 12,
            PLAYERSPECIALSPLITSTATE = 13,
            PLAYERSPECIALPEEKSTATE = 14,
            PLAYERSPECIALWALLETSTATE = 15,
            PLAYERSPECIALFLIPSTATE = 16,
            STATECOUNT = 17;

        /// <summary>
        /// Reading States here builds the shared array if needed, so a new context begins in
        /// InitialState without its Enter being run.
        /// </summary>
        private BaseState _state = States[INITIALSTATE];
        private static BaseState[] _states;
        public string Turn { get; set; } = "Player";
        public Combat Combat { get; set; }
        public PlayerContext PlayerContext { get; set; }
        public PlayerContext EnemyContext { get; set; }
        public bool SkipStartTutorial { get; set; }
        public int SelectedAction { get; set; }

        /// <summary>
        /// Built on first read and then reused by every context, so states keep per-fight data in
        /// the context rather than in their own fields.
        /// </summary>
        public static BaseState[] States
        {
            get
            {
                if (_states == null)
                {
                    _states = new BaseState[STATECOUNT];

                    _states[PLAYERACTIONSTATE] = new PlayerActionState();
                    _states[TURNRESULTCOMPARISONSTATE] = new TurnResultComparisonState();
                    _states[TURNSTARTSTATE] = new TurnStartState();
                    _states[COMBATLOSTSTATE] = new CombatLostState();
                    _states[ENEMYACTIONSTATE] = new EnemyActionState();
                    _states[COMBATWONSTATE] = new CombatWonState();
                    _states[CHALLENGEINTROSTATE] = new ChallengeIntroState();
                    _states[INITIALSTATE] = new InitialState();
                    _states[PLAYERACTIONCHOICESTATE] = new PlayerActionChoiceState();
                    _states[FLEEINGSTATE] = new FleeingState();
                    _states[PLAYERSPECIALSTATE] = new PlayerSpecialState();
                    _states[PLAYERACTIONSPLITSTATE] = new PlayerActionSplitState();
                    _states[PLAYERACTIONSTAYSTATE] = new PlayerActionStayState();
                    _states[PLAYERSPECIALSPLITSTATE] = new PlayerSpecialSplitState();
                    _states[PLAYERSPECIALPEEKSTATE] = new PlayerSpecialPeekState();
                    _states[PLAYERSPECIALWALLETSTATE] = new PlayerSpecialWalletState();
                    _states[PLAYERSPECIALFLIPSTATE] = new PlayerSpecialFlipState();
                }

                return _states;
            }
        }

        public void SetState(int stateNumber)
        {
            _state.Exit(this);
            _state = States[stateNumber];
            _state.Enter(this);
        }


        public void Tick()
        {
            _state.Handle(this);
            _state.Conduct(this);
        }
    }
}
