/*
 * Base for overworld opponents: subclasses supply names, texts and a sprite index, and Money, 100
 * unless changed, becomes the enemy's life and reward in combat.
 */
using System;

namespace Enemies
{
    public abstract class BaseEnemy : UnityEngine.MonoBehaviour
    {
        public abstract string Name { get; }
        public abstract string IntroText { get; }
        public abstract string OutroText { get; }

        public int Reward { get; protected set; } = 0;

        public bool AlreadyBeat { get; set; } = false;

        public int SpriteIndex { get; protected set; }

        protected string RandomFrom(string[] texts)
        {
            // An empty array makes this index 0, and the read then throws.
            var index = Random.Next(0, texts.Length);

            return texts[index];
        }

        protected Random Random { get; } = new();
        public int Money { get; protected set; } = 100;
    }
}
