/*
 * Shows queued dialogue lines one at a time in a Text component and reveals each line word by
 * word. A, from either the input system or the touch buttons, advances to the next line. Each
 * dequeued line runs its Callback before its text is set. A line with null text runs only its
 * callback and leaves the previous words in place. When the queue is empty, the Tilemap panel is
 * hidden, HasContent becomes false and the text is cleared.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.UI;

public class Line
{
    public Line()
    {
    }

    public Line(string text)
    {
        Text = text;
    }

    public string Text { get; set; }
    public Action Callback { get; set; }
}

public class TextWriter : MonoBehaviour
{
    #region Variables

    /// <summary>
    /// Minimum number of seconds between two revealed words.
    /// </summary>
    private readonly float _speed = 0.01f;

    /// <summary>
    /// Holds words rather than characters, so text reveals one word per tick.
    /// </summary>
    private string[] _toPrint;
    private float _delta;
    private int _wordIndex;

    private Text _textComponent;
    private Queue<Line> _allText = new Queue<Line>();
    public GameObject Tilemap;

    public bool HasContent { get; private set; }
    private PlayerControls _controls;

    public TouchControls TouchControls;
    #endregion

    #region Unity Events

    private void Awake()
    {
        _controls = new PlayerControls();

        _controls.Gameplay.A.performed += OnNextText;

        _textComponent = GetComponent<Text>();
    }

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        _delta += Time.deltaTime;
        if (_delta > _speed)
        {
            // The delta is reset to zero rather than reduced, so at most one word is added per
            // frame. At 60 frames per second (about 0.017 s per frame) that is one word every
            // frame.
            _delta = 0;
            if (_toPrint != null && _wordIndex < _toPrint.Length)
            {
                // A space goes before every word except the first, which rebuilds the spacing that
                // Split removed.
                if (_wordIndex > 0) _textComponent.text += " ";
                _textComponent.text += _toPrint[_wordIndex];
                ++_wordIndex;
            }
        }
    }

    private void OnEnable()
    {
        _controls.Gameplay.Enable();
        TouchControls.APerformed += OnNextText;
    }

    private void OnDisable()
    {
        _controls.Gameplay.Disable();
        TouchControls.APerformed -= OnNextText;
    }
    #endregion

    #region Public Methods
    public void SetText(IEnumerable<string> text)
    {
        SetText(text.Select(t => new Line()
        {
            Text = t,
        }));
    }

    public void SetText(IEnumerable<Line> text)
    {
        foreach (var textLine in text)
        {
            _allText.Enqueue(textLine);
        }

        // New lines are appended behind any lines still queued, then the writer advances at once.
        // Calling this while a line is showing cuts that line short and shows the next queued
        // line, which may be an older one.
        NextText();
    }
    #endregion

    #region Private Methods

    private void NextText()
    {
        if (_allText.Count > 0)
        {
            Tilemap.SetActive(true);
            HasContent = true;
            var line = _allText.Dequeue();
            line.Callback?.Invoke();
            if (line.Text != null)
            {
                SetText(line.Text);
            }
        }
        else
        {
            Tilemap.SetActive(false);
            HasContent = false;
            _textComponent.text = "";
        }
    }

    private void SetText(string text)
    {
        // Splitting on single spaces turns double spaces into empty words. For example, "a  b"
        // becomes "a", "", "b" and prints back as "a  b".
        _toPrint = text.Split(' ');

        _delta = 0;
        _wordIndex = 0;
        // _textComponent is only set in Awake, so clearing is skipped while it is still null.
        if (_textComponent != null)
        {
            _textComponent.text = "";
        }
    }

    private void OnNextText(InputAction.CallbackContext ctx)
    {
        NextText();
    }

    private void OnNextText(TouchControls.CallbackContext ctx)
    {
        NextText();
    }
    #endregion
}
