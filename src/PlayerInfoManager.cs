/*
 * Counts the player's bag and gift purchases and the play time, each as a uint under its own key
 * in the player settings, which AddUInt saves at once.
 */
using UnityEngine;

public class PlayerInfoManager
{
    public const string SPRING_BAG = "SpringBag";
    public const string ITEM_BAG = "ItemBag";
    public const string HIGH_CAR_FRESH_GIFT = "HighCarFreshGift";
    public const string IN_GAME_PURCHASE = "InGamePurchase";
    public const string TOTAL_TIME = "TotalTime";
    private static PlayerInfoManager mInstance;
    /// <summary>
    /// Set when the singleton is created, so play time counts from the first Instance() call.
    /// </summary>
    private float mLastTime = Time.realtimeSinceStartup;

    public static PlayerInfoManager Instance()
    {
        if (mInstance == null)
            mInstance = new PlayerInfoManager();
        return mInstance;
    }

    public virtual void PurchaseSpringBag()
    {
        PlayerSettingsManager.Instance().AddUInt(SPRING_BAG, 1);
    }

    public virtual void PurchaseItemBag()
    {
        PlayerSettingsManager.Instance().AddUInt(ITEM_BAG, 1);
    }

    public virtual void HighCarFreshGift()
    {
        PlayerSettingsManager.Instance().AddUInt(HIGH_CAR_FRESH_GIFT, 1);
    }

    public virtual void InGamePurchaseResult()
    {
        PlayerSettingsManager.Instance().AddUInt(IN_GAME_PURCHASE, 1);
    }

    // Adds the whole seconds played since the last call.
    public virtual void UpdateTotalTime()
    {
        int seconds = (int)(Time.realtimeSinceStartup - mLastTime);
        // The fraction stays behind: 2.7 s after the last call adds 2 and moves mLastTime on by 2,
        // carrying 0.7 s to the next call.
        mLastTime += seconds;
        PlayerSettingsManager.Instance().AddUInt(TOTAL_TIME, seconds);
    }
}
