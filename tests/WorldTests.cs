/*
 * Drives the example's scenes through touch and gamepad presses and checks where the player ends
 * up: the title and end screens, walking and doors, meeting opponents, the dialogue box and the
 * bus driver's win count. Each test loads its scene itself and advances frames with Program.Run,
 * so the assertions depend on how many frames each step is given.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class WorldTests : GameTest
{
    private static Vector3 Position => Program.Find<Walker>().transform.position;

    [Fact]
    public void StartOnTheTitleOpensTheTown()
    {
        Load("MainMenu");

        Touch("start");

        Assert.Equal("Main", Scene);
    }

    [Fact]
    public void TheDirectionHeldMovesThePlayerAndADoorLeadsToItsSpawnPoint()
    {
        Load("Main");
        Program.Run(1);
        Assert.Equal(new Vector3(0, 2.5f, 0), Position);

        Program.Find<TouchControls>().OnRight();
        // Thirty frames of holding right move the walker 5 units along x and leave the animator's
        // Right value at 10.
        Program.Run(30);
        Assert.Equal(10, Program.Find<Animator>().GetInteger("Right"));
        Assert.Equal(5, Position.x, 0.01);
        Program.Find<TouchControls>().OnRightCanceled();
        // Once released the walker stays put: another thirty frames leave x at 5.
        Program.Run(30);
        Assert.Equal(5, Position.x, 0.01);

        // Reloading puts the walker back at its start, so two up presses reach the north door and
        // land on the spawn point the direction names.
        Load("Main");
        Touch("up", "up");

        Assert.Equal("MainN", Scene);
        Assert.Equal("SouthNorth", Player.Direction);
        Assert.Equal(new Vector3(0, -5, 0), Position);
    }

    [Fact]
    public void MeetingAnOpponentPlaysTheSoundShowsItsIntroAndAStartsTheDuel()
    {
        Load("Main");
        Touch("right", "right");

        Assert.Equal("Cool Carla", Player.Enemy.Name);
        // Single throws unless exactly one sound played, so a meeting that played none or two
        // fails here.
        Assert.Equal("Oh oh", Program.Find<AudioSource>().Played.Single().name);
        Assert.False(string.IsNullOrEmpty(Dialogue));

        Touch("a");

        Assert.Equal("Combat", Scene);
        Assert.Equal("Main", Player.LastScene);
    }

    [Fact]
    public void ABeatenOpponentIsIgnored()
    {
        // A name in BeatList marks that opponent as beaten; with Cool Carla in it the same two
        // steps right start nothing at all.
        Player.BeatList.Add("Cool Carla");
        Load("Main");

        Touch("right", "right");

        Assert.Null(Player.Enemy);
        Assert.Empty(Program.Find<AudioSource>().Played);
        Assert.Equal("", Dialogue);
    }

    [Fact]
    public void TheDialogueBoxRevealsWordsAdvancesOnARunsCallbacksAndHidesWhenEmpty()
    {
        Load("Main");
        var writer = Program.Find<TextWriter>();
        var called = false;
        writer.SetText(new List<Line> { new("Hello there traveller"), new() { Callback = () => called = true }, new("Bye") });

        Assert.True(writer.Tilemap.activeSelf);
        // Two frames show the first two words and two more complete the three-word line.
        Program.Run(2);
        Assert.Equal("Hello there", Dialogue);
        Program.Run(2);
        Assert.Equal("Hello there traveller", Dialogue);

        // The first A moves to the line holding only a callback: the callback runs and the text
        // shown stays as it was.
        Touch("a");
        Assert.True(called);
        Assert.Equal("Hello there traveller", Dialogue);
        Touch("a");
        Assert.Equal("Bye", Dialogue);
        // A on the last line empties the box, which hides its tilemap and clears the text.
        Touch("a");

        Assert.False(writer.HasContent);
        Assert.False(writer.Tilemap.activeSelf);
        Assert.Equal("", Dialogue);
    }

    [Fact]
    public void StartAfterALossReturnsToTheLastMapWithLifeAndReputationReset()
    {
        Player.LastScene = "MainN";
        Player.Life = 0;
        Player.Reputation = 5;
        Load("YouLost");

        Touch("start");

        Assert.Equal("MainN", Scene);
        Assert.Equal(100, Player.Life);
        Assert.Equal(100, Player.Reputation);
    }

    [Fact]
    public void StartAfterTheWinReturnsToTheTitle()
    {
        Load("YouWon");

        Touch("start");

        Assert.Equal("MainMenu", Scene);
    }

    [Fact]
    public void ADisabledTouchPadDropsPresses()
    {
        Load("MainMenu");
        Program.Find<TouchControls>().Disable();

        Touch("start");

        Assert.Equal("MainMenu", Scene);
    }

    [Fact]
    public void TheGamepadReachesTheSameHandlers()
    {
        Load("MainMenu");
        // Passing true sends the press as from a gamepad, where Touch passes false; the same
        // start, walk and A steps must give the same results.
        Program.Press("start", true);
        Assert.Equal("Main", Scene);

        Program.Press("right", true);
        Program.Press("right", true);

        Assert.Equal("Cool Carla", Player.Enemy.Name);
        Assert.Equal("Oh oh", Program.Find<AudioSource>().Played.Single().name);
        Program.Press("a", true);
        Assert.Equal("Combat", Scene);
    }

    /// <summary>
    /// Walks up to the driver from the station's south entrance.
    /// </summary>
    private static void MeetTheDriverAfter(int wins)
    {
        // Each win adds a distinct name, so BeatList holds exactly as many entries as wins.
        Player.BeatList.AddRange(Enumerable.Range(0, wins).Select(i => "Opponent " + i));
        // With SouthNorth the walker starts at the station's south spawn point, so two up presses
        // reach the driver.
        Player.Direction = "SouthNorth";
        Load("MainN");
        Touch("up", "up");
    }

    [Fact]
    public void TheBusDriverRefusesBelowTenWinsWithTheCountLeft()
    {
        MeetTheDriverAfter(7);

        // Read presses A through the whole dialogue; with 7 wins its third line gives 10 - 7 = 3
        // still needed, and afterwards no duel is set up and the walker stands at the spawn point.
        var lines = Read();

        Assert.Equal("But you still need to beat 3 others first.", lines[2]);
        Assert.Null(Player.Enemy);
        Assert.Equal("MainN", Scene);
        Assert.Equal(new Vector3(0, -5, 0), Position);
    }

    [Fact]
    public void TheBusDriversDuelStartsAtTenWins()
    {
        MeetTheDriverAfter(10);

        // At ten wins the meeting plays the sound and shows the challenge at once, with no Read
        // needed, and A starts the duel.
        Assert.Equal("Oh oh", Program.Find<AudioSource>().Played.Single().name);
        Assert.Equal("You're impressive, but you'll never get out of here!", Dialogue);
        Touch("a");

        Assert.Equal("Combat", Scene);
        Assert.Equal("Bus driver", Player.Enemy.Name);
    }
}
