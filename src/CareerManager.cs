/// <summary>
/// Lazily created singleton that unlocks every career by storing 1 under UnlockAllCareer in the
/// player settings and saving them straight away.
/// </summary>
public class CareerManager
{
    public const string UNLOCK_ALL_CAREER = "UnlockAllCareer";
    private static CareerManager mInstance;

    public static CareerManager Instance()
    {
        if (mInstance == null)
            mInstance = new CareerManager();
        return mInstance;
    }

    public virtual void UnLockAllCareer()
    {
        PlayerSettingsManager.Instance().SetByte(UNLOCK_ALL_CAREER, 1);
        PlayerSettingsManager.Instance().Save();
    }
}
