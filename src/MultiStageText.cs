/*
 * Shows one entry of stringList in the Text component on the same GameObject and steps through the
 * entries in a loop. Awake picks the starting entry: either an index read from PlayerPrefs under
 * playerPrefsKey, or entry 0. SpriteSwap then advances curStringNumber and rewrites the text.
 */
using UnityEngine;
using UnityEngine.UI;


public class MultiStageText : MonoBehaviour
{
    public bool isUsingPlayerPrefs;
    public string playerPrefsKey;
    public int curStringNumber;
    public string[] stringList;


    private void Awake()
    {
        if (isUsingPlayerPrefs)
        {
            if(playerPrefsKey != null)
            {
                // The stored int must be a valid index into stringList. A key that was never
                // written reads as 0, which is the first entry.
                curStringNumber = PlayerPrefs.GetInt(playerPrefsKey);
                GetComponent<Text>().text = stringList[curStringNumber];
            }
            else
            {
                // WARNING: PlayerPrefs takes a key, no point in using this without a key.
                Debug.Log("DUDE, add the playerPrefs Key");
            }
        }
        else
        {
            curStringNumber = 0;
            GetComponent<Text>().text = stringList[curStringNumber];
        }
    }
    public virtual void SpriteSwap()
    {
        // The index wraps around: with 3 entries it goes 0, 1, 2, then back to 0. Nothing here
        // writes the new index back to PlayerPrefs.
        if (curStringNumber < stringList.Length - 1)
        {
            curStringNumber++;
        }
        else
        {
            curStringNumber = 0;
        }
        GetComponent<Text>().text = stringList[curStringNumber];
    }
}
