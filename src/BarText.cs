/*
 * Each frame it writes the bar's target value followed by Unit. The text jumps straight to the new
 * number while the bar is still sliding toward it.
 */
using UnityEngine;
using UnityEngine.UI;

public class BarText : MonoBehaviour
{
    public Bar Bar;
    public string Unit;

    private Text _text;

    void Start()
    {
        _text = GetComponent<Text>();
    }

    void Update()
    {
        if (Bar != null)
        {
            _text.text = Bar.TargetValue.ToString() + Unit;
        }
    }
}
