// Stand-in for the game's dir and game server, on this machine at the address config/Network.csv names.
// A client that sends DIR gets "opType|website|host:port" (op type -1: the version matches);
// any other client is a game or thief client, and each line it sends is printed and kept.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using UnityEngine;

public class GameServer
{
    public int mOpType;
    private readonly List<string> mLines = new List<string>();
    private readonly string mAddr;
    private readonly TcpListener mListener;

    public GameServer(int opType)
    {
        string[] setting = File.ReadAllText(Path.Combine(Application.streamingAssetsPath, "config/Network.csv")).Trim().Split(',');
        mOpType = opType;
        mAddr = setting[0] + ":" + setting[1];
        mListener = new TcpListener(IPAddress.Parse(setting[0]), int.Parse(setting[1]));
    }

    public void Start()
    {
        mListener.Start();
        Task.Run(async () =>
        {
            while (true)
            {
                TcpClient client = await mListener.AcceptTcpClientAsync();
                Console.WriteLine("[server] client connected");
                _ = Task.Run(() => Serve(client));
            }
        });
    }

    public string[] Lines()
    {
        lock (mLines)
            return mLines.ToArray();
    }

    private void Serve(TcpClient client)
    {
        using (client)
        {
            StreamReader reader = new StreamReader(client.GetStream());
            string line;
            while ((line = reader.ReadLine()) != null)
            {
                if (line == "DIR")
                {
                    StreamWriter writer = new StreamWriter(client.GetStream());
                    writer.WriteLine(mOpType + "|http://localhost/update|" + mAddr);
                    writer.Flush();
                    return;
                }
                Console.WriteLine("[server] " + line);
                lock (mLines)
                    mLines.Add(line);
            }
        }
    }
}
