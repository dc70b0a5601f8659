/*
 * Runs the blackjack action menu. While enabled it shows a tilemap and five text labels, and it
 * moves a highlighted cursor with either the gamepad d-pad or the touch d-pad. Pressing A writes
 * the highlighted index into Context.SelectedAction. Enabling resets the cursor to Hit and sets
 * SelectedAction to -1, so -1 means no choice has been made since the menu opened. The _canMove
 * flag makes each d-pad press move the cursor once: a move clears it, and only releasing the d-pad
 * sets it again.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.InputSystem;
using BlackjackStates;

public class ActionWriter : MonoBehaviour
{
    public GameObject Tilemap;

    public Text HitAction;
    public Text StayAction;
    public Text SpecialAction;
    public Text FleeAction;
    public Text SplitAction;

    private PlayerControls _controls;
    public TouchControls TouchControls;

    private List<Text> _actions;

    public BlackjackContext Context;

    /// <summary>
    /// Each pair is the plain and highlighted text for one entry, in the same order as _actions and
    /// the ACTION_ constants. The tilde form is shown only on the selected entry.
    /// </summary>
    private readonly List<(string, string)> _actionTexts = new List<(string, string)> {
        ("Hit", "~Hit"),
        ("Stay", "~Stay"),
        ("Split", "~Split"),
        ("Special", "~Special"),
        ("Flee", "~Flee")
    };

    public int Selected;

    /// <summary>
    /// These indices address both _actions and _actionTexts, and they are the values written to
    /// Context.SelectedAction.
    /// </summary>
    public const int ACTION_HIT = 0;
    public const int ACTION_STAY = 1;
    public const int ACTION_SPLIT = 2;
    public const int ACTION_SPECIAL = 3;
    public const int ACTION_FLEE = 4;

    private bool _canMove = true;

    private void Awake()
    {
        _controls = new PlayerControls();
        _controls.Gameplay.Dpad.performed += Move;
        _controls.Gameplay.Dpad.canceled += MoveCanceled;
        _controls.Gameplay.A.performed += OnAction;
        _controls.Gameplay.A.started += OnActionStarted;

        // The list order Hit, Stay, Split, Special, Flee must match the ACTION_ constants, because
        // CursorTo and Show index this list by those numbers.
        _actions = new List<Text>
        {
            HitAction,
            StayAction,
            SplitAction,
            SpecialAction,
            FleeAction
        };
    }

    void Start()
    { }

    void Update()
    { }

    private void Show()
    {
        Tilemap.SetActive(true);

        foreach (var x in _actions)
        {
            x.gameObject.SetActive(true);
        }

        // Split is hidden whenever the player's hand cannot split.
        if (!Context.PlayerContext.CanSplit)
        {
            _actions[ACTION_SPLIT].gameObject.SetActive(false);
        }
    }

    private void Hide()
    {
        Tilemap.SetActive(false);

        foreach (var x in _actions)
        {
            x.gameObject.SetActive(false);
        }
    }

    private void OnEnable()
    {
        Show();

        _controls.Gameplay.Enable();

        // Starting on index 0 highlights Hit each time the menu opens, whatever was selected
        // before.
        CursorTo(0);

        Context.SelectedAction = -1;

        // Touch handlers are added on enable and removed on disable, so the menu ignores touch
        // input while it is hidden. Gamepad handlers stay attached from Awake but only fire while
        // the Gameplay map is enabled.
        TouchControls.DpadPerformed += OnMove;
        TouchControls.DpadCanceled += OnMoveCanceled;
        TouchControls.APerformed += OnAction;
    }

    private void OnDisable()
    {
        Hide();

        _controls.Gameplay.Disable();

        TouchControls.DpadPerformed -= OnMove;
        TouchControls.DpadCanceled -= OnMoveCanceled;
        TouchControls.APerformed -= OnAction;
    }

    private void OnAction(InputAction.CallbackContext ctx)
    {
        Context.SelectedAction = this.Selected;
    }

    private void OnActionStarted(InputAction.CallbackContext ctx)
    { }

    private void OnAction(TouchControls.CallbackContext ctx)
    {
        Context.SelectedAction = this.Selected;
    }

    private void CursorTo(int action)
    {
        // Every label is rewritten on each call, so exactly one label shows its highlighted text
        // when action is 0 to 4.
        for (int i = 0; i < _actions.Count; i++)
        {
            var (text, hovered) = _actionTexts[i];
            if (i == action)
            {
                _actions[i].text = hovered;
            }
            else
            {
                _actions[i].text = text;
            }
        }
        Selected = action;
    }

    private void OnMove(TouchControls.CallbackContext ctx)
    {
        if (!_canMove)
            return;

        var vec = ctx.ReadValue<Vector2>();
        Move(vec);

        _canMove = false;
    }

    private void OnMoveCanceled(TouchControls.CallbackContext ctx)
    {
        _canMove = true;
    }

    private void Move(InputAction.CallbackContext ctx)
    {
        if (!_canMove)
            return;

        var vec = ctx.ReadValue<Vector2>();
        Move(vec);

        _canMove = false;
    }

    private void Move(Vector2 vec)
    {
        // Scaling by 10 and rounding keeps only the direction of each axis. A component below 0.05
        // in size rounds to 0 and counts as no movement on that axis.
        var x = Mathf.RoundToInt(vec.x * 10f);
        var y = Mathf.RoundToInt(vec.y * 10f);

        // count is 4 when Split is offered and 3 when it is hidden. It is only compared with 3, to
        // step the cursor around the hidden Split entry at index 2.
        var count = Context.PlayerContext.CanSplit ? 4 : 3;

        if (y > 0)
        {
            // Without Split, moving up from Special (3) lands on Stay (1) instead of the hidden
            // Split.
            if (count == 3 && Selected == 3)
            {
                CursorTo(Selected - 2);
            }
            else
            {
                // Moving up from Hit (0) wraps around to Flee (4).
                CursorTo(Selected > 0 ? Selected - 1 : 4);
            }
        }

        else if (y < 0)
        {
            // Without Split, moving down from Stay (1) skips to Special (3).
            if (count == 3 && Selected == 1)
            {
                CursorTo(Selected + 2);
            }
            else
            {
                // Moving down from Flee (4) wraps around to Hit (0).
                CursorTo(Selected < 4 ? Selected + 1 : 0);
            }
        }

        else if (x < 0)
        {
            // Left moves Special (3) to Hit (0) and Flee (4) to Stay (1). Split at 2 has no
            // horizontal neighbour, so left and right do nothing there.
            if (Selected > 2)
            {
                CursorTo(Selected - 3);
            }
        }

        else if (x > 0)
        {
            if (Selected < 2)
            {
                CursorTo(Selected + 3);
            }
        }
    }

    private void MoveCanceled(InputAction.CallbackContext ctx)
    {
        _canMove = true;
    }
}
