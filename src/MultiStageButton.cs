/*
 * Cycles a UI Image through spriteList, wrapping to the first sprite after the last. The starting
 * index is either zero or read from PlayerPrefs under playerPrefsKey. SpriteSwap does not store
 * the new index.
 */
using UnityEngine;
using UnityEngine.UI;

public class MultiStageButton : MonoBehaviour {
    Sprite normalSprite;
    public bool isUsingPlayerPrefs;

    public string playerPrefsKey;
    int curSpriteNumber;
    public Sprite[] spriteList;

    

    void Awake()
    {
        if (isUsingPlayerPrefs)
        {
            if (playerPrefsKey != null)
            {
                // GetInt returns 0 for a missing key, so a fresh key starts on the first sprite.
                curSpriteNumber = PlayerPrefs.GetInt(playerPrefsKey);
                GetComponent<Image>().sprite = spriteList[curSpriteNumber];
            }
            else
            {
                Debug.Log("DUDE, add the playerPrefs Key");
            }
        }
        else
        {
            curSpriteNumber = 0;
            GetComponent<Image>().sprite = spriteList[curSpriteNumber];
        }
    }

    public void SpriteSwap()
    {
        // With three sprites, index 2 fails this check and wraps to 0.
        if (curSpriteNumber < spriteList.Length-1)
        {
            curSpriteNumber++;

        }
        else
        {
            curSpriteNumber = 0;
        }
        GetComponent<Image>().sprite = spriteList[curSpriteNumber];
    }
}
