using System.Linq;
using Enemies;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.U2D;
using UnityEngine.UI;

/// <summary>
/// The game's scenes as the host lays them out, with only the objects and fields that the scripts
/// use. Positions are in world units; the player walks 5 a second.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        SceneManager.Register("MainMenu", () => Add<MainMenu>("Title").TouchControls = Pad());
        SceneManager.Register("YouLost", () => Add<LoseMenu>("You lost").TouchControls = Pad());
        SceneManager.Register("YouWon", () => Add<WinMenu>("You won").TouchControls = Pad());
        SceneManager.Register("Main", MainMap);
        SceneManager.Register("MainN", NorthMap);
        SceneManager.Register("Combat", Combat);
    }

    /// <summary>
    /// The town: ten opponents in a row left and right of the player's start, the door north. Both
    /// maps share the player's spawn points.
    /// </summary>
    private static void MainMap()
    {
        Player();
        var names = new[] { "Robert", "Ada", "Alan", "Catherine", "Chloe", "Carla", "Danny", "Vito", "Tony" };
        for (var i = 0; i < 9; i++)
        {
            var x = (i < 5 ? -5 : 5) * (i % 5 + 1);
            if (i < 3) Opponent<ProfRobert>(x, 2.5f).FirstName = names[i];
            else if (i < 6) Opponent<CoolCatherine>(x, 2.5f).FirstName = names[i];
            else Opponent<DonDanny>(x, 2.5f).FirstName = names[i];
        }
        Opponent<SmartDuck>(25, 2.5f);
        Door("MainN", "SouthNorth", 0, 7.5f);
    }

    /// <summary>
    /// The bus station north of the town: the driver ahead, the door back south.
    /// </summary>
    private static void NorthMap()
    {
        Player();
        Opponent<Driver>(0, 0);
        Door("Main", "NorthSouth", 0, -10);
    }

    private static void Combat()
    {
        var pad = Pad();
        var combat = Add<Combat>("Combat");
        combat.gameObject.AddComponent<AudioSource>();
        combat.SelectClip = new AudioClip { name = "Select" };
        combat.HitClip = new AudioClip { name = "Hit" };
        combat.Camera = Add<PixelCamera>("Camera");
        combat.Camera.IsForMobile = true;
        combat.TextWriter = Dialogue(pad);

        var stats = new GameObject("Enemy stats");
        stats.SetActive(false);
        var actions = Add<ActionWriter>("Action menu", false);
        actions.TouchControls = pad;
        actions.Tilemap = new GameObject("Action box");
        actions.HitAction = Add<Text>("Action", false);
        actions.StayAction = Add<Text>("Action", false);
        actions.SplitAction = Add<Text>("Action", false);
        actions.SpecialAction = Add<Text>("Action", false);
        actions.FleeAction = Add<Text>("Action", false);
        combat.ActionWriter = actions;
        var specials = Add<SpecialWriter>("Special menu", false);
        specials.TouchControls = pad;
        specials.Tilemap = new GameObject("Special box");
        specials.Stats = stats;
        specials.Specials = Enumerable.Range(0, 4).Select(_ => Add<Text>("Special", false)).ToList();
        combat.SpecialWriter = specials;

        combat.EnemyLifeBar = Bar("Enemy money", "$");
        combat.PlayerLifeBar = Bar("Your money", "$");
        combat.PlayerReputationBar = Bar("Reputation", "RP");
        combat.PlayerCardWriter = Cards("Your cards");
        combat.EnemyCardWriter = Cards("Enemy cards");
        combat.EnemySprite = Add<EnemySprite>("Enemy");
        combat.EnemySprite.gameObject.AddComponent<SpriteRenderer>();
        combat.EnemySprite.Camera = Add<PixelPerfectCamera>("Pixel camera");
        combat.EnemySprite.Stats = stats;
    }

    private static T Add<T>(string name, bool active = true) where T : Component, new()
    {
        var gameObject = new GameObject(name);
        gameObject.SetActive(active);
        return gameObject.AddComponent<T>();
    }

    private static GameObject Point(float x, float y)
    {
        var point = new GameObject("Spawn point");
        point.transform.position = new Vector3(x, y, 0);
        return point;
    }

    /// <summary>
    /// The on-screen pad, shown on mobile only.
    /// </summary>
    private static TouchControls Pad()
    {
        var pad = Add<TouchControls>("Touch pad");
        pad.gameObject.AddComponent<MobileOnly>();
        return pad;
    }

    private static TextWriter Dialogue(TouchControls pad)
    {
        var writer = Add<Text>("Dialogue").gameObject.AddComponent<TextWriter>();
        writer.TouchControls = pad;
        writer.Tilemap = new GameObject("Dialogue box");
        writer.Tilemap.SetActive(false);
        return writer;
    }

    private static void Player()
    {
        var pad = Pad();
        var walker = Add<Walker>("Player");
        walker.gameObject.AddComponent<Collider2D>();
        walker.TouchControls = pad;
        walker.TextWriter = Dialogue(pad);
        walker.NorthSouth = Point(0, 2.5f);
        walker.EastWest = Point(-30, 2.5f);
        walker.WestEast = Point(30, 2.5f);
        walker.SouthNorth = Point(0, -5);
        walker.Animator = walker.gameObject.AddComponent<Animator>();
        walker.AudioSource = walker.gameObject.AddComponent<AudioSource>();
        walker.OhOhClip = new AudioClip { name = "Oh oh" };
    }

    private static T Opponent<T>(float x, float y) where T : BaseEnemy, new()
    {
        var enemy = Add<T>(typeof(T).Name);
        enemy.gameObject.AddComponent<Collider2D>();
        enemy.transform.position = new Vector3(x, y, 0);
        return enemy;
    }

    private static void Door(string nextScene, string direction, float x, float y)
    {
        var door = Add<Door>("Door");
        door.gameObject.AddComponent<Collider2D>();
        door.transform.position = new Vector3(x, y, 0);
        door.NextScene = nextScene;
        door.Direction = direction;
    }

    private static Bar Bar(string name, string unit)
    {
        var bar = Add<Bar>(name + " bar");
        var text = Add<BarText>(name);
        text.gameObject.AddComponent<Text>();
        text.Bar = bar;
        text.Unit = unit;
        return bar;
    }

    private static CardWriter Cards(string name)
    {
        var writer = Add<CardWriter>(name);
        writer.Cards = Enumerable.Range(0, 8).Select(_ => Add<SpriteRenderer>(name + " slot").gameObject).ToArray();
        return writer;
    }
}
