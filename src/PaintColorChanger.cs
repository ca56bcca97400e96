/*
 * Wires its Button to recolor the vehicle GameManager currently holds. With RandomationBoolean
 * set, a vehicle with a paint override cycles to its next texture, while other vehicles get a
 * random hue. Otherwise the preset MainColor and CandyColor are applied together.
 */
using UnityEngine;
using UnityEngine.UI;

public class PaintColorChanger : MonoBehaviour
{
    public Button yourButton;
    VehicleSpecs CurrentVehicle;
    public bool RandomationBoolean;

    public Color MainColor;
    public Color CandyColor;

    void Start()
    {
        // Overwrites any Inspector value, so the Button must sit on this GameObject.
        yourButton = GetComponent<Button>();
        yourButton.onClick.AddListener(PaintChanger);
    }
   public void PaintChanger()
    {
        // Fetched on every click, so a vehicle swapped in since Start is the one recolored.
        CurrentVehicle = GameManager.instance.VehicleSpecsInstance;
        if(RandomationBoolean)
        {
            if (CurrentVehicle.HasPaintOverride)
            {
                Debug.Log("Works Fine Here");
                // Requires a PaintOverride component on the vehicle's own GameObject whenever
                // HasPaintOverride is true.
                CurrentVehicle.gameObject.GetComponent<PaintOverride>().ChangePaintTexture();
                
            }
            else
            {
                // The hue is drawn from 0 to 360, with saturation and value fixed at 1.
                var RandomMainColor = ColorHSV.GetRandomColor(Random.Range(0f, 360f), 1, 1);
                CurrentVehicle.ChangePaintColor(RandomMainColor);
            }
        }
        else
        {
            CurrentVehicle.ChangeColorsMultiple(MainColor, CandyColor);
        }
    }
}
