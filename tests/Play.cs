using System;
using System.IO;
using System.Reflection;
using System.Threading;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts the game as examples/Player does, on a fresh install: no settings, no game server address yet.
public static class Play
{
    public static readonly GameServer Server = StartServer();
    private static StringWriter mOut;

    private static GameServer StartServer()
    {
        GameServer server = new GameServer(-1);
        server.Start();
        return server;
    }

    public static HotBloodRacing Fresh(HotBloodRacing.EPLATFORM_TYPE platform)
    {
        Device.Deliver();
        Reset(typeof(SystemCaller));
        File.Delete(Path.Combine(Application.persistentDataPath, "PlayerSettings.csv"));
        Restart();
        NetworkManager.SetGSAddr(null);
        Server.mOpType = -1;
        mOut = new StringWriter();
        Console.SetOut(mOut);
        HotBloodRacing game = new HotBloodRacing();
        game.mPlatformType = platform;
        game.Awake();
        return game;
    }

    // Forgets what the last run kept in memory: the next ask reads the settings file again.
    public static void Restart()
    {
        Reset(typeof(PlayerSettingsManager));
        Reset(typeof(PurchaseManager));
    }

    private static void Reset(Type singleton)
    {
        singleton.GetField("mInstance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
    }

    // What the phone, the pages and the engine printed since Fresh().
    public static string Shown()
    {
        return mOut.ToString();
    }

    public static void WaitForServerLine(string line)
    {
        for (int i = 0; i < 100 && Array.IndexOf(Server.Lines(), line) < 0; i++)
            Thread.Sleep(50);
        Assert.Contains(line, Server.Lines());
    }

    public static uint Setting(string key)
    {
        return PlayerSettingsManager.Instance().GetUInt(key);
    }
}
