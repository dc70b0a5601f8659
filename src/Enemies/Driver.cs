/*
 * The final opponent; its exact Name is matched in Walker and CombatWonState, so changing it
 * breaks the ten-win gate and the ending.
 */
namespace Enemies
{
    public class Driver : BaseEnemy
    {
        public override string Name => "Bus driver";

        public override string IntroText => "You're impressive, but you'll never get out of here!";

        public override string OutroText => "Congratulations, let me drive you out of Vegas now.";

        public Driver()
        {
            Reward = 1;
            SpriteIndex = 4;
        }
    }
}
