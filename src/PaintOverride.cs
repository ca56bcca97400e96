/*
 * Cycles the main texture of CarMat through DiffuseText, one step per call, wrapping back to the
 * first.
 */
using UnityEngine;

public class PaintOverride : MonoBehaviour
{
    public Texture[] DiffuseText;
    public Material CarMat;
    int counter;
    public void ChangePaintTexture()
    {
        // With 3 textures the counter goes 1, 2, 0, so the first call shows entry 1, not entry 0.
        if(counter<DiffuseText.Length-1)
        {
            counter++;
            CarMat.SetTexture("_MainTex", DiffuseText[counter]);
        }
        else
        {
            counter = 0;
            CarMat.SetTexture("_MainTex", DiffuseText[counter]);

        }
    }
}
