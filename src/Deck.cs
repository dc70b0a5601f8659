/*
 * Deals random cards from one shared instance. Rank 1 to 13 and suit 0 to 3 are drawn
 * independently, so the same card can come up any number of times. Peek draws a card early and
 * stores it, and the next NewCard returns that stored card. This lets callers see the next card
 * before it is dealt.
 */
using System;
using UnityEngine;

public class Deck
{
    private Card _storedCard;

    private System.Random _random = new System.Random();

    private Deck() { }

    public Card NewCard()
    {
        if (_storedCard == null)
        {
            var value = _random.Next(13) + 1;
            var color = _random.Next(4);
            return new Card(value, color);
        }
        else
        {
            Card card = _storedCard;
            _storedCard = null;
            return card;
        }
    }

    public Card Peek()
    {
        if (_storedCard == null)
        {
            _storedCard = NewCard();
        }
        return _storedCard;
    }

    /// <summary>
    /// The constructor is private, so this lazily built instance is the only Deck.
    /// </summary>
    public static Lazy<Deck> Instance = new Lazy<Deck>(() =>
    {
        return new Deck();
    });
}
