using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the whole-number value of a Scrollbar whose 0..1 position spans minVal..maxVal.
/// </summary>
public class SliderValueDisplay : MonoBehaviour
{
    public Scrollbar slider;
    public Text valueText;

    public int minVal;
    public int maxVal;

    void Awake()
    {
        slider.onValueChanged.AddListener(OnSliderValueChanged);
    }

    /// <summary>
    /// Moves the slider to val without raising its onValueChanged, so loading a value is not taken
    /// for an edit by the slider's listeners; the text shows val itself.
    /// </summary>
    public void SetValue(int val)
    {
        slider.SetValueWithoutNotify((float)(val - minVal) / (maxVal - minVal));
        valueText.text = val.ToString();
    }

    /// <summary>
    /// Truncates like the tenure dialogue does, so the text matches the value it stores.
    /// </summary>
    private void OnSliderValueChanged(float val)
    {
        valueText.text = (minVal + (int)((maxVal - minVal) * val)).ToString();
    }
}
