/*
 * Shows two kinds of ad. INT shows a Unity Ads interstitial from "defaultZone" when one is ready.
 * RewardedAd shows a rewarded ad through FGLEnhance, and its grant callback calls the GameManager
 * success method that matches the stored reward type. Both methods check for device memory above
 * 1500 MB and set a PlayerPrefs flag to 1.
 */
using UnityEngine;
using BelveRel;
using UnityEngine.Advertisements;

public partial class AdsManager : Singleton<AdsManager> {
    public enum RewardType { Coins, Fuel, Repair, Time, DoubleReward }
    public bool Rewarded = false;
    public int RewardedCoins;
    public RewardType CurrentReward;

    // Start is called before the first frame update
    public void Start()
    {
        // Both flags start each run at 0; INT and RewardedAd raise them to 1.
        PlayerPrefs.SetInt("adss_clear", 0);
        PlayerPrefs.SetInt("adss_rewardVideo", 0);
    }

    public void INT()
    {
        // The memory check guards only the flag; the interstitial below is shown whenever the zone
        // is ready, whatever the memory size.
        if (SystemInfo.systemMemorySize > 1500)
        {
            PlayerPrefs.SetInt("adss_clear", 1);
        }
        if (Advertisement.IsReady("defaultZone"))
        {
            Advertisement.Show("defaultZone");
        }
    }

    public void RewardedAd(int _coins, RewardType _type)
    {
        if (SystemInfo.systemMemorySize > 1500)
        {
            PlayerPrefs.SetInt("adss_rewardVideo", 1);
            RewardedCoins = _coins;
            // The reward type is stored here because OnRewardGranted ignores its own arguments and
            // reads CurrentReward. A second call before the callback replaces it.
            CurrentReward = _type;
            FGLEnhance.ShowRewardedAd(OnRewardGranted, OnRewardDeclined, OnRewardUnavailable);
        }
    }

    void OnRewardGranted(FGLEnhance.RewardType rewardType, int count)
    {
        Singleton<FeedbackManager>.Instance.FeedbackSystem(FeedbackManager.FeedbackType.Reward, "Success");

        switch (CurrentReward)
        {

            case RewardType.Coins:
                GameManager.instance.StoreFreeCoinsSuccess();
                break;
            case RewardType.Fuel:
                GameManager.instance.FullFuelSuccess();
                break;
            case RewardType.Repair:
                GameManager.instance.FullRepairSuccess();
                break;
            case RewardType.Time:
                GameManager.instance.BonusTimeSuccess();
                break;
            case RewardType.DoubleReward:
                GameManager.instance.DoubleRewardSuccess();
                break;
            default:
                break;

        }
    }

    void OnRewardDeclined()
    {
        Rewarded = false;
    }

    void OnRewardUnavailable()
    {
        Rewarded = false;
    }


}
