/*
 * Three seconds after Start, disables the tween visual manager and re-enables it immediately
 * within the same call, toggling it off and on once.
 */
using DG.Tweening;
using UnityEngine;

public class WindsheildWiper : MonoBehaviour
{
    public DOTweenVisualManager DowDoTweenVisualManager;
    // Start is called before the first frame update
    void Start()
    {
        Invoke("unenable" , 3f);



    }

    void unenable()
    {
        DowDoTweenVisualManager.enabled = false;
        enable();

    }

    void enable()
    {
        DowDoTweenVisualManager.enabled = true;
    }

    
}
