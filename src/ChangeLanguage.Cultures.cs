/*
 * Cycles the game's language through six cultures and tracks the current one as an index. Start
 * loads the saved index and shows the matching button label. Each ChangeLanguageFunction call
 * advances the index and sets the culture for the new index on the current thread. It also makes
 * that the default culture for new threads, then passes the index to ChangeCurrentLanguage.
 */
using UnityEngine;
using UnityEngine.UI;

using System.Globalization;
using System.Threading;
using ArabicSupport;

public partial class ChangeLanguage : MonoBehaviour
{
    //0 = EN. 1 = HI, 2 = SP, 3 = FR, 4 = ZC
    int languageindex = 0;
    // Use this for initialization
    public Text[] languageButtonText;

    // Use this for initialization
    void Start()
    {
        // The saved index also selects a label in languageButtonText, so it must be below that
        // array's length.
        languageindex = PlayerPrefsManager.GetCurrentLanguage();

        
        languageButtonText[languageindex].gameObject.SetActive(true);
        


    }

    // Update is called once per frame
    void Update()
    {

    }


    public void ChangeLanguageFunction()
    {
        // Each case sets the culture for the index it moves to: from 0 the index becomes 1 with
        // hi-IN, then 2 es-ES, 3 fr-FR, 4 zh-CN, 5 ar-EG, and from 5 it goes back to 0 with en-US.
        switch (languageindex)
        {
            case 0:
                {
                    
                    languageindex++;

                    // The UI culture changes only on the current thread, while the formatting
                    // culture also becomes the default for threads created later.
                    Thread.CurrentThread.CurrentUICulture = new CultureInfo("hi-IN");
                    Thread.CurrentThread.CurrentCulture = new CultureInfo("hi-IN");
                    CultureInfo.DefaultThreadCurrentCulture = CultureInfo.GetCultureInfo("hi-IN");

                    break;
                }
            case 1:
                {
                    Debug.Log("Case1");
                    languageindex++;
                    Thread.CurrentThread.CurrentUICulture = new CultureInfo("es-ES");
                    Thread.CurrentThread.CurrentCulture = new CultureInfo("es-ES");
                    CultureInfo.DefaultThreadCurrentCulture = CultureInfo.GetCultureInfo("es-ES");



                    break;
                }
            case 2:
                {
                    languageindex++;
                    Debug.Log("CASE2????");
                    Thread.CurrentThread.CurrentUICulture = new CultureInfo("fr-FR");
                    Thread.CurrentThread.CurrentCulture = new CultureInfo("fr-FR");
                    CultureInfo.DefaultThreadCurrentCulture = CultureInfo.GetCultureInfo("fr-FR");


                    break;
                }
            case 3:
                {
                    languageindex++;
                    Debug.Log("CASE3????");
                    
                    Thread.CurrentThread.CurrentUICulture = new CultureInfo("zh-CN");
                    Thread.CurrentThread.CurrentCulture = new CultureInfo("zh-CN");
                    CultureInfo.DefaultThreadCurrentCulture = CultureInfo.GetCultureInfo("zh-CN");

                    Debug.Log("Change Case1 + " + Thread.CurrentThread.CurrentCulture);


                    break;
                }
            case 4:
                {
                    languageindex++;
                    Debug.Log("CASE4????");
                    Thread.CurrentThread.CurrentUICulture = new CultureInfo("ar-EG");
                    Thread.CurrentThread.CurrentCulture = new CultureInfo("ar-EG");
                    CultureInfo.DefaultThreadCurrentCulture = CultureInfo.GetCultureInfo("ar-EG");

                    Debug.Log("Change Case1 + " + Thread.CurrentThread.CurrentCulture);


                    break;
                }
            case 5:
                {
                    languageindex = 0;
                    Debug.Log("CASE5????");
                    Thread.CurrentThread.CurrentUICulture = new CultureInfo("en-US");
                    Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
                    CultureInfo.DefaultThreadCurrentCulture = CultureInfo.GetCultureInfo("en-US");

                    break;
                }
            // An index outside 0 to 5 matches no case: the culture and the index stay unchanged,
            // and ChangeCurrentLanguage still receives it.
            default:
                {
                    break;
                }
        }

        ChangeCurrentLanguage(languageindex);
    }




}
