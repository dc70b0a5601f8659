/*
 * Checks the card rules without loading a scene: hand totals with aces counted both ways, the best
 * total, which opening pairs may split, how totals and cards are worded, and that the deck's peek
 * matches its next deal. Hands built with the base class helper are all Hearts.
 */
using System.Collections.Generic;
using Xunit;

public class RuleTests : GameTest
{
    [Fact]
    public void PermutationsCountEachAceAsOneOrEleven()
    {
        // Each ace gives two totals, so two aces and a 5 yield four: 1+1+5=7, 11+1+5=17, 1+11+5=17
        // and 11+11+5=27, with the repeated 17 kept; the best is 17, the highest not over 21.
        var hand = Hand(Card.Ace, Card.Ace, 5);

        Assert.Equal(new List<int> { 7, 17, 17, 27 }, hand.Permutations());
        Assert.Equal(17, hand.Best());
        Assert.Equal(new List<int> { 20 }, Hand(Card.King, Card.Queen).Permutations());
    }

    [Fact]
    public void BestIsMinusOneWhenEveryTotalIsOver21()
    {
        Assert.Equal(-1, Hand(Card.King, Card.Jack, 5).Best());
        Assert.Equal(-1, Hand().Best());
        Assert.Equal(21, Hand(Card.Ace, Card.King).Best());
    }

    [Fact]
    public void OnlyAnOpeningPairOfEqualValueCanSplit()
    {
        Assert.True(Hand(8, 8).CanSplit);
        Assert.True(Hand(Card.Jack, Card.King).CanSplit);
        Assert.False(Hand(8, 9).CanSplit);
        Assert.False(Hand(8, 8, 8).CanSplit);
    }

    [Fact]
    public void SumsToStringJoinsTheTotals()
    {
        var hand = Hand();

        Assert.Equal("7", hand.SumsToString(new[] { 7 }));
        Assert.Equal("7 or 17", hand.SumsToString(new[] { 7, 17 }));
        Assert.Equal("3, 13 or 23", hand.SumsToString(new[] { 3, 13, 23 }));
    }

    [Fact]
    public void APeekedCardIsTheNextDealt()
    {
        // No cards were queued by Deal, so this deck draws at random; the test compares only
        // instances, so any card will do.
        var deck = Deck.Instance.Value;
        var peeked = deck.Peek();

        Assert.Same(peeked, deck.Peek());
        Assert.Same(peeked, deck.NewCard());
        Assert.NotSame(peeked, deck.NewCard());
    }

    [Fact]
    public void CardsAreNamedByRank()
    {
        Assert.Equal("a King of Spades", new Card(Card.King, 1).ToString());
        Assert.Equal("an Ace of Clubs", new Card(Card.Ace, 3).ToString());
        Assert.Equal("a 7 of Hearts", new Card(7, 0).ToString());
    }
}
