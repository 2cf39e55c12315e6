// Reports the purchases to the game server.
public class CheatManager
{
    private static CheatManager mInstance;

    public static CheatManager Instance()
    {
        if (mInstance == null)
            mInstance = new CheatManager();
        return mInstance;
    }

    /// <summary>
    /// Sends "IAP|action|money" as one line; G.NetworkMgr must exist, and with no game connection
    /// open the line is dropped.
    /// </summary>
    public virtual void UploadIAPCode(uint action, uint money)
    {
        G.NetworkMgr.Send("IAP|" + action + "|" + money);
    }

    public virtual void UploadChestBag(int id)
    {
        G.NetworkMgr.Send("CHEST_BAG|" + id);
    }

    /// <summary>
    /// Same one-line format as the chest bag upload, under ORDER_CHEST_BAG.
    /// </summary>
    public virtual void OrderChestBag(int id)
    {
        G.NetworkMgr.Send("ORDER_CHEST_BAG|" + id);
    }
}
