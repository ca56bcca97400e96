/*
 * Holds inspector references to three store item images and their sprite arrays. The class has no
 * behaviour of its own.
 */
using UnityEngine;
using UnityEngine.UI;

public class StoreStateManager : MonoBehaviour
{
    public Image SpecialItemFuelDamageImage;
    public Image SpecialItemUnlockEverythingImage;
    public Image SpecialItemRewardedVideoImage;

    public Sprite[] DamageFuelImages; // Unlocked(Active) Index[1], Locked(Inactive) Index[0]
    public Sprite[] EverythingSpriteImage;
    public Sprite[] RewardedVideoImage;


}
