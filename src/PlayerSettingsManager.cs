/*
 * Keeps the player's settings as strings in memory, loaded from PlayerSettings.csv in the
 * persistent data path when the singleton is created and written back whole by Save. Setters
 * change memory only; callers either call Save or use AddUInt, which saves itself.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;

// The player's settings, "key,value" lines in a file kept across runs.
public class PlayerSettingsManager
{
    private static PlayerSettingsManager mInstance;
    private readonly string mPath = Path.Combine(Application.persistentDataPath, "PlayerSettings.csv");
    private Dictionary<string, string> mDictValue = new Dictionary<string, string>();

    public PlayerSettingsManager()
    {
        if (!File.Exists(mPath))
            return;
        foreach (string line in File.ReadAllLines(mPath))
        {
            string[] tmp = line.Split(',');
            // Lines that don't split into exactly two fields, such as blank lines or values
            // holding a comma, are skipped; a repeated key keeps its last value.
            if (tmp.Length == 2)
                mDictValue[tmp[0]] = tmp[1];
        }
    }

    public static PlayerSettingsManager Instance()
    {
        if (mInstance == null)
            mInstance = new PlayerSettingsManager();
        return mInstance;
    }

    public virtual uint GetUInt(string key)
    {
        // An unset key reads as 0.
        return mDictValue.ContainsKey(key) ? uint.Parse(mDictValue[key]) : 0;
    }

    public virtual byte GetByte(string key, byte defaultValue)
    {
        return mDictValue.ContainsKey(key) ? byte.Parse(mDictValue[key]) : defaultValue;
    }

    public virtual void SetUInt(string key, uint value)
    {
        mDictValue[key] = value.ToString();
    }

    public virtual void SetByte(string key, byte value)
    {
        mDictValue[key] = value.ToString();
    }

    // Adds count to the value of key and saves.
    public virtual void AddUInt(string key, int count)
    {
        // The sum is taken in int, so a negative count subtracts: 5 with -2 stores 3.
        SetUInt(key, (uint)((int)GetUInt(key) + count));
        Save();
    }

    public virtual void Save()
    {
        List<string> lines = new List<string>();
        foreach (KeyValuePair<string, string> pair in mDictValue)
            lines.Add(pair.Key + "," + pair.Value);
        File.WriteAllLines(mPath, lines);
    }
}
