/*
 * Drives the purchase manager on a fresh install for each platform; Device answers every order
 * unpaid when delivered, and the tests pass paid bills by hand. It checks the code tables, the
 * total kept across runs, the confirm and waiting pages, rewards, ignored bills, the delayed
 * upload, held orders, the privilege text and listeners.
 */
using System.Collections.Generic;
using System.Reflection;
using System.Threading;
using UnityEngine;
using Xunit;
using static HotBloodRacing.EPLATFORM_TYPE;

public class PurchaseTests
{
    /// <summary>
    /// Added after an order code to make a bill answer that counts as paid; the answers Device
    /// sends count as unpaid.
    /// </summary>
    private const string PAID = "@12345678901234567890";

    /// <summary>
    /// Pages come from the shared UiManager, so this is the same object the purchase manager shows.
    /// </summary>
    private static UiPage Page<T>()
    {
        return G.UiMgr.GetUiPage(typeof(T));
    }

    [Theory]
    [InlineData(TEL, "TEL001")]
    [InlineData(TEL_OTHER, "OTH001")]
    [InlineData(MM, "MM001")]
    public void Table_IsThePlatformsOwn_AndLooksUpByActionAndCode(HotBloodRacing.EPLATFORM_TYPE platform, string code)
    {
        Play.Fresh(platform);
        PurchaseManager pm = PurchaseManager.Instance();
        // Each platform maps action 28601 to its own code and maps a code back to its action;
        // unknown action 1 and code "none" find nothing.
        Assert.Equal(code, pm.GetOrderCode(28601));
        Assert.Equal(38612, pm.GetIAPUnit(pm.GetOrderCode(38612)).mAction);
        Assert.Equal(2000, pm.GetIAPUnit(38603).mGetCoin);
        Assert.Null(pm.GetIAPUnit(1));
        Assert.Null(pm.GetIAPUnit("none"));
        Assert.Equal("", pm.GetOrderCode(1));
    }

    [Fact]
    public void PurchaseTotal_IsKeptAcrossRuns()
    {
        Play.Fresh(TEL);
        Assert.Equal(0, PurchaseManager.Instance().GetUnlockAllMap());
        PurchaseManager.Instance().UpdatePurchaseMoney(6);
        PurchaseManager.Instance().UpdatePurchaseMoney(4);
        // Restart reloads the settings file, so reading back 6 plus 4 as 10 shows the total is
        // stored there.
        Play.Restart();
        Assert.Equal(10u, PurchaseManager.Instance().GetPurchaseCount());
    }

    [Fact]
    public void Tel_ConfirmPageOK_OrdersQueue_AndUnpaidAnswerClearsIt()
    {
        Play.Fresh(TEL);
        // On TEL the order waits on the confirm page and reaches billing only after its OK.
        PurchaseManager.Instance().OrderItem(38603);
        Assert.True(Page<UipPurchaseConfirm>().IsVisible());
        Assert.DoesNotContain("[billing]", Play.Shown());

        Page<UipPurchaseConfirm>().OnOKClick();
        Assert.False(Page<UipPurchaseConfirm>().IsVisible());
        Assert.Contains("[billing] order TEL003", Play.Shown());
        Device.Deliver();
        // Device's unpaid answer has already cleared the order, so this later paid bill grants
        // nothing.
        PurchaseManager.Instance().ProcessBill("TEL003" + PAID);
        Assert.Equal(0u, PurchaseManager.Instance().GetPurchaseCount());
    }

    [Theory]
    [InlineData(Ngsteam, 38613, "TEL003")]
    [InlineData(MM, 38604, "MM004")]
    [InlineData(TEL_OTHER, 38610, "OTH010")]
    public void Order_ShowsWaitingPage_UntilTheBillingAnswer(HotBloodRacing.EPLATFORM_TYPE platform, int action, string code)
    {
        Play.Fresh(platform);
        // Other platforms order at once and show the waiting page until Device delivers the
        // answer; Ngsteam draws on the TEL codes, with 38613 giving TEL003.
        PurchaseManager.Instance().OrderItem(action);
        Assert.True(Page<UipPurchase>().IsVisible());
        Assert.Contains("[billing] order " + code, Play.Shown());
        Device.Deliver();
        Assert.False(Page<UipPurchase>().IsVisible());
    }

    [Fact]
    public void SelfTest_GrantsAtOnce()
    {
        Play.Fresh(SelfTest);
        // SelfTest grants without billing: 38604 adds 4200 bought coins and 4 to the total.
        PurchaseManager.Instance().OrderItem(38604);
        Assert.Equal(4200u, Play.Setting(WalletManager.PURCHASE_MONEY));
        Assert.Equal(4u, PurchaseManager.Instance().GetPurchaseCount());
        Assert.False(Page<UipPurchase>().IsVisible());
        Assert.DoesNotContain("[billing]", Play.Shown());
    }

    [Theory]
    [InlineData(28601, GarageManager.CAR_LEVEL + "0", 1)]
    [InlineData(28602, "UnlockAllMap", 1)]
    [InlineData(38603, PlayerInfoManager.IN_GAME_PURCHASE, 1)]
    [InlineData(38605, WalletManager.PURCHASE_MONEY, 6600)]
    [InlineData(38610, PlayerInfoManager.SPRING_BAG, 1)]
    [InlineData(38611, PlayerInfoManager.ITEM_BAG, 1)]
    [InlineData(38612, PlayerInfoManager.HIGH_CAR_FRESH_GIFT, 1)]
    public void PaidBill_GrantsTheActionsReward_AndAddsToTotal(int action, string key, uint granted)
    {
        Play.Fresh(TEL_OTHER);
        PurchaseManager pm = PurchaseManager.Instance();
        pm.OrderItem(action);
        // The paid bill grants the action's reward under key and adds its mVal to the total, for
        // example 6600 coins for 38605.
        pm.ProcessBill(pm.GetOrderCode(action) + PAID);
        Assert.Equal(granted, Play.Setting(key));
        Assert.Equal((uint)pm.GetIAPUnit(action).mVal, pm.GetPurchaseCount());
        Assert.False(Page<UipPurchase>().IsVisible());
    }

    [Fact]
    public void Bills_NotOrdered_OrEmpty_OrUnknown_GrantNothing()
    {
        Play.Fresh(TEL_OTHER);
        PurchaseManager pm = PurchaseManager.Instance();
        // An empty bill, a bill never ordered, an unknown action and an unknown code leave the
        // total, the coins and billing alone.
        pm.ProcessBill("");
        pm.ProcessBill("OTH003" + PAID);
        pm.OrderItem(1);
        pm.OrderItem("none", 38603);
        Assert.Equal(0u, pm.GetPurchaseCount());
        Assert.Equal(0u, Play.Setting(WalletManager.PURCHASE_MONEY));
        Assert.False(Page<UipPurchase>().IsVisible());
        Assert.DoesNotContain("[billing]", Play.Shown());
    }

    [Fact]
    public void Update_UploadsBillsAfter2s_AndOrdersWhatWaitedAfterTradePause()
    {
        HotBloodRacing game = Play.Fresh(TEL_OTHER);
        game.Start();
        PurchaseManager pm = PurchaseManager.Instance();
        pm.OrderItem(38610);
        pm.ProcessBill("OTH010" + PAID);
        float paidAt = Time.realtimeSinceStartup;
        Play.WaitForServerLine("CHEST_BAG|38610");
        pm.OrderItem(38604);
        // The IAP upload waits on Update calls: 99 frames don't send it, and two more do.
        for (int frame = 0; frame < 99; frame++)
            game.Update();
        Assert.DoesNotContain("IAP|38610|10", Play.Server.Lines());
        game.Update();
        game.Update();
        Play.WaitForServerLine("IAP|38610|10");
        Assert.DoesNotContain("order OTH004", Play.Shown());

        // Sleeps until 16.2 s after the payment, when the test expects the pause to be over and
        // the next Update to order OTH004.
        Thread.Sleep((int)((paidAt + 16.2f - Time.realtimeSinceStartup) * 1000));
        game.Update();
        Assert.Contains("[billing] order OTH004", Play.Shown());
    }

    [Fact]
    public void Privilege_ShowsFirstPurchaseText_OnlyBeforeAnyPurchase()
    {
        Play.Fresh(TEL);
        GameMessageManager msg = GameMessageManager.Instance();
        // Before any purchase the dialog has title 1042 and text 1044 then 1045; after one, it has
        // title 1043 and text 1044 alone.
        PurchaseManager.Instance().ShowPrivilege();
        UiPage page = Page<UipPrivilege>();
        Assert.Equal(msg.GetString(1042), page.mDialog.mTitle);
        Assert.Equal(msg.GetString(1044) + msg.GetString(1045), page.mDialog.mText);

        page.OnOKClick();
        PurchaseManager.Instance().UpdatePurchaseMoney(2);
        PurchaseManager.Instance().ShowPrivilege();
        Assert.Equal(msg.GetString(1043), page.mDialog.mTitle);
        Assert.Equal(msg.GetString(1044), page.mDialog.mText);
    }

    private class Listener : IWallet, IPurchase
    {
    }

    [Fact]
    public void Listener_RegistersOnce_AndUnregisters()
    {
        Play.Fresh(TEL);
        PurchaseManager pm = PurchaseManager.Instance();
        List<IPurchase> list = (List<IPurchase>)typeof(PurchaseManager).GetField("mNotifyList", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(pm);
        Listener listener = new Listener();
        pm.RegisterNotify(listener);
        // Registering the same listener twice keeps one entry in the private list; unregistering
        // empties it.
        pm.RegisterNotify(listener);
        Assert.Single(list);
        pm.UnRegisterNotify(listener);
        Assert.Empty(list);
    }
}
