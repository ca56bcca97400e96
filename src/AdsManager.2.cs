using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
public class AdsManager : MonoBehaviour
{
    public static AdsManager instance = null;

    public string gameID = "YOUR_GAME_ID";
    public bool testMode = false;
    
    public enum RewardType { Coins, Repair, Fuel, Time}
    public void DEMO()
    {
        ShowRewardedVideo();
    }

    void Awake()
    { 
      
        if (instance == null)
        {
            instance = this;
        }
        else if (instance != this)
        {
            Destroy(this.gameObject);
        }
        DontDestroyOnLoad(this.gameObject);


        Advertisement.Initialize(gameID, testMode);
        
    }

    void Start()
    {
        
    }

    void Update()
    {
        
    }
    
    public void RewardedAd(int Amount, RewardType type)
    {
        if (Advertisement.IsReady("rewardedVideo"))
        {
            var options = new ShowOptions { resultCallback = HandleShowResult };
            Advertisement.Show("rewardedVideo", options);

            //Call the Specified Function on Success
            switch(type)
            {
                case RewardType.Coins:
                    {
                        PlayerPrefsManager.ChangeCash(Amount);
                        break;
                    }
                case RewardType.Repair:
                    {
                        GameManager.instance.FullRepairSuccess();
                        break;
                    }
                case RewardType.Fuel:
                    {
                        GameManager.instance.FullFuelSuccess();
                        break;
                    }
                case RewardType.Time:
                    {
                        GameManager.instance.BonusTimeSuccess();
                        break;
                    }
            }
        }

    }

    void ShowRewardedVideo()
    {
        if (Advertisement.IsReady("rewardedVideo"))
        {
            var options = new ShowOptions { resultCallback = HandleShowResult };
            Advertisement.Show("rewardedVideo", options);

         
        }
        else
        {
             GameManager.instance.FullFuelSuccess();
        }

    }
   

    private void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                {
                    GameManager.instance.FullFuelSuccess();
                    


                    break;
                }

            case ShowResult.Skipped:
                {
                    
                    GameManager.instance.FullFuelSuccess();

                    break;
                }
            case ShowResult.Failed:
                {
                    GameManager.instance.FullFuelSuccess();
                    break;
                }
        }
    }

    
    //INTERSTITIAL======================================================
    public void INT()
    {
        if (Advertisement.IsReady("defaultZone"))
        {         
            Advertisement.Show("defaultZone");
          
        }
    }

   



}
