using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using BlackjackStates;
using Enemies;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class DuelTests : GameTest
{
    private static Combat Combat => Program.Find<Combat>();

    private static IEnumerable<string> Shown(CardWriter writer) =>
        writer.Cards.Where(c => c.activeSelf).Select(c => c.GetComponent<SpriteRenderer>().sprite.name);

    /// <summary>
    /// The texts of the menu entries on screen.
    /// </summary>
    private static IEnumerable<string> Entries(string name) => SceneManager.GetActiveScene().GetRootGameObjects()
        .Where(o => o.activeSelf && o.name == name).Select(o => o.GetComponent<Text>().text);

    /// <summary>
    /// The player's 20 beats the enemy's 18 for its last 15 dollars; returns the win's lines.
    /// </summary>
    private static List<string> WinTheLastHand(BlackjackContext context)
    {
        context.EnemyContext.Life = 15;
        context.EnemyContext.Hands = new() { Hand(10, 8) };
        Enter(context, BlackjackContext.TURNRESULTCOMPARISONSTATE, Hand(10, 10));
        Read();
        return Read();
    }

    [Fact]
    public void TheChallengeSetsTheBarsFromThePlayerDataAndTheEnemysMoney()
    {
        Player.Life = 80;
        Player.Reputation = 60;
        Duel();

        Assert.Equal(new[] { "A Smart Duck is challenging you!" }, Read());
        Assert.Equal(80, Combat.PlayerLifeBar.TargetValue);
        Assert.Equal(60, Combat.PlayerReputationBar.TargetValue);
        Assert.Equal(100, Combat.EnemyLifeBar.TargetValue);
        Assert.Equal("characters_3", Combat.EnemySprite.GetComponent<SpriteRenderer>().sprite.name);
        Program.Run(10);
        Assert.True(Combat.EnemySprite.Stats.activeSelf);
        Assert.Equal(new Vector3(4, 2.75f, 1), Combat.EnemySprite.transform.position);
    }

    [Fact]
    public void ATurnGoesFromTheDealThroughTheEnemysPlayAndTheComparisonToTheNextDraw()
    {
        Player.SkipStartTutorial = true;
        var context = Duel();
        Read();
        Deal(10, 8, 10, 9);

        Assert.Equal(new[] { "Let's see your next draw." }, Read());
        Assert.Equal(new[] { "You have 18." }, Read());
        Touch("down", "a");
        Assert.Equal(new[] { "You stay." }, Read());
        Assert.Equal(new[] { "A Smart Duck has 19." }, Read());
        Assert.Equal(new[] { "A Smart Duck wins a hand with 19 vs your 18!" }, Read());
        Program.Run(30);
        Assert.Equal("Let's see your next draw.", Dialogue);
        Assert.Equal(85, context.PlayerContext.Life);
    }

    [Fact]
    public void TheDealShowsTheHandAndAHitSoundsShakesAndBustsForTheBet()
    {
        var context = Duel();
        Deal(10, 5);
        context.SetState(BlackjackContext.PLAYERACTIONSTATE);
        Assert.Equal(new[] { "You have 15." }, Read());
        Assert.Equal(new[] { "cards_9", "cards_4" }, Shown(Combat.PlayerCardWriter));
        Assert.Empty(Combat.GetComponent<AudioSource>().Played);

        context.PlayerContext.Hands.Add(Hand(8));
        var still = Combat.Camera.transform.position;
        Deal(9);
        context.SetState(BlackjackContext.PLAYERACTIONSTATE);
        var shaken = Enumerable.Range(0, 5).Any(_ =>
        {
            Program.Run(1);
            return Combat.Camera.transform.position != still;
        });

        Assert.True(shaken);
        Assert.Equal("Hit", Combat.GetComponent<AudioSource>().Played.Single().name);
        Assert.Equal(85, Combat.PlayerLifeBar.TargetValue);
        Assert.Equal(new[] { "You bust!", "You have another hand to play." }, Read());
        Assert.Same(context.PlayerContext.Hands[1], context.PlayerContext.CurrentHand);
        Assert.Equal(new[] { "cards_7" }, Shown(Combat.PlayerCardWriter));
        Assert.Equal(still, Combat.Camera.transform.position);
        Assert.True(Combat.ActionWriter.gameObject.activeSelf);
    }

    [Fact]
    public void StayingOnASingleCardGivesFiftyReputation()
    {
        var context = Duel();
        Enter(context, BlackjackContext.PLAYERACTIONSTAYSTATE, Hand(8), Hand(9, 9));

        Assert.Equal(150, Combat.PlayerReputationBar.TargetValue);
        Assert.Equal(new[] { "You stay.", "With a single card? That's needlessly dangerous.", "But also super cool!",
            "You gain 50 reputation.", "You have another hand to play." }, Read());
        Assert.Equal(new[] { "cards_8", "cards_8" }, Shown(Combat.PlayerCardWriter));
        Assert.True(Combat.ActionWriter.gameObject.activeSelf);
    }

    [Fact]
    public void SplittingMovesTheSecondCardToANewHand()
    {
        var context = Duel();
        Enter(context, BlackjackContext.PLAYERACTIONSPLITSTATE, Hand(8, 8));

        Assert.Equal(new[] { "You split your cards!" }, Read());
        Assert.Equal(new[] { 1, 1 }, context.PlayerContext.Hands.Select(h => h.Cards.Count));
        Assert.Equal(new[] { "cards_7" }, Shown(Combat.PlayerCardWriter));
        Assert.True(Combat.ActionWriter.gameObject.activeSelf);
    }

    [Fact]
    public void TheActionMenuCursorMovesInTwoColumnsWrapsSkipsAHiddenSplitAndAChooses()
    {
        var context = Duel();
        Enter(context, BlackjackContext.PLAYERACTIONCHOICESTATE, Hand(8, 8));
        Assert.Equal(new[] { "~Hit", "Stay", "Split", "Special", "Flee" }, Entries("Action"));
        Touch("up");
        Assert.Equal(new[] { "Hit", "Stay", "Split", "Special", "~Flee" }, Entries("Action"));
        Touch("down", "right");
        Assert.Equal(ActionWriter.ACTION_SPECIAL, Combat.ActionWriter.Selected);
        Touch("left", "down", "down", "right");
        Assert.Equal(ActionWriter.ACTION_SPLIT, Combat.ActionWriter.Selected);

        Enter(context, BlackjackContext.PLAYERACTIONCHOICESTATE, Hand(8, 9));
        Assert.Equal(new[] { "~Hit", "Stay", "Special", "Flee" }, Entries("Action"));
        Touch("down", "down");
        Assert.Equal(ActionWriter.ACTION_SPECIAL, Combat.ActionWriter.Selected);
        Touch("up");
        Assert.Equal(ActionWriter.ACTION_STAY, Combat.ActionWriter.Selected);
        Touch("a");
        Assert.Equal("You stay.", Dialogue);
    }

    [Fact]
    public void TheSpecialsMenuWrapsAndBGoesBack()
    {
        var context = Duel();
        Enter(context, BlackjackContext.PLAYERSPECIALSTATE, Hand(8, 9));
        Assert.Equal(new[] { "~Split-15RP", "Peek-25RP", "Wallet-inf", "Flip-75RP" }, Entries("Special"));
        Assert.False(Combat.EnemySprite.Stats.activeSelf);
        Touch("up");
        Assert.Equal(SpecialWriter.SPECIAL_FLIP, Combat.SpecialWriter.Selected);
        Touch("down");
        Assert.Equal(SpecialWriter.SPECIAL_SPLIT, Combat.SpecialWriter.Selected);

        Touch("b");

        Assert.False(Combat.SpecialWriter.gameObject.activeSelf);
        Assert.True(Combat.ActionWriter.gameObject.activeSelf);
        Assert.True(Combat.EnemySprite.Stats.activeSelf);
    }

    [Fact]
    public void TheSplitSpecialIsFreeForAPairCostsFifteenOtherwiseAndIsRefusedWhenShort()
    {
        var context = Duel();
        Enter(context, BlackjackContext.PLAYERSPECIALSPLITSTATE, Hand(8, 8));
        Assert.Equal(new[] { "You split the cards sneakily!", "You really didn't need to cheat here..." }, Read());
        Assert.Equal(100, context.PlayerContext.Rep);
        Assert.Equal(2, context.PlayerContext.Hands.Count);

        Enter(context, BlackjackContext.PLAYERSPECIALSPLITSTATE, Hand(8, 9));
        Assert.Equal(new[] { "You split the cards sneakily!", "You whistle as if nothing happened." }, Read());
        Assert.Equal(85, Combat.PlayerReputationBar.TargetValue);

        context.PlayerContext.Rep = 10;
        Enter(context, BlackjackContext.PLAYERSPECIALSPLITSTATE, Hand(8, 9));
        Assert.Equal(new[] { "You don't have a good enough reputation to split different cards!" }, Read());
        Assert.Single(context.PlayerContext.Hands);
        Assert.Equal(10, context.PlayerContext.Rep);
        Assert.True(Combat.ActionWriter.gameObject.activeSelf);
    }

    [Fact]
    public void PeekingCostsTwentyFiveAndNamesTheNextCardDealt()
    {
        var context = Duel();
        Deal(Card.King);
        Enter(context, BlackjackContext.PLAYERSPECIALPEEKSTATE, Hand(8, 9));
        Assert.Equal("You peek at the next card, it's a King of Hearts!", Read()[1]);
        Assert.Equal(75, Combat.PlayerReputationBar.TargetValue);
        context.SetState(BlackjackContext.PLAYERACTIONSTATE);
        Assert.Equal(Card.King, context.PlayerContext.Hands[0].Cards.Last().RealValue);

        context.PlayerContext.Rep = 20;
        Enter(context, BlackjackContext.PLAYERSPECIALPEEKSTATE, Hand(8, 9));
        Assert.Equal(new[] { "You don't have a good enough reputation to peek!" }, Read());
        Assert.Equal(20, context.PlayerContext.Rep);
    }

    [Fact]
    public void TheWalletOnlyTellsAndGoesBackToTheMenu()
    {
        var context = Duel();
        Enter(context, BlackjackContext.PLAYERSPECIALWALLETSTATE, Hand(8, 9));

        Assert.Equal(new[] { "You open a wallet you \"found\".", "You get some money back!" }, Read());
        Assert.Equal(100, context.PlayerContext.Life);
        Assert.Equal(100, context.PlayerContext.Rep);
        Assert.True(Combat.ActionWriter.gameObject.activeSelf);
    }

    [Fact]
    public void FlippingTheTableCostsSeventyFiveAndEndsTheDuelKeepingLifeAndReputation()
    {
        var context = Duel();
        context.PlayerContext.Rep = 70;
        Enter(context, BlackjackContext.PLAYERSPECIALFLIPSTATE, Hand(8, 9));
        Assert.Equal(new[] { "You don't have a good enough reputation flip the table!" }, Read());
        Assert.True(Combat.ActionWriter.gameObject.activeSelf);

        context.PlayerContext.Rep = 80;
        context.PlayerContext.Life = 40;
        Enter(context, BlackjackContext.PLAYERSPECIALFLIPSTATE, Hand(8, 9));
        Assert.Equal("You flip the table!", Read()[0]);

        Assert.Equal("Main", Scene);
        Assert.Equal(40, Player.Life);
        Assert.Equal(5, Player.Reputation);
    }

    [Fact]
    public void FleeingEitherLeavesWithTheLifeLeftOrIsShamedBackToTheMenu()
    {
        var (left, shamed) = (false, false);
        for (var i = 0; i < 100 && !(left && shamed); i++)
        {
            var context = Duel();
            context.PlayerContext.Life = 70;
            Enter(context, BlackjackContext.FLEEINGSTATE, Hand(8, 9));
            var lines = Read();
            if (lines[0] == "You stood up and left the battle!")
            {
                left = true;
                Assert.Equal("Main", Scene);
                Assert.Equal(70, Player.Life);
            }
            else
            {
                shamed = true;
                Assert.Equal(new[] { "A Smart Duck shamed you into staying!" }, lines);
                Assert.True(Combat.ActionWriter.gameObject.activeSelf);
            }
        }
        Assert.True(left && shamed);
    }

    [Fact]
    public void TheEnemySplitsHitsAndPaysTheBetForEachBust()
    {
        var context = Duel();
        Deal(8, 8, 5, 10, Card.King);
        context.SetState(BlackjackContext.ENEMYACTIONSTATE);
        Assert.Equal(85, Combat.EnemyLifeBar.TargetValue);
        Assert.Equal(new[] { "A Smart Duck split 1 times.", "They went bust 1 times.", "A Smart Duck has 18." }, Read());
        Assert.Equal(new[] { "cards_7", "cards_9" }, Shown(Combat.EnemyCardWriter));

        Deal(10, 6, 10);
        context.SetState(BlackjackContext.ENEMYACTIONSTATE);
        Assert.Equal(new[] { "A Smart Duck busts!" }, Read());
        Assert.Equal(70, context.EnemyContext.Life);
    }

    [Fact]
    public void TheComparisonChargesTheLoserOfEachPairAndAnUnansweredEnemyHand()
    {
        var context = Duel();
        context.EnemyContext.Hands = new() { Hand(10, 9), Hand(10, 8), Hand(10, 2), Hand(10) };
        Enter(context, BlackjackContext.TURNRESULTCOMPARISONSTATE, Hand(10, 10), Hand(10, 7), Hand(10, 2));

        Assert.Equal(new[] { "You win a hand with 20 vs 19!", "A Smart Duck wins a hand with 18 vs your 17!",
            "You both have 12, what a battle!", "A Smart Duck has a 10 that you cannot answer!" }, Read());
        Assert.Equal(85, Combat.EnemyLifeBar.TargetValue);
        Assert.Equal(70, Combat.PlayerLifeBar.TargetValue);
    }

    [Fact]
    public void UnansweredPlayerHandsAreEachChargedAndTheNextTurnClearsTheCards()
    {
        Player.SkipStartTutorial = true;
        var context = Duel();
        Enter(context, BlackjackContext.TURNRESULTCOMPARISONSTATE, Hand(10, 10), Hand(10, 5));
        Combat.PlayerCardWriter.Display(context.PlayerContext.Hands[0].Cards);

        Assert.Equal(new[] { "A Smart Duck cannot answer your 15!", "A Smart Duck cannot answer your 20!" }, Read());
        Assert.Equal(70, context.EnemyContext.Life);
        Program.Run(30);
        Assert.Equal("Let's see your next draw.", Dialogue);
        Assert.Empty(context.PlayerContext.Hands);
        Assert.Empty(Shown(Combat.PlayerCardWriter));
    }

    [Fact]
    public void AWinPaysTheRewardUpToMaxLifeRecordsTheOpponentAndReturnsToTheMap()
    {
        Player.MaxLife = 120;
        Player.Reputation = 90;
        var context = Duel();
        context.PlayerContext.Life = 50;

        var lines = WinTheLastHand(context);

        Assert.Equal("You beat A Smart Duck!", lines[0]);
        Assert.StartsWith("A Smart Duck: ", lines[1]);
        Assert.Equal("You won " + 100.ToString("C", CultureInfo.CurrentCulture) + " dollars!", lines[2]);
        Assert.Equal("You invested " + 30.ToString("C", CultureInfo.CurrentCulture) + " of it in Bitcoin.", lines[3]);
        Assert.Equal("Main", Scene);
        Assert.Contains("A Smart Duck", Player.BeatList);
        Assert.Equal(120, Player.Life);
        Assert.Equal(90, Player.Reputation);
        Duel();
        Assert.Equal(120, Combat.PlayerLifeBar.TargetValue);
    }

    [Fact]
    public void BeatingTheBusDriverShowsTheWinScreen()
    {
        var context = Duel(new GameObject("Driver").AddComponent<Driver>());

        Assert.Equal("You beat Bus driver!", WinTheLastHand(context)[0]);
        Assert.Equal("YouWon", Scene);
    }

    [Fact]
    public void ALossTellsTheEndingAndShowsTheLoseScreen()
    {
        var context = Duel();
        context.PlayerContext.Life = 15;
        context.EnemyContext.Hands = new() { Hand(10, 10) };
        Enter(context, BlackjackContext.TURNRESULTCOMPARISONSTATE, Hand(10, 8));
        Read();

        Assert.Equal("A Smart Duck beat you!", Read()[0]);
        Assert.Equal("YouLost", Scene);
    }

    [Fact]
    public void ABarMovesTowardItsValueWithItsLeftEdgeFixed()
    {
        Duel();
        var bar = Combat.EnemyLifeBar;
        var left = bar.transform.position.x - bar.transform.localScale.x / 2;

        bar.SetValue(50);
        Program.Run(30);
        Assert.Equal(0.8, bar.transform.localScale.x, 3);
        Assert.Equal(left, bar.transform.position.x - bar.transform.localScale.x / 2, 3);
        Program.Run(60);
        Assert.Equal(0.5, bar.transform.localScale.x, 3);
        Assert.Equal(left, bar.transform.position.x - bar.transform.localScale.x / 2, 3);
    }
}
