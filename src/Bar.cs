/*
 * Animates a horizontal bar toward TargetValue at 20 units per second. Its x scale is proportional
 * to the current value, and it shifts sideways so its left edge stays where it began.
 * SetInitialValue sets which value fills the starting width and jumps there without animating;
 * SetValue only changes the target.
 */
using UnityEngine;
using UnityEngine.UI;

public class Bar : MonoBehaviour
{
    private Vector3 _originalPosition;
    private float _originalScale;

    private float _originalValue = 100;

    public float TargetValue { get; private set; } = 100;

    private float _newValue = 100;
    private readonly float _speed = 20;

    private void Awake()
    {
        _originalPosition = transform.position;
        _originalScale = transform.localScale.x;
    }

    void Update()
    {
        // Each branch clamps to the target so the value never overshoots and then oscillates
        // around it.
        if (_newValue > TargetValue)
        {
            _newValue -= Time.deltaTime * _speed;
            if (_newValue < TargetValue)
            {
                _newValue = TargetValue;
            }
        }
        else
        {
            _newValue += Time.deltaTime * _speed;
            if (_newValue > TargetValue)
            {
                _newValue = TargetValue;
            }
        }

        // Example: initial value 50 and starting scale 4, now at 25, gives width 2. The offset is
        // 2/2 - 4/2 = -1, which moves the centre left by 1 so the left edge stays put.
        var x = (_originalScale / _originalValue) * _newValue;
        transform.localScale = new Vector3(x, 1, 1);
        transform.position = _originalPosition + new Vector3((x / 2) - (_originalScale / 2), 0, 0);
    }

    public void SetInitialValue(int value)
    {
        _originalValue = value;
        TargetValue = value;
        _newValue = value;
    }

    public void SetValue(int value)
    {
        TargetValue = value;
    }
}
