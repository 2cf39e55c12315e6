/*
 * Reads a comma-separated table under the streaming assets. The constructor loads all lines and
 * steps to the first non-blank one, the Read calls move across that row's fields, and NextLine
 * skips blank lines until CanRead turns false. A missing file reads as empty.
 */
using System.IO;
using UnityEngine;

// A table under the streaming assets: one row a line, fields split on ','.
public class Csv
{
    private string[] mLines;
    private string[] mFields;
    private int mLine;
    private int mField;

    public Csv(string path)
    {
        string file = Path.Combine(Application.streamingAssetsPath, path);
        mLines = File.Exists(file) ? File.ReadAllLines(file) : new string[0];
        mLine = -1;
        NextLine();
    }

    public virtual bool CanRead()
    {
        return mFields != null;
    }

    public virtual string ReadString()
    {
        return mField < mFields.Length ? mFields[mField++] : string.Empty;
    }

    public virtual int ReadInt()
    {
        // Past the row's last field ReadString gives "", which int.Parse rejects with a
        // FormatException.
        return int.Parse(ReadString());
    }

    public virtual void NextLine()
    {
        mFields = null;
        mField = 0;
        while (mFields == null && ++mLine < mLines.Length)
            if (mLines[mLine].Trim().Length > 0)
                mFields = mLines[mLine].Split(',');
    }

    public virtual void Close()
    {
        mLines = new string[0];
        mFields = null;
    }
}
