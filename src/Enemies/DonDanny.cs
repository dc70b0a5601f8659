/*
 * Defines one opponent named from the public FirstName; its intro is picked from two lines and its
 * outro from three on each read.
 */
namespace Enemies
{
    public class DonDanny : BaseEnemy
    {
        public override string Name => "Don " + FirstName;

        public string FirstName = "Danny";

        public override string IntroText =>
            RandomFrom(new[]
            {
                "I'm a busy man, but I'll always gamble.",
                "Organized crime? Don't know what you're talking about."
            });

        public override string OutroText =>
            RandomFrom(new[]
            {
                "You won fair and square.",
                "Well, now I need to go rob a bank. I mean, what?",
                "I prefer betting on boxing anyway."
            });

        /// <summary>
        /// Sprite 1, reward 0; money stays at the base 100.
        /// </summary>
        public DonDanny()
        {
            Reward = 0;
            SpriteIndex = 1;
        }
    }
}
