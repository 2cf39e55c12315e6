/// <summary>
/// Lazily created singleton over the player settings: the selected car id reads SelectedCarId,
/// which is 0 when unset, and upgrading car 3 adds 1 under CarLevel3.
/// </summary>
public class GarageManager
{
    public const string SELECTED_CAR = "SelectedCarId";
    public const string CAR_LEVEL = "CarLevel";
    private static GarageManager mInstance;

    public static GarageManager Instance()
    {
        if (mInstance == null)
            mInstance = new GarageManager();
        return mInstance;
    }

    public virtual int GetSelectedCarId()
    {
        return (int)PlayerSettingsManager.Instance().GetUInt(SELECTED_CAR);
    }

    public virtual void HandleUpgradeCarLevel(int carId)
    {
        PlayerSettingsManager.Instance().AddUInt(CAR_LEVEL + carId, 1);
    }
}
