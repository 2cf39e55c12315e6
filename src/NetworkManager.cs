/*
 * Connects in two steps: ConnectWebDirHost sends DIR to the host named in config/Network.csv, and
 * if the answer's version matches, it stores the returned address and opens the game connection,
 * then a thief connection if one was requested. Every attempt ends in OnConnected, which closes
 * the loading dialog and then either shuts the login down or runs the waiting to-do.
 */
using System.IO;
using System.Net.Sockets;

/// <summary>
/// A callback held until a connection succeeds; OnConnected runs it at most once.
/// </summary>
[System.Serializable]
public class ConnectToDo
{
    public System.Action mToDo;
}

[System.Serializable]
public class G2C_ServerInfo
{
    private int mOPType;
    private string mWebSite;
    private string mServerInfo;

    public G2C_ServerInfo(string str)
    {
        string[] tmp = str.Split('|');
        mOPType = int.Parse(tmp[0]);
        mWebSite = tmp[1];
        mServerInfo = tmp[2];
    }

    public virtual int GetOPType()
    {
        return mOPType;
    }

    public virtual string GetWebSite()
    {
        return mWebSite;
    }

    public virtual string GetServerInfo()
    {
        return mServerInfo;
    }
}

public class NetworkManager
{
    private readonly string CONFIG_PATH = "config/Network.csv";
    private static string mGSAddr;
    private ConnectToDo mConnectToDo;
    private ConnectToDo mThiefConnectToDo;
    private TcpClient mClient;
    private StreamWriter mWriter;
    private TcpClient mThiefClient;

    public static bool IsVaildAddr()
    {
        return !string.IsNullOrEmpty(mGSAddr);
    }

    public static void SetGSAddr(string addr)
    {
        mGSAddr = addr;
    }

    public virtual void SetConnectToDo(ConnectToDo connectToDo)
    {
        mConnectToDo = connectToDo;
    }

    public virtual void SetThiefConnectToDo(ConnectToDo connectToDo)
    {
        mThiefConnectToDo = connectToDo;
    }

    public virtual TcpClient GetThiefClient()
    {
        return mThiefClient;
    }

    public virtual void EndClient()
    {
        if (mClient != null)
            mClient.Close();
        mClient = null;
        mWriter = null;
    }

    public virtual void ConnectWebDirHost()
    {
        Csv csv = new Csv(CONFIG_PATH);
        string host = csv.ReadString();
        int port = csv.ReadInt();
        csv.Close();
        string line = null;
        try
        {
            using (TcpClient dir = new TcpClient(host, port))
            {
                StreamWriter writer = new StreamWriter(dir.GetStream());
                writer.WriteLine("DIR");
                writer.Flush();
                line = new StreamReader(dir.GetStream()).ReadLine();
            }
        }
        catch (IOException)
        {
        }
        catch (SocketException)
        {
        }
        // No answer from the dir host counts as a failed connection, which leaves mConnectToDo set
        // for a later attempt.
        if (line == null)
        {
            OnConnected(null, ref mConnectToDo);
            return;
        }
        G2C_ServerInfo gcs = new G2C_ServerInfo(line);
        // Op type -1 means the versions match; any other goes to the login manager, and no game
        // address is set.
        if (gcs.GetOPType() != -1)
        {
            LoginManager.Instance().VersionNotMatch(gcs);
            return;
        }
        SetGSAddr(gcs.GetServerInfo());
        ConnectWebGameHost();
        if (mThiefConnectToDo != null)
            ConnectThief();
    }

    public virtual void ConnectWebGameHost()
    {
        // At most one game connection is open; if the connect fails, mClient and mWriter stay null
        // and Send drops lines.
        EndClient();
        mClient = Connect();
        if (mClient != null)
        {
            mWriter = new StreamWriter(mClient.GetStream());
            mWriter.AutoFlush = true;
        }
        OnConnected(mClient, ref mConnectToDo);
    }

    public virtual void ConnectThief()
    {
        mThiefClient = Connect();
        OnConnected(mThiefClient, ref mThiefConnectToDo);
    }

    public virtual void Send(string line)
    {
        if (mWriter != null)
            mWriter.WriteLine(line);
    }

    private TcpClient Connect()
    {
        // Needs mGSAddr set as "host:port"; only a refused connect (SocketException) becomes a
        // null client.
        string[] addr = mGSAddr.Split(':');
        try
        {
            return new TcpClient(addr[0], int.Parse(addr[1]));
        }
        catch (SocketException)
        {
            return null;
        }
    }

    private void OnConnected(TcpClient client, ref ConnectToDo connectToDo)
    {
        SystemCaller.Instance().CancelLoadingDialog();
        if (client == null)
        {
            LoginManager.Instance().ShutDown();
            return;
        }
        // The to-do is taken and cleared through ref before it runs, so it runs once even if it
        // starts another connect that stores a new one.
        ConnectToDo todo = connectToDo;
        connectToDo = null;
        if (todo != null && todo.mToDo != null)
            todo.mToDo();
    }
}
