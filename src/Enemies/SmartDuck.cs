/*
 * Defines one opponent with a fixed name and intro; only its outro varies, picked at random from
 * three lines.
 */
namespace Enemies
{
    public class SmartDuck : BaseEnemy
    {
        public override string Name => "A Smart Duck";

        public override string IntroText => "Quack! Quack!";

        public override string OutroText =>
            RandomFrom(new[]
            {
                "Quack?!?",
                "Quacketty quack!",
                "I could speak English all along!"
            });

        /// <summary>
        /// Sprite 3, reward 1.
        /// </summary>
        public SmartDuck()
        {
            Reward = 1;
            SpriteIndex = 3;
        }
    }
}
