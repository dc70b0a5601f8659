// The host's part of the game, which Unity plays in a build: it lays out the scenes (Scenes.cs) with
// the stand-in engine in stubs/, runs the frames, turns typed words into presses of the on-screen
// touch pad (or, with --gamepad, of the gamepad) and prints what the screen shows.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Enemies;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    public const float FrameTime = 1 / 30f;

    /// <summary>
    /// About two seconds of game time: text revealed, bars and the enemy's slide done.
    /// </summary>
    public const int SettleFrames = 60;

    private static readonly Dictionary<string, Vector2> Directions = new()
    {
        ["up"] = new(0, 1), ["down"] = new(0, -1), ["left"] = new(-1, 0), ["right"] = new(1, 0),
    };

    private static readonly Dictionary<string, string> Controls = new()
    {
        ["up"] = "<Gamepad>/dpad", ["down"] = "<Gamepad>/dpad", ["left"] = "<Gamepad>/dpad", ["right"] = "<Gamepad>/dpad",
        ["a"] = "<Gamepad>/buttonSouth", ["b"] = "<Gamepad>/buttonEast", ["start"] = "<Gamepad>/start",
    };

    public static void Main(string[] args)
    {
        var gamepad = args.Contains("--gamepad");
        Scenes.Register();
        SceneManager.LoadScene("MainMenu");
        Run(SettleFrames);
        Console.WriteLine("Type up, down, left, right, a, b or start, one or more to a line.");
        Console.Write(Show());
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            foreach (var word in line.Split(' ', StringSplitOptions.RemoveEmptyEntries))
            {
                if (!Controls.ContainsKey(word))
                {
                    Console.WriteLine($"? {word}: not a button");
                    continue;
                }
                Press(word, gamepad);
                Console.Write(Show());
            }
        }
    }

    public static void Run(int frames)
    {
        for (var i = 0; i < frames; i++) PlayerLoop.Step(FrameTime);
    }

    public static T Find<T>() where T : class =>
        SceneManager.GetActiveScene().GetRootGameObjects().Select(o => o.GetComponent<T>()).FirstOrDefault(c => c != null);

    /// <summary>
    /// A direction is held for half a second and released; a button is pressed (and on the gamepad
    /// released). Then the screen settles.
    /// </summary>
    public static void Press(string word, bool gamepad)
    {
        var held = Directions.TryGetValue(word, out var direction);
        if (gamepad) Gamepad.Press(Controls[word], held ? direction : 1f);
        else Touch("On" + char.ToUpper(word[0]) + word[1..]);
        if (held) Run(15);
        if (gamepad) Gamepad.Release(Controls[word]);
        else if (held) Touch("On" + char.ToUpper(word[0]) + word[1..] + "Canceled");
        Run(SettleFrames);
    }

    /// <summary>
    /// Presses a button of the scene's on-screen pad, as its button's click event names it.
    /// </summary>
    private static void Touch(string handler)
    {
        var pad = Find<TouchControls>();
        typeof(TouchControls).GetMethod(handler).Invoke(pad, null);
    }

    public static string Show()
    {
        var screen = new StringBuilder($"== {SceneManager.GetActiveScene().name}\n");
        foreach (var o in SceneManager.GetActiveScene().GetRootGameObjects().Where(o => o.activeSelf))
        {
            var at = $"({o.transform.position.x:0.0}, {o.transform.position.y:0.0})";
            if (o.GetComponent<Text>() is { text: not "" } text) screen.AppendLine($"{o.name}: {text.text}");
            if (o.GetComponent<CardWriter>() is { } cards)
                screen.AppendLine($"{o.name}: {string.Join(" ", cards.Cards.Where(c => c.activeSelf).Select(c => c.GetComponent<SpriteRenderer>().sprite.name))}");
            if (o.GetComponent<EnemySprite>() != null) screen.AppendLine($"Enemy sprite: {o.GetComponent<SpriteRenderer>().sprite?.name}");
            if (o.GetComponent<Walker>() != null) screen.AppendLine($"You at {at}");
            if (o.GetComponent<BaseEnemy>() is { } enemy) screen.AppendLine($"{enemy.Name} at {at}");
            if (o.GetComponent<Door>() is { } door) screen.AppendLine($"Door to {door.NextScene} at {at}");
            if (o.GetComponent<AudioSource>() is { Played.Count: > 0 } audio)
            {
                screen.AppendLine($"Sound: {string.Join(", ", audio.Played.Select(c => c.name))}");
                audio.Played.Clear();
            }
        }
        return screen.ToString();
    }
}
