// The host: does the engine's and the phone's part and no more. It starts the stand-in game server,
// makes the start object, then runs a frame about every 20 ms until the game quits (or Ctrl+C).
using System.Threading;
using UnityEngine;

public static class Program
{
    public static void Main()
    {
        new GameServer(-1).Start();
        bool quit = false;
        Application.quitting += () => quit = true;
        HotBloodRacing game = new HotBloodRacing();
        game.Awake();
        game.Start();
        while (!quit)
        {
            Device.Deliver();
            game.Update();
            Thread.Sleep(20);
        }
    }
}
