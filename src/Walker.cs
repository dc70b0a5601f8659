/*
 * Moves the overworld character and starts encounters. Start places it at the spawn point named by
 * PlayerData.Direction. Gamepad or TouchControls input sets a direction that Update walks toward.
 * Trigger contacts either open an enemy's dialog, whose last line loads the Combat scene, or
 * follow a door to its next scene. Before any scene load, the current scene name is saved to
 * PlayerData.LastScene.
 */
using System.Collections;
using System.Collections.Generic;
using Enemies;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.SceneManagement;

public class Walker : MonoBehaviour
{
    private PlayerControls _controls;
    public TouchControls TouchControls;

    public TextWriter TextWriter;

    /// <summary>
    /// Direction components scaled to whole numbers, e.g. a full push right gives _dx 10; both feed
    /// the animator and the movement target.
    /// </summary>
    private int _dx = 0, _dy = 0;
    public GameObject NorthSouth;
    public GameObject EastWest;
    public GameObject WestEast;
    public GameObject SouthNorth;

    public Animator Animator;
    public AudioSource AudioSource;
    public AudioClip OhOhClip;

    // Start is called before the first frame update
    private void Start()
    {
        // The first assigned spawn point stands in when the saved direction matches no case or its
        // own point is unassigned.
        var fallback = NorthSouth ?? EastWest ?? WestEast ?? SouthNorth;

        switch (PlayerData.Instance.Value.Direction)
        {
            case "NorthSouth":
                transform.position = (NorthSouth ?? fallback).transform.position;
                break;

            case "EastWest":
                transform.position = (EastWest ?? fallback).transform.position;
                break;

            case "WestEast":
                transform.position = (WestEast ?? fallback).transform.position;
                break;

            case "SouthNorth":
                transform.position = (SouthNorth ?? fallback).transform.position;
                break;

            default:
                transform.position = fallback.transform.position;
                break;
        }
    }

    private void Awake()
    {
        _controls = new PlayerControls();

        _controls.Gameplay.Start.performed += OnPause;
        _controls.Gameplay.Dpad.performed += OnMove;
        _controls.Gameplay.Dpad.canceled += OnMoveCanceled;

        TouchControls.DpadPerformed += OnMove;
        TouchControls.DpadCanceled += OnMoveCanceled;
    }

    void Update()
    {
        Animator.SetInteger("Right", _dx);
        Animator.SetInteger("Up", _dy);


        var beginPos = transform.position;
        float speed = 5 * Time.deltaTime;

        // The target lies (_dx, _dy) away, so each step is capped at five units per second and
        // follows the input direction; with both at zero the walker stays put.
        transform.position = Vector3.MoveTowards(transform.position, beginPos + new Vector3(_dx, _dy, 0), speed);
    }

    private void OnEnable()
    {
        _controls.Gameplay.Enable();
    }

    private void OnDisable()
    {
        _controls.Gameplay.Disable();
    }

    private void OnPause(InputAction.CallbackContext ctx)
    {
        // Intentionally left blank
    }

    private void OnMove(TouchControls.CallbackContext ctx)
    {
        var direction = ctx.ReadValue<Vector2>();
        // Scaling by 10 before rounding turns small stick values into 0, e.g. x 0.04 gives 0 while
        // 0.7 gives 7.
        _dx = Mathf.RoundToInt(direction.x * 10);
        _dy = Mathf.RoundToInt(direction.y * 10);
    }

    private void OnMoveCanceled(TouchControls.CallbackContext ctx)
    {
        _dx = _dy = 0;
    }

    private void OnMove(InputAction.CallbackContext ctx)
    {
        var direction = ctx.ReadValue<Vector2>();
        _dx = Mathf.RoundToInt(direction.x * 10);
        _dy = Mathf.RoundToInt(direction.y * 10);
    }

    private void OnMoveCanceled(InputAction.CallbackContext ctx)
    {
        _dx = _dy = 0;
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        var enemy = other.gameObject.GetComponent<BaseEnemy>();
        if (enemy != null)
        {
            // Names already in BeatList are ignored, so a beaten enemy can be walked past without
            // a new fight.
            if (PlayerData.Instance.Value.BeatList.Contains(enemy.Name))
            {
                return;
            }

            // The bus driver is the final challenge. With fewer than 10 wins he refuses, e.g. 7 wins
            // shows "beat 3 others"; with 10 he is met like any other opponent.
            if (enemy.Name == "Bus driver")
            {
                var count = PlayerData.Instance.Value.BeatList.Count;
                if (count < 10)
                {
                    TextWriter.gameObject.SetActive(true);
                    // The empty last line carries only a callback that loads MainN after the
                    // refusal has been read.
                    TextWriter.SetText(new List<Line>
                    {
                        new Line("I'm the bus driver to and from Vegas. I decide who comes"),
                        new Line("and goes. Nobody can leave Vegas without beating me."),
                        new Line($"But you still need to beat {10 - count} others first."),
                        new Line
                        {
                            Callback = () => { StartCoroutine(LoadScene("MainN")); }
                        }
                    });
                    // Gameplay input is switched off while the dialog runs, so the Start and Dpad
                    // bindings stop firing.
                    _controls.Gameplay.Disable();
                    return;
                }
            }

            AudioSource?.Stop();
            AudioSource?.PlayOneShot(OhOhClip);


            // Stored so the combat states can read the enemy's name, money, sprite and outro from
            // PlayerData.
            PlayerData.Instance.Value.Enemy = enemy;
            TextWriter.gameObject.SetActive(true);
            // The intro is read once here, so its random pick is fixed for this encounter; the
            // callback-only last line loads Combat.
            TextWriter.SetText(new List<Line>
            {
                new(enemy.IntroText),
                new()
                {
                    Callback = () => { StartCoroutine(LoadScene("Combat")); }
                }
            });
            _controls.Gameplay.Disable();
            return;
        }

        var door = other.gameObject.GetComponent<Door>();
        if (door != null)
        {
            // Saved so Start in the next scene can place the walker at the matching spawn point.
            PlayerData.Instance.Value.Direction = door.Direction;
            StartCoroutine(LoadScene(door.NextScene));
            return;
        }
    }

    /// <summary>
    /// Records the scene being left, then yields every frame until the async load completes.
    /// </summary>
    private IEnumerator LoadScene(string sceneName)
    {
        var scene = SceneManager.GetActiveScene();
        PlayerData.Instance.Value.LastScene = scene.name;

        AsyncOperation asyncLoad = SceneManager.LoadSceneAsync(sceneName);

        while (!asyncLoad.isDone)
        {
            yield return null;
        }
    }
}
