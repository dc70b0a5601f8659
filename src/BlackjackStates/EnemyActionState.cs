/*
 * Plays the enemy's whole turn at once in Enter. It deals a two-card hand, then repeatedly takes
 * the first hand that is neither staying nor bust, splits certain pairs into extra hands, and hits
 * or stays by a fixed rule until every hand is done. Busts cost the enemy bets from its life. The
 * finished hands are stored on EnemyContext for TurnResultComparisonState, and the result lines go
 * to the text writer. Conduct moves on once they have been shown.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace BlackjackStates
{
    public class EnemyActionState : BaseState
    {
        public override void Enter(BlackjackContext context)
        {
            context.Combat.TextWriter.gameObject.SetActive(true);
            var hands = new List<Hand>
            {
                new()
                {
                    Cards = new List<Card> { Deck.Instance.Value.NewCard(), Deck.Instance.Value.NewCard() }
                }
            };
            List<Line> texts = new();
            var splits = 0;
            var busted = 0;
            var spareCount = 1000;

            // Each pass makes one decision for one hand; a split adds a hand that a later pass
            // picks up, since the loop runs while any hand is open.
            while (hands.Any(h => !h.Staying && !h.Bust))
            {
                var hand = hands.Where(h => !h.Staying && !h.Bust).First();

                // Only pairs of aces, 7, 8 or 9 are split; other pairs are played as one hand.
                if (hand.CanSplit)
                {
                    switch (hand.Cards[0].Value)
                    {
                        case Card.Ace:
                        case 9:
                        case 8:
                        case 7:
                            // The new hand takes the pair's second card plus a fresh card, and the
                            // old hand's second slot is redealt, so both hands hold two cards
                            // again.
                            hands.Add(new Hand()
                            {
                                Cards = new List<Card> { hand.Cards[1], Deck.Instance.Value.NewCard() }
                            });
                            hand.Cards[1] = Deck.Instance.Value.NewCard();
                            splits++;
                            break;
                    }
                }

                // Only totals of 21 or less are kept; if none are left the hand is marked bust and
                // counted.
                IEnumerable<int> options = hand
                    .Permutations()
                    .Where(s => s <= 21);

                if (options.Count() == 0)
                {
                    hand.Bust = true;
                    busted++;
                }
                else
                {
                    // The highest legal total decides; e.g. 17 with an ace hits, while 17 without
                    // one stays.
                    var option = options.Max();
                    // Hits at 16 or less, or at 18 or less while holding an ace; stays
                    // otherwise.
                    if (option <= 16 || (option <= 18 && hand.HasValue(Card.Ace)))
                    {
                        hand.Cards.Add(Deck.Instance.Value.NewCard());
                    }
                    else
                    {
                        hand.Staying = true;
                    }
                }

                // Caps the loop at 1001 passes and throws beyond that.
                spareCount--;
                if (spareCount < 0)
                {
                    throw new Exception("Infinite loop");
                }
            }

            if (splits > 0)
            {
                // This report and the per-bust charge apply only when the enemy split; e.g. three
                // hands with one bust take one Bet from its life.
                texts.Add(new Line($"{context.EnemyContext.Name} split {splits} times."));

                if (busted > 0)
                {
                    texts.Add(new Line($"They went bust {busted} times."));
                    
                    // Subtract a bet for each time the dealer busted
                    context.EnemyContext.Life -= context.EnemyContext.Bet * busted;
                    context.Combat.EnemyLifeBar.SetValue(context.EnemyContext.Life);
                }
            }

            // Each surviving hand gets its own line whose callback shows that hand's cards; the
            // foreach variable is fresh per pass, so each callback keeps its own hand.
            var bestHands = hands.Where(h => !h.Bust);
            if (bestHands.Count() > 0)
            {
                foreach (var bestHand in bestHands)
                {
                    texts.Add(new Line
                    {
                        Text = $"{context.EnemyContext.Name} has {bestHand.Best()}.",
                        Callback = () => { context.Combat.EnemyCardWriter.Display(bestHand.Cards); }
                    });
                }
            }
            else
            {
                texts.Add(new Line
                {
                    Text = $"{context.EnemyContext.Name} busts!",
                    Callback = () => { context.Combat.EnemyCardWriter.Display(hands.First().Cards); }
                });
                
                // When no hand survives, one more Bet is taken and the first hand's cards are
                // shown.
                context.EnemyContext.Life -= context.EnemyContext.Bet;
                context.Combat.EnemyLifeBar.SetValue(context.EnemyContext.Life);
            }

            context.EnemyContext.Hands = hands;

            context.Combat.TextWriter.SetText(texts);
        }

        public override void Handle(BlackjackContext context)
        {
        }

        public override void Exit(BlackjackContext context)
        {
            context.Combat.TextWriter.gameObject.SetActive(false);
        }

        public override void Conduct(BlackjackContext context)
        {
            if (context.Combat.TextWriter.HasContent)
            {
                return;
            }

            context.SetState(BlackjackContext.TURNRESULTCOMPARISONSTATE);
        }
    }
}
