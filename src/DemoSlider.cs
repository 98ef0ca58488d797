/*
 * Shows the slider's latest value in a text label, subscribing to the static slider event in Start
 * and unsubscribing when destroyed.
 */
using UnityEngine;
using UnityEngine.UI;
using SelleNix;

public class DemoSlider : MonoBehaviour
{
    public Text sliderValueLabel;

    void Start()
    {
        SliderController.onSliderValueChange += sliderValueChange;
    }

    void OnDestroy()
    {
        SliderController.onSliderValueChange -= sliderValueChange;
    }

    public void sliderValueChange(float value)
    {
        Debug.Log("DemoSlider onSliderValueChange " + value);
        sliderValueLabel.text = string.Empty + value;
    }
}
