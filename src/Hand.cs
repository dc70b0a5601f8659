/*
 * Holds one blackjack hand's cards and status flags. Permutations lists every total the cards can
 * make, counting each Ace as 1 or 11. Best picks the highest total of 21 or less, or -1 if none
 * fits. SumsToString formats totals for display. CanSplit needs exactly two cards of equal count
 * value, so a 10 and a King can split.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class Hand
{
    public List<Card> Cards { get; set; }
    public bool Staying { get; set; }
    public bool Bust { get; set; }

    public bool Blocking { get; set; }

    public bool Winning { get; set; }

    public bool CanSplit
    {
        get
        {
            if (Cards.Count != 2)
            {
                return false;
            }
            return Cards[0].Value == Cards[1].Value;
        }
    }

    public bool HasValue(int value)
    {
        foreach (var c in Cards)
        {
            if (c.Value == value)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// The cached best total is recomputed only when the card count differs from the one stored at
    /// the last computation.
    /// </summary>
    private int _best = -1;
    private int _count = 0;
    public int Best()
    {
        if (_count != Cards.Count())
        {
            // Example: Ace, Ace, 9 gives totals 11, 21, 21 and 31. Filtering leaves 11, 21 and 21,
            // so Best returns 21.
            var sums = Permutations().Where(s => s <= 21);
            if (sums.Count() == 0)
            {
                _best = -1;
            }
            else
            {
                _best = sums.Max();
            }
            _count = Cards.Count();
        }

        return _best;
    }

    public List<int> Permutations()
    {
        return Permutations(Cards);
    }

    /// <summary>
    /// The last card gives its own value, or both 1 and 11 for an Ace. Each earlier card adds its
    /// value to every total from the cards after it. Each Ace doubles the list, so n Aces give 2^n
    /// totals, duplicates included. An empty hand gives an empty list.
    /// </summary>
    private List<int> Permutations(List<Card> cards)
    {
        if (cards.Count == 0)
            return new List<int>();

        var remaining = cards.Skip(1).ToList();

        // if end of recursion
        if (remaining.Count == 0)
        {
            var cardList = new List<int>();
            if (cards[0].Value == Card.Ace)
            {
                cardList.Add(Card.Ace);
                cardList.Add(Card.Ace + 10);
            }
            else
            {
                cardList.Add(cards[0].Value);
            }
            return cardList;
        }

        // if middle of recursion
        var result = Permutations(remaining);
        if (cards[0].Value == Card.Ace)
        {
            var returnCards = new List<int>();
            foreach (var c in result)
            {
                returnCards.Add(c + 1);
                // Card.Ace + 10 is 11, the high count of an Ace.
                returnCards.Add(c + Card.Ace + 10);
            }
            return returnCards;
        }
        else
        {
            var returnCards = new List<int>();
            foreach (var c in result)
            {
                returnCards.Add(c + cards[0].Value);
            }
            return returnCards;
        }
    }

    public string SumsToString(IEnumerable<int> sums)
    {
        string text;
        // More than two totals are joined with commas before a final "or", so 3, 13, 23 reads "3,
        // 13 or 23".
        if (sums.Count() > 2)
        {
            var i = sums.Count() - 1;
            text = $"{String.Join(", ", sums.Take(i))} or {sums.ElementAt(i)}";
        }
        else if (sums.Count() == 2)
        {
            text = $"{sums.ElementAt(0)} or {sums.ElementAt(1)}";
        }
        else
        {
            text = $"{sums.First()}";
        }
        return text;
    }
}
