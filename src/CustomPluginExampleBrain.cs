/*
 * Tweens a CustomRange from (0, 10) to (20, 100) over 4 seconds through the shared static
 * CustomRangePlugin. Each frame, Update writes the current min and max to the UI Text on two
 * lines.
 */
using DG.Tweening;
using DG.Tweening.Plugins.Core;
using UnityEngine;
using UnityEngine.UI;

// This script shows usage of CutomRange and CustomRangePlugin
public class CustomPluginExampleBrain : MonoBehaviour
{
    public Text txtCustomRange;

    static CustomRangePlugin customRangePlugin = new CustomRangePlugin();
    // ===================================================================================
    // MONOBEHAVIOUR METHODS -------------------------------------------------------------

    CustomRange customRange = new CustomRange(0, 10);

    void Start()
    {
        DOTween.To(customRangePlugin, () => customRange, x => customRange = x, new CustomRange(20, 100), 4);
    }

    void Update()
    {
        txtCustomRange.text = customRange.min + "\n" + customRange.max;
    }
}
