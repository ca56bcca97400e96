/*
 * Switches the Lean Localization language by an index from 0 to 9, with English at 0, and saves
 * the index through PlayerPrefsManager. The parameterless overload reads the saved index, steps to
 * the next one, wraps from 9 back to 0, and then refreshes translations. The int overload sets an
 * index directly and shows only the matching entry of languageButtonText.
 */
using Lean.Localization;
using UnityEngine;
using UnityEngine.UI;


public partial class ChangeLanguage : MonoBehaviour
{
    /// <summary>
    /// Set only by the cycling overload; the int overload saves its value without touching this
    /// field.
    /// </summary>
    private int CurrentLanguage;


    public void ChangeCurrentLanguage()
    {
        CurrentLanguage = PlayerPrefsManager.GetCurrentLanguage();
        // Example: a saved 3 becomes 4 and selects German. A saved 9 becomes 10, which goes to the
        // else branch and wraps to English at 0.
        CurrentLanguage++;

        if (CurrentLanguage <= 9)
        {
            // There is no case 0 because the increment leaves at least 1 for any saved value of 0
            // or more. A saved negative value such as -1 reaches here as 0, matches no case and
            // keeps the current language, yet that index is still saved.
            switch (CurrentLanguage)
            {
                case 1:
                    LeanLocalization.CurrentLanguage = "Chinese";
                    break;
                case 2:
                    LeanLocalization.CurrentLanguage = "Spanish";
                    break;
                case 3:
                    LeanLocalization.CurrentLanguage = "Arabic";
                    break;
                case 4:
                    LeanLocalization.CurrentLanguage = "German";
                    break;
                case 5:
                    LeanLocalization.CurrentLanguage = "Korean";
                    break;
                case 6:
                    LeanLocalization.CurrentLanguage = "French";
                    break;
                case 7:
                    LeanLocalization.CurrentLanguage = "Russian";
                    break;
                case 8:
                    LeanLocalization.CurrentLanguage = "Japanese";
                    break;
                case 9:
                    LeanLocalization.CurrentLanguage = "Italian";
                    break;
                default:
                    break;
            }
        }
        else
        {
            CurrentLanguage = 0;
            LeanLocalization.CurrentLanguage = "English";

        }

        PlayerPrefsManager.SetCurrentLanguage(CurrentLanguage);
        // Translations are refreshed only after the new index is saved; the int overload does not
        // do this.
        LeanLocalization.UpdateTranslations();
        Debug.Log("Language should get changed");
    }

    /// <summary>
    /// Sets the language directly, shows only that index's language button and saves the index,
    /// without refreshing translations; values outside 0 to 9 leave the language unchanged.
    /// </summary>
    public void ChangeCurrentLanguage(int language)
    {

            switch (language)
            {
                case 0 :
                    LeanLocalization.CurrentLanguage = "English";
                    break;
                case 1:
                    LeanLocalization.CurrentLanguage = "Chinese";
                    break;
                case 2:
                    LeanLocalization.CurrentLanguage = "Spanish";
                    break;
                case 3:
                    LeanLocalization.CurrentLanguage = "Arabic";
                    break;
                case 4:
                    LeanLocalization.CurrentLanguage = "German";
                    break;
                case 5:
                    LeanLocalization.CurrentLanguage = "Korean";
                    break;
                case 6:
                    LeanLocalization.CurrentLanguage = "French";
                    break;
                case 7:
                    LeanLocalization.CurrentLanguage = "Russian";
                    break;
                case 8:
                    LeanLocalization.CurrentLanguage = "Japanese";
                    break;
                case 9:
                    LeanLocalization.CurrentLanguage = "Italian";
                    break;
                default:
                    break;
            }
            // When the index is within the array, only the button at that position stays active;
            // any other value deactivates them all.
            for (int i = 0; i < languageButtonText.Length; i++)
            {
                languageButtonText[i].gameObject.SetActive(i == language);
            }
            // The value is saved even when it matched no language.
            PlayerPrefsManager.SetCurrentLanguage(language);
    }


}
