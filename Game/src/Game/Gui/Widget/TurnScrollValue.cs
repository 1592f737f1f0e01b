using System.Globalization;
using UnityEngine;

/// <summary>
/// Rolls the number shown on this object's UILabel from the value it shows now to a target
/// value over a given time, one step per frame, and ends on the exact target. A new
/// PlayScrollValue call starts from whatever the label shows at that moment.
/// </summary>
public class TurnScrollValue : MonoBehaviour
{
    private UILabel _label;
    private double _from;
    private double _to;
    private double _current;
    private double _duration;
    private double _elapsed;
    private bool _comma;
    private bool _playing;
    private string _lastText;

    /// <param name="target">value the label ends on</param>
    /// <param name="duration">seconds the roll takes; zero or less shows the target at once</param>
    /// <param name="comma">true groups the digits by thousands (1,234,567)</param>
    public void PlayScrollValue(double target, double duration = 1.0, bool comma = false)
    {
        if (_label == null)
        {
            _label = GetComponent<UILabel>();
        }
        _from = ReadShownValue();
        _to = target;
        _current = _from;
        _duration = duration;
        _elapsed = 0;
        _comma = comma;
        _playing = true;
        if (duration <= 0)
        {
            Show(_to);
            _playing = false;
        }
    }

    void Update()
    {
        if (!_playing)
        {
            return;
        }
        _elapsed += Time.deltaTime;
        if (_elapsed >= _duration)
        {
            Show(_to);
            _playing = false;
            return;
        }
        Show(_from + (_to - _from) * (_elapsed / _duration));
    }

    private double ReadShownValue()
    {
        if (_label == null)
        {
            return _current;
        }
        string text = _label.text;
        // The label still shows what this component wrote: continue from the exact value.
        if (text == _lastText)
        {
            return _current;
        }
        if (string.IsNullOrEmpty(text))
        {
            return 0;
        }
        double shown;
        string digits = text.Replace(",", string.Empty).Trim();
        if (double.TryParse(digits, NumberStyles.Float, CultureInfo.InvariantCulture, out shown))
        {
            return shown;
        }
        return 0;
    }

    private void Show(double value)
    {
        _current = value;
        if (_label == null)
        {
            return;
        }
        double whole = System.Math.Round(value);
        _lastText = _comma ? whole.ToString("N0", CultureInfo.InvariantCulture)
                           : whole.ToString("0", CultureInfo.InvariantCulture);
        _label.text = _lastText;
    }
}
