using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class TweenFloatCyborg : MonoBehaviour
{
    public string note = "tweens a float, auto updates an optional label, use tweenFloatCyborg.current to get the current value";
    public Text optionalLabel;//auto updates this label, DO NOT UPDATE it to avoid confusion
    public float current;//value which changes due to tween, but you can read it

    private Tweener tweener;

    public void TweenFloat(float end, float duration)
    {
        // Completing jumps the old tween to its end so current starts from that value; before the
        // first tween there is nothing to complete, and Complete does nothing.
        tweener.Complete();//rewinding not needed here since its progressive value, and you are setting as you need
        // Starts from current, so chained calls continue smoothly from the last value.
        tweener = DOTween.To(SetX, current, end, duration);
    }

    public void TweenFloat(float end, float duration, Text optionalLabel)
    {
        this.optionalLabel = optionalLabel;
        TweenFloat(end, duration);
    }

    void UpdateGUI()
    {
        if (optionalLabel != null)
        {
            optionalLabel.text = current.ToString();
        }
    }

    [EditorButton]
    void TestTweenAdd100()
    {
        TweenFloat(current + 90, 3);
    }

    void SetX(float x)
    {
        current = x;
        UpdateGUI();
    }
}
