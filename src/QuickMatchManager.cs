/// <summary>
/// Lazily created singleton that unlocks every quick match map by storing 1 under
/// QuickMatchUnlockAllMap in the player settings and saving at once.
/// </summary>
public class QuickMatchManager
{
    public const string UNLOCK_ALL_MAP = "QuickMatchUnlockAllMap";
    private static QuickMatchManager mInstance;

    public static QuickMatchManager Instance()
    {
        if (mInstance == null)
            mInstance = new QuickMatchManager();
        return mInstance;
    }

    public virtual void UnlockAllMap()
    {
        PlayerSettingsManager.Instance().SetByte(UNLOCK_ALL_MAP, 1);
        PlayerSettingsManager.Instance().Save();
    }
}
