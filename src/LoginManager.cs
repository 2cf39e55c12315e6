/*
 * Handles the login side of the game: it reacts to a server version reply and starts connections
 * through the shared G.NetworkMgr. VersionNotMatch ends the current client and chooses a dialog by
 * the reply's operation type. It stores the G2C_ServerInfo in the dialog's mObject, so the private
 * click handlers can later read the website or the server address back from it. ConnectServer and
 * ConnectServerThief register a ConnectToDo with the network manager before connecting. They pick
 * the game host or the directory host depending on whether NetworkManager reports a valid address.
 */
using UnityEngine;

[System.Serializable]
public class LoginManager
{
    private static LoginManager mInstance;

    public LoginManager()
    {
    }

    /// <summary>
    /// Creates the shared instance on the first call and returns that same object afterwards,
    /// although the public constructor still allows separate instances.
    /// </summary>
    public static LoginManager Instance()
    {
        if (mInstance == null)
            mInstance = new LoginManager();
        return mInstance;
    }

    public virtual void VersionNotMatch(G2C_ServerInfo gcs)
    {
        if (gcs == null)
            return;

        // Ends the current client and removes any loading dialog before the version dialog is
        // shown.
        G.NetworkMgr.EndClient();
        SystemCaller.Instance().CancelLoadingDialog();
        CallSysDialog calldlg = new CallSysDialog();
        calldlg.mTitle = GameMessageManager.Instance().GetString(1039);
        calldlg.mObject = gcs;
        // An operation type outside 0 to 4 shows no dialog, even though the client has already
        // been ended above.
        int type = gcs.GetOPType();
        if(type == 3 || type == 0)
        {
            // Types 0 and 3 show a single-button alert whose OK only opens the update website, and
            // the pending connect callback is cleared first.
            G.NetworkMgr.SetConnectToDo(null);
            calldlg.mText = GameMessageManager.Instance().GetString(1118);
            calldlg.mOKText = GameMessageManager.Instance().GetString(1041);
            calldlg.mOKCallBack = OnUpdateVersionClick;
            SystemCaller.Instance().CreateAlertDialog(calldlg);
        }
        else if(type == 1 || type == 2)
        {
            // Types 1 and 2 offer a choice: OK opens the website, while Cancel reconnects using
            // the server address carried in the reply.
            calldlg.mText = GameMessageManager.Instance().GetString(1040);
            calldlg.mOKText = GameMessageManager.Instance().GetString(1041);
            calldlg.mCancelText = GameMessageManager.Instance().GetString(1117);
            calldlg.mOKCallBack = OnUpdateVersionClick;
            calldlg.mCancelCallBack = OnCancelUpdateVersionClick;
            SystemCaller.Instance().CreateSysDialog(calldlg);
        }
        else if(type == 4)
        {
            // Type 4 shows the same message as types 0 and 3, but its OK opens the website and
            // then quits the application.
            G.NetworkMgr.SetConnectToDo(null);
            calldlg.mText = GameMessageManager.Instance().GetString(1118);
            calldlg.mOKText = GameMessageManager.Instance().GetString(1041);
            calldlg.mOKCallBack = OnQuitClick;
            SystemCaller.Instance().CreateAlertDialog(calldlg);
        }
    }

    public virtual void ConnectServer(ConnectToDo connectToDo)
    {
        // Shows the loading dialog by default.
        ConnectServer(connectToDo, true);
    }

    public virtual void ConnectServer(ConnectToDo connectToDo, bool showDialog)
    {
        // Both branches set the callback before connecting: a valid stored address goes straight
        // to the game host, otherwise the directory host is contacted.
        if (NetworkManager.IsVaildAddr())
        {
            if (showDialog)
                SystemCaller.Instance().CreateLoadingDialog();
            G.NetworkMgr.SetConnectToDo(connectToDo);
            G.NetworkMgr.ConnectWebGameHost();
        }
        else
        {
            if (showDialog)
                SystemCaller.Instance().CreateLoadingDialog();
            G.NetworkMgr.SetConnectToDo(connectToDo);
            G.NetworkMgr.ConnectWebDirHost();
        }
    }

    public virtual void ConnectServerThief(ConnectToDo connectToDo)
    {
        if (NetworkManager.IsVaildAddr())
        {
            // When a thief client already exists, no connection is made and the callback's mToDo
            // runs at once; a null callback or a null mToDo is skipped.
            if (G.NetworkMgr.GetThiefClient() == null)
            {
                G.NetworkMgr.SetThiefConnectToDo(connectToDo);
                G.NetworkMgr.ConnectThief();
            }
            else
            {
                 if (connectToDo != null && connectToDo.mToDo != null)
                     connectToDo.mToDo();
            }
        }
        else
        {
            // Without a valid address the thief callback is stored and only the directory host is
            // contacted.
            G.NetworkMgr.SetThiefConnectToDo(connectToDo);
            G.NetworkMgr.ConnectWebDirHost();
        }
    }

    public virtual void ShutDown()
    {
        // Shows an alert whose OK calls Quit, ending the application.
        CallSysDialog calldlg = new CallSysDialog();
        calldlg.mTitle = GameMessageManager.Instance().GetString(1039);
        calldlg.mText = GameMessageManager.Instance().GetString(1119);
        calldlg.mOKText = GameMessageManager.Instance().GetString(1020);
        calldlg.mOKCallBack = Quit;
        SystemCaller.Instance().CreateAlertDialog(calldlg);
    }

    void Quit(object obj)
    {
        Application.Quit();
    }

    void OnQuitClick(object obj)
    {
        // A missing server info returns without quitting; otherwise the trimmed website is opened
        // if one is set, then the application quits.
        G2C_ServerInfo gcs = (obj as G2C_ServerInfo);
        if (gcs == null) return;
        string website = gcs.GetWebSite();
        if (!string.IsNullOrEmpty(website))
            SystemCaller.Instance().OpenWebSite(website.Trim());
        Application.Quit();
    }

    void OnUpdateVersionClick(object obj)
    {
        G2C_ServerInfo gcs = (obj as G2C_ServerInfo);
        if (gcs == null) return;
        string website = gcs.GetWebSite();
        if (string.IsNullOrEmpty(website)) return;
        SystemCaller.Instance().OpenWebSite(website.Trim());
    }

    /// <summary>
    /// Stores the server address from the reply and reconnects to the game host instead of
    /// updating.
    /// </summary>
    void OnCancelUpdateVersionClick(object obj)
    {
        G2C_ServerInfo gcs = (obj as G2C_ServerInfo);
        if (gcs == null) return;
        NetworkManager.SetGSAddr(gcs.GetServerInfo());
        G.NetworkMgr.ConnectWebGameHost();
    }
    
    public virtual void Main()
    {
    }
}
