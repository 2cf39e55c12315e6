/*
 * Runs the login path against GameServer. Start connects a fresh game through the dir host to the
 * game host, and a thief connection is made once and reused. A version mismatch shows a dialog
 * whose tap opens the update site, quits or reconnects by op type, and a failed connect shows a
 * message whose OK quits.
 */
using System;
using UnityEngine;
using Xunit;
using static HotBloodRacing.EPLATFORM_TYPE;

public class LoginTests
{
    [Fact]
    public void Start_ConnectsThroughDirHost_ThenGameHostRunsToDo()
    {
        HotBloodRacing game = Play.Fresh(TEL);
        game.Start();
        Assert.True(NetworkManager.IsVaildAddr());
        // Loading must show before it closes: the first "loading..." lies between 0 and the index
        // of "loading closed".
        Assert.InRange(Play.Shown().IndexOf("[phone] loading..."), 0, Play.Shown().IndexOf("[phone] loading closed"));

        int done = 0;
        // With the address already set, the to-do runs at once and no second loading dialog
        // appears.
        LoginManager.Instance().ConnectServer(new ConnectToDo { mToDo = () => done++ }, false);
        Assert.Equal(1, done);
        Assert.Equal(Play.Shown().IndexOf("loading..."), Play.Shown().LastIndexOf("loading..."));
    }

    [Fact]
    public void ConnectServerThief_ConnectsOnce_ThenRunsToDoAtOnce()
    {
        HotBloodRacing game = Play.Fresh(TEL);
        int done = 0;
        ConnectToDo todo = new ConnectToDo { mToDo = () => done++ };
        LoginManager.Instance().ConnectServerThief(todo);
        Assert.Equal(1, done);
        object thief = G.NetworkMgr.GetThiefClient();
        Assert.NotNull(thief);
        // The second request reuses the same thief client and still runs the to-do.
        LoginManager.Instance().ConnectServerThief(todo);
        Assert.Equal(2, done);
        Assert.Same(thief, G.NetworkMgr.GetThiefClient());

        // A new Awake makes a new NetworkManager with no thief client, so the next request
        // connects again.
        game.Awake();
        LoginManager.Instance().ConnectServerThief(todo);
        Assert.Equal(3, done);
        Assert.NotNull(G.NetworkMgr.GetThiefClient());
    }

    [Theory]
    [InlineData(3, true, true, false, false)]
    [InlineData(1, true, true, false, false)]
    [InlineData(2, false, false, false, true)]
    [InlineData(4, true, true, true, false)]
    public void VersionNotMatch_PlayersTapReachesItsCallback(int opType, bool tapOK, bool opensSite, bool quits, bool connects)
    {
        Play.Fresh(TEL);
        // GameServer sends this op type back for DIR, so every row is a version mismatch and no
        // to-do runs yet.
        Play.Server.mOpType = opType;
        int done = 0;
        bool quit = false;
        Action onQuit = () => quit = true;
        Application.quitting += onQuit;
        LoginManager.Instance().ConnectServer(new ConnectToDo { mToDo = () => done++ });
        Assert.Equal(0, done);
        Assert.False(NetworkManager.IsVaildAddr());
        Assert.Equal(opType == 1 || opType == 2, Play.Shown().Contains("[Later]"));

        // Set back to matching so that a reconnect after the tap, expected only on op type 2's
        // cancel, goes through.
        Play.Server.mOpType = -1;
        if (tapOK)
            SystemCaller.Instance().OnDialogOK();
        else
            SystemCaller.Instance().OnDialogCancel();
        Application.quitting -= onQuit;
        Assert.Equal(opensSite, Play.Shown().Contains("[open url] http://localhost/update"));
        Assert.Equal(quits, quit);
        Assert.Equal(connects ? 1 : 0, done);
    }

    [Fact]
    public void VersionNotMatch_WithoutServerInfo_DoesNothing()
    {
        Play.Fresh(TEL);
        LoginManager.Instance().VersionNotMatch(null);
        Assert.Equal("", Play.Shown());
    }

    [Fact]
    public void ConnectFailing_ShutsDown_AndOKQuits()
    {
        HotBloodRacing game = Play.Fresh(TEL);
        NetworkManager.SetGSAddr("localhost:1");
        bool quit = false;
        Action onQuit = () => quit = true;
        Application.quitting += onQuit;
        game.Start();
        Assert.Contains("loading closed", Play.Shown());
        Assert.Contains(GameMessageManager.Instance().GetString(1119), Play.Shown());
        Assert.False(quit);
        SystemCaller.Instance().OnDialogOK();
        Application.quitting -= onQuit;
        Assert.True(quit);
    }
}
