/*
 * Applies the attached Slider's value to the one setting chosen by CurrentSlider whenever
 * ChangeSettings is called.
 */
using UnityEngine;
using UnityEngine.UI;

public class SettingsSlider : MonoBehaviour
{
    public enum SliderType
    {
        Graphics,
        Sensitivity,
    }

    public void ChangeSettings()
    {
        switch (CurrentSlider)
        {
            case SliderType.Graphics:
                // Quality levels are whole indices, so the slider's float is rounded first: 2.6
                // gives level 3.
                QualitySettings.SetQualityLevel(Mathf.RoundToInt(GetComponent<Slider>().value));
                Debug.Log(QualitySettings.GetQualityLevel()+"Is the Sensitivity");
                break;
            case SliderType.Sensitivity:
                // Sensitivity takes the raw float without rounding.
                RCC_Settings.Instance.UIButtonSensitivity = (GetComponent<Slider>().value);
                Debug.Log(RCC_Settings.Instance.UIButtonSensitivity+"Is the Sensitivity");
                break;

            default:
                break;
        }
    }

    public SliderType CurrentSlider;
}
