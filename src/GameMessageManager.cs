/*
 * Loads config/Message.csv once, when Instance() is first called, into a map from each row's
 * integer id to its second field. A repeated id keeps the later text, and GetString gives an empty
 * string for ids not loaded.
 */
using System.Collections.Generic;

public class GameMessageManager
{
    private readonly string CONFIG_PATH = "config/Message.csv";
    private static GameMessageManager mInstance;
    private Dictionary<int, string> mDictMessage = new Dictionary<int, string>();

    public GameMessageManager()
    {
        Csv csv = new Csv(CONFIG_PATH);
        while (csv.CanRead())
        {
            int id = csv.ReadInt();
            mDictMessage[id] = csv.ReadString();
            csv.NextLine();
        }
        csv.Close();
    }

    public static GameMessageManager Instance()
    {
        if (mInstance == null)
            mInstance = new GameMessageManager();
        return mInstance;
    }

    public virtual string GetString(int id)
    {
        return mDictMessage.ContainsKey(id) ? mDictMessage[id] : string.Empty;
    }
}
