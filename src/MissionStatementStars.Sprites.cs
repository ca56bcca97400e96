/*
 * Sets this object's Image to the StarsSprites entry chosen by a star count.
 */
using UnityEngine;
using UnityEngine.UI;

public partial class MissionStatementStars : MonoBehaviour {
    public Sprite[] StarsSprites;



    public void UpdateStars(int stars)
    {
        GetComponent<Image>().sprite = StarsSprites[stars];
    }

}
