/*
 * Sends error messages to the engine's error log.
 */
using UnityEngine;

public static class DebugLog
{
    public static void Error(string msg)
    {
        Debug.LogError(msg);
    }
}
