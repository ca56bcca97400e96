/*
 * Cycles the material's emission colour between black and white using two-second tweens. Start
 * fades it to black. ReDOColor and UnDOColor then each start their tween and schedule the other
 * two seconds later, so the cycle repeats.
 */
using UnityEngine;
using DG.Tweening;
public class TweenEmission : MonoBehaviour
{
    public Material ThisMaterial;

    public Texture2D EmmisiveTexture2D;
    // Start is called before the first frame update
    void Start()
    {
        ThisMaterial.DOColor(Color.black , "_EmissionColor" , 2);
        Invoke(nameof(ReDOColor), 2);

    }

    void ReDOColor()
    {
        ThisMaterial.DOColor(Color.white , "_EmissionColor" , 2);
        Invoke(nameof(UnDOColor), 2);

    }
    void UnDOColor()
    {
        ThisMaterial.DOColor(Color.black , "_EmissionColor" , 2);
        Invoke(nameof(ReDOColor), 2);

    }
}
