/*
 * Runs a four-entry special-action menu. The vertical d-pad, from either the input system or the
 * on-screen touch buttons, moves a cursor, and the chosen entry is drawn with a leading tilde. A
 * writes the cursor index into the shared blackjack context's SelectedAction, and B writes BACK
 * (4) there. Enabling the component hides the stats, shows the menu, puts the cursor on the first
 * entry, sets SelectedAction to -1 and subscribes to both input sources, and disabling reverses
 * each of these. OnEnable relies on the controls that Awake creates.
 */
using System;
using System.Collections.Generic;
using BlackjackStates;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.UI;

public class SpecialWriter : MonoBehaviour
{
    #region Variables

    public GameObject Tilemap;

    public List<Text> Specials;

    private PlayerControls _controls;

    public TouchControls TouchControls;
    /// <summary>
    /// Each pair is a plain label and the label shown while the cursor is on it. The order matches
    /// the SPECIAL_ constants, and the count sets both the cursor range and how many Specials are
    /// shown.
    /// </summary>
    private readonly List<(string, string)> _actionTexts = new List<(string, string)>()
    {
        ("Split-15RP", "~Split-15RP"),
        ("Peek-25RP", "~Peek-25RP"),
        ("Wallet-inf", "~Wallet-inf"),
        ("Flip-75RP", "~Flip-75RP")
    };

    public BlackjackContext Context;
    public GameObject Stats;
    public int Selected = 0;
    public const int SPECIAL_SPLIT = 0;
    public const int SPECIAL_PEEK = 1;
    public const int SPECIAL_WALLET = 2;
    public const int SPECIAL_FLIP = 3;
    public const int BACK = 4;
    /// <summary>
    /// Makes one held d-pad press move the cursor only once: a move clears it, and only a cancel
    /// sets it again.
    /// </summary>
    private bool _canMove = true;

    #endregion

    #region Unity Events

    private void Awake()
    {
        _controls = new PlayerControls();

        _controls.Gameplay.Dpad.performed += Move;
        _controls.Gameplay.Dpad.canceled += MoveCanceled;
        _controls.Gameplay.A.performed += OnAction;
        _controls.Gameplay.B.performed += OnBack;
    }

    private void Start()
    {
        Show();
    }

    private void Update()
    {
    }

    private void Show()
    {
        Stats.SetActive(false);
        Tilemap.SetActive(true);

        // Only the first four Text slots (one per action) are shown; any extra slots stay hidden.
        for (int i = 0; i < Specials.Count; i++)
        {
            if (i < _actionTexts.Count) Specials[i].gameObject.SetActive(true);
            else Specials[i].gameObject.SetActive(false);
        }
    }

    private void Hide()
    {
        Stats.SetActive(true);
        Tilemap.SetActive(false);
        foreach (var special in Specials)
        {
            special.gameObject.SetActive(false);
        }
    }

    private void OnEnable()
    {
        Show();
        _controls.Gameplay.Enable();
        CursorTo(0);
        // -1 matches no action index, so the context holds no choice until A or B is pressed.
        Context.SelectedAction = -1;
        TouchControls.DpadPerformed += OnMove;
        TouchControls.DpadCanceled += OnMoveCanceled;
        TouchControls.APerformed += OnAction;
        TouchControls.BPerformed += OnBack;
    }

    void OnDisable()
    {
        Hide();
        _controls.Gameplay.Disable();
        TouchControls.DpadPerformed -= OnMove;
        TouchControls.DpadCanceled -= OnMoveCanceled;
        TouchControls.APerformed -= OnAction;
        TouchControls.BPerformed -= OnBack;
    }
    #endregion

    #region Private Methods
    
    private void OnAction(InputAction.CallbackContext ctx)
    {
        Context.SelectedAction = Selected;
    }

    private void OnAction(TouchControls.CallbackContext ctx)
    {
        Context.SelectedAction = Selected;
    }
    
    private void OnBack(InputAction.CallbackContext ctx)
    {
        Context.SelectedAction = BACK;
    }
    
    private void OnBack(TouchControls.CallbackContext ctx)
    {
        Context.SelectedAction = BACK;
    }

    /// <summary>
    /// Rewrites every label and gives only the entry at action its hovered text, so Specials needs
    /// at least four Text slots. An index outside 0 to 3 leaves all labels plain but is still
    /// stored in Selected.
    /// </summary>
    private void CursorTo(int action)
    {
        for (int i = 0; i < _actionTexts.Count; i++)
        {
            var (text, hovered) = _actionTexts[i];
            if (i == action)
            {
                Specials[i].text = hovered;
            }
            else
            {
                Specials[i].text = text;
            }
        }

        Selected = action;
    }

    #region DPad

    private void OnMove(TouchControls.CallbackContext ctx)
    {
        if(!_canMove) return;
        
        var direction = ctx.ReadValue<Vector2>();
        Move(direction);
        _canMove = false;
    }

    private void OnMoveCanceled(TouchControls.CallbackContext ctx)
    {
        _canMove = true;
    }

    private void Move(InputAction.CallbackContext ctx)
    {
        if(!_canMove) return;
        
        var direction = ctx.ReadValue<Vector2>();
        Move(direction);
        _canMove = false;
    }

    /// <summary>
    /// Only the vertical axis counts. y is scaled by ten and rounded, so a left or right press
    /// gives 0 and does nothing. Up moves toward index 0 and down toward 3, wrapping at both ends:
    /// up from 0 goes to 3, and down from 3 goes to 0.
    /// </summary>
    private void Move(Vector2 vec)
    {
        var y = Mathf.RoundToInt(vec.y * 10.0f);
        var max = _actionTexts.Count - 1;
        if (y > 0)
        {
            CursorTo(Selected > 0 ? Selected - 1 : max);
        }
        else if (y < 0)
        {
            CursorTo(Selected < max ? Selected + 1 : 0);
        }
    }

    private void MoveCanceled(InputAction.CallbackContext ctx)
    {
        _canMove = true;
    }

    #endregion

    #endregion
}
