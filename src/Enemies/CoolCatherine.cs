/*
 * Defines one opponent whose Name is rebuilt from the public FirstName on each read, and whose
 * intro and outro are each a fresh random pick from four lines on every read.
 */
namespace Enemies
{
    public class CoolCatherine : BaseEnemy
    {
        public override string Name => "Cool " + FirstName;

        public string FirstName = "Catherine";

        public override string IntroText =>
            RandomFrom(new[]
            {
                "Sup.",
                "Ever been surfing? It's super cool.",
                "Yo.",
                "Nice shoes."
            });

        public override string OutroText =>
            RandomFrom(new[]
            {
                "That was rad.",
                "You're pretty cool yourself.",
                "I didn't see that coming.",
                "You did well. Wanna join my entourage?"
            });

        /// <summary>
        /// Sprite 2, reward 0; money stays at the base 100.
        /// </summary>
        public CoolCatherine()
        {
            Reward = 0;
            SpriteIndex = 2;
        }
    }
}
