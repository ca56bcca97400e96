using UnityEngine;
using UnityEngine.UI;

//this script is for displaying visual feedback in-game
public partial class FeedbackManager : Singleton<FeedbackManager>
{
    //we will be using prefabs for feedback popups
    public GameObject warningPopupPrefab;
    public GameObject notificationPopupPrefab;
    public GameObject rewardPopupPrefab;
    public GameObject unlockPopupPrefab;



    //main feedback system
    //"type" tells the system which prefab to instantiate
    public void FeedbackSystem(FeedbackType type, string text, Text stat = null)
    {
        GameObject obj = null;

        //show feedback prefab depending on feedback type
        switch (type)
        {
            case FeedbackType.Warning:
                {
                    obj = Instantiate(warningPopupPrefab);                    
                }
                break;

            case FeedbackType.Notification:
                {
                    obj = Instantiate(notificationPopupPrefab);
                }
                break;

            case FeedbackType.Reward:
                {
                    obj = Instantiate(rewardPopupPrefab);
                }
                break;

            case FeedbackType.Unlock:
                {
                    obj = Instantiate(unlockPopupPrefab);
                }
                break;


            default:
                return;
        }


        //get component of text inside poup prefab
        Text tempText = obj.GetComponentInChildren<Text>();

        //loop through all texts attached to prefab and set to string
        foreach (Text item in obj.GetComponentsInChildren<Text>())
        {
            item.text = text;
        }

        //add numeric value to text
        if (stat != null)
        {
            tempText.text = "+" + stat.text + " " + tempText.text;
        }


    }

  
}
