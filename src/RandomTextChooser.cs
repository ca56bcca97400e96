/*
 * Singleton that, when ChangeTexts runs, gives each configured Text a random entry from its own
 * list of options.
 */
using UnityEngine;
using UnityEngine.UI;

public class RandomTextChooser : Singleton<RandomTextChooser>
{



    [System.Serializable]
    public class RanText
    {
        public Text CurrentText;
        [TextArea] public string[] TextOptions;
        public void TextChanger()
        {
            // Unity's int Range excludes the upper bound, so any index from 0 to Length-1 can come
            // up. An empty array has no valid index.
            var RanChoice = Random.Range(0, TextOptions.Length);
            CurrentText.text = TextOptions[RanChoice];
        }
    }

    public void ChangeTexts()
    {
        foreach (var theText in AllTheTexts)
        {
            theText.TextChanger();
        }
    }

    public RanText[] AllTheTexts;

}
