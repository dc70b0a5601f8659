using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using BlackjackStates;
using Enemies;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The engine stand-in, the player data and the deck are shared by the whole process.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts each test from new player data and a deck that deals the cards the test names, in the
/// example's scenes.
/// </summary>
public abstract class GameTest
{
    private readonly Queue<int> _draws = new();

    static GameTest() => Scenes.Register();

    protected GameTest()
    {
        PlayerData.Instance = new Lazy<PlayerData>(new PlayerData());
        var deck = (Deck)Activator.CreateInstance(typeof(Deck), true);
        typeof(Deck).GetField("_random", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(deck, new Draws(_draws));
        Deck.Instance = new Lazy<Deck>(deck);
    }

    protected static PlayerData Player => PlayerData.Instance.Value;

    /// <summary>
    /// The next cards dealt, by rank, of Hearts; after them the deck deals at random.
    /// </summary>
    protected void Deal(params int[] ranks)
    {
        foreach (var rank in ranks)
        {
            _draws.Enqueue(rank - 1);
            _draws.Enqueue(0);
        }
    }

    protected static Hand Hand(params int[] ranks) => new() { Cards = ranks.Select(r => new Card(r, 0)).ToList() };

    protected static void Load(string scene)
    {
        SceneManager.LoadScene(scene);
        PlayerLoop.Step(Program.FrameTime);
    }

    protected static string Scene => SceneManager.GetActiveScene().name;

    protected static string Dialogue => Program.Find<TextWriter>().GetComponent<Text>().text;

    /// <summary>
    /// Loads the Combat scene against the given opponent (a duck by default) and runs its first
    /// frame, in which the challenge opens.
    /// </summary>
    protected static BlackjackContext Duel(BaseEnemy enemy = null)
    {
        Player.Enemy = enemy ?? new GameObject("Duck").AddComponent<SmartDuck>();
        Player.LastScene = "Main";
        Load("Combat");
        PlayerLoop.Step(Program.FrameTime);
        return (BlackjackContext)typeof(Combat).GetField("_context", BindingFlags.NonPublic | BindingFlags.Instance)
            .GetValue(Program.Find<Combat>());
    }

    /// <summary>
    /// Gives the player these hands, the first one current, and enters the state.
    /// </summary>
    protected static void Enter(BlackjackContext context, int state, params Hand[] hands)
    {
        context.PlayerContext.Hands = hands.ToList();
        context.PlayerContext.CurrentHand = hands.FirstOrDefault();
        context.SetState(state);
    }

    /// <summary>
    /// Reads the open dialogue to its end, a line a press of the touch pad's A, (till its scene is left), and runs
    /// the frame after it.
    /// </summary>
    protected static List<string> Read()
    {
        var writer = Program.Find<TextWriter>();
        var lines = new List<string>();
        while (writer.HasContent && writer.gameObject.activeSelf && Program.Find<TextWriter>() == writer)
        {
            Program.Run(30);
            lines.Add(writer.GetComponent<Text>().text);
            Program.Find<TouchControls>().OnA();
        }
        Program.Run(1);
        return lines;
    }

    protected static void Touch(params string[] words)
    {
        foreach (var word in words) Program.Press(word, false);
    }

    private class Draws(Queue<int> draws) : System.Random
    {
        public override int Next(int maxValue) => draws.Count > 0 ? draws.Dequeue() : base.Next(maxValue);
    }
}
