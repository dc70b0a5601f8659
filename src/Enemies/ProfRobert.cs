/*
 * Defines one opponent named from the public FirstName, with intro and outro each picked at random
 * from four lines every time they are read.
 */
namespace Enemies
{
    public class ProfRobert : BaseEnemy
    {
        /// <summary>
        /// BeatList stores this Name, so changing FirstName after a win makes the enemy count as
        /// unbeaten.
        /// </summary>
        public override string Name => "Prof. " + FirstName;

        public string FirstName = "Robert";

        public override string IntroText =>
            RandomFrom(new[]
            {
                "I'm here to study the social impact of gambling.",
                "I never gamble. I do maths.!",
                "I want to teach at the Vegas campus of Harbord college.",
                "Do you know the physics of blackjack?"
            });

        public override string OutroText =>
            RandomFrom(new[]
            {
                "I learned a lot!",
                "I need to write a paper about this.",
                "What? How?",
                "Please don't tell my colleagues you beat me."
            });

        public ProfRobert()
        {
            Reward = 0;
            SpriteIndex = 0;
        }
    }
}
