/*
 * Shows a rewarded video ad on request and grants a full refuel through GameManager in every
 * outcome: when no ad is ready, and when the ad finishes, is skipped or fails. Awake keeps the
 * first instance in the static field, keeps its object across scene loads and starts the
 * advertisement service with gameID and testMode.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
public partial class AdsManager : Singleton<AdsManager>
{
    public static AdsManager instance = null;

    public string gameID = "YOUR_GAME_ID";
    public bool testMode = false;
    
    public void DEMO()
    {
        ShowRewardedVideo();
    }

    void Awake()
    { 
      
        // The first instance to wake stays in the static field; a later one destroys its own
        // object.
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


    void Update()
    {
        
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

   



}
