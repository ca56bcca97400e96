/*
 * Cycles the thread culture through five languages and saves the choice. Each call to
 * ChangeCulturalLanguage applies the culture that follows the stored index, advances the index to
 * match it and writes it through PlayerPrefsManager. IndexReturner loads the saved index into the
 * shared static field and needs to run first; otherwise the cycle starts from 0. The class claims
 * a static instance and persists across scene loads.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Profiling;

using System.Globalization;
using System.Threading;

public class LanguageManager : MonoBehaviour
{

    //0 = EN. 1 = HI, 2 = FR, 3 = SP, 4 = CH
    static int languageIndex;
    /// <summary>
    /// The index is static, so every LanguageManager shares one position in the cycle.
    /// </summary>
    static int maxLanguageIndex;

    public static LanguageManager instance = null;
    
    // Use this for initialization
    void Awake()
    {
        //Singleton Shit
        if (instance == null)
        {
            instance = this;
        }
        else if (instance != this)
        {
            Destroy(this.gameObject);
        }
        DontDestroyOnLoad(this.gameObject);
    }


    /// <summary>
    /// This loads the saved index into the static field. Without this call the field keeps its last
    /// value, 0 at start.
    /// </summary>
    public void IndexReturner()
    {
        languageIndex = PlayerPrefsManager.GetCurrentLanguage();
    }

    public void ChangeCulturalLanguage()
    {

       
        // The stored index ends up naming the culture just applied. Example: index 0 applies hi-IN
        // and stores 1, and index 4 applies en-US and stores 0. An index outside 0 to 4 changes
        // nothing but is stored again.
        switch (languageIndex)
        {
            case 0:
                {

                    languageIndex++;

                    Thread.CurrentThread.CurrentUICulture = new CultureInfo("hi-IN");
                    Thread.CurrentThread.CurrentCulture = new CultureInfo("hi-IN");
                    // DefaultThreadCurrentCulture also sets the culture for threads created later,
                    // not just the current one.
                    CultureInfo.DefaultThreadCurrentCulture = CultureInfo.GetCultureInfo("hi-IN");

                    break;
                }            
            case 1:
                {
                    Debug.Log("Case1");
                    languageIndex++;
                    Thread.CurrentThread.CurrentUICulture = new CultureInfo("fr-FR");
                    Thread.CurrentThread.CurrentCulture = new CultureInfo("fr-FR");
                    CultureInfo.DefaultThreadCurrentCulture = CultureInfo.GetCultureInfo("fr-FR");


                    
                    break;
                }
            case 2:
                {
                    languageIndex++;
                    Debug.Log("CASE2????");
                    Thread.CurrentThread.CurrentUICulture = new CultureInfo("es-ES");
                    Thread.CurrentThread.CurrentCulture = new CultureInfo("es-ES");
                    CultureInfo.DefaultThreadCurrentCulture = CultureInfo.GetCultureInfo("es-ES");

                    break;
                }
            case 3:
                {
                    languageIndex++;
                    Debug.Log("CASE3????");

                    Thread.CurrentThread.CurrentUICulture = new CultureInfo("zh-CN");
                    Thread.CurrentThread.CurrentCulture = new CultureInfo("zh-CN");
                    CultureInfo.DefaultThreadCurrentCulture = CultureInfo.GetCultureInfo("zh-CN");

                    break;
                }
            case 4:
                {
                    languageIndex = 0;
                    Debug.Log("CASE4????");
                    Thread.CurrentThread.CurrentUICulture = new CultureInfo("en-US");
                    Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
                    CultureInfo.DefaultThreadCurrentCulture = CultureInfo.GetCultureInfo("en-US");

                    break;
                }
            default:
                {
                    break;
                }
        }
        PlayerPrefsManager.SetCurrentLanguage(languageIndex);
    }

    }
