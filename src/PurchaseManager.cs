/*
 * Loads in-app purchase codes from a CSV table, places orders through the platform layer and
 * applies granted bills to the player's progress. OrderItem queues an IAPOrderCode in
 * mListTargetIAPCode. Depending on the platform and whether trading is open, it then either shows
 * a confirm page or asks SystemCaller to order. Payment results arrive through ProcessBill as
 * "orderId@tradeId" strings, which are queued, granted by action number and removed from the
 * pending list. Each granted bill closes mCanTrade; Update reopens it after TRADE_BETWEEN_TIME
 * seconds, resends the next unsent code and uploads granted bills in batches.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One row of the purchase table filled by LoadTable: mCode is the code that bill strings carry,
/// mAction is the dictionary key and selects the reward, mVal is added to the stored purchase
/// total, and mGetCoin is the coin amount used by coin actions.
/// </summary>
[System.Serializable]
public class IAPCodeUnit
{
    public string mCode;
    public string mPlatformCode;
    public int mAction;
    public string mValue;
    public string mDesc;
    public int mVal;
    public int mGetCoin;
}

[System.Serializable]
public class OrderUnit
{
    public IAPCodeUnit mUnit;
    public int mOrderType;

    /// <summary>
    /// Copies only code, platform code, action, value and description, so mVal and mGetCoin stay 0
    /// in the copy.
    /// </summary>
    public virtual void SetUnit(IAPCodeUnit unit)
    {
        mUnit = new IAPCodeUnit();
        mUnit.mCode = unit.mCode;
        mUnit.mPlatformCode = unit.mPlatformCode;
        mUnit.mAction = unit.mAction;
        mUnit.mValue = unit.mValue;
        mUnit.mDesc = unit.mDesc;
    }
}

[System.Serializable]
public class IAPPair
{
    public const string DEFAULT_FAILED_CODE = "00000000000000000000";
    public string mOrderId;
    public string mTradeId;

    /// <summary>
    /// Splits "orderId@tradeId"; for example "ABC@123" gives order "ABC" and trade "123".
    /// </summary>
    public IAPPair(string str)
    {
        mOrderId = string.Empty;
        mTradeId = string.Empty;
        string[] tmp = str.Split('@');
        if (tmp == null)
            return;
        mOrderId = tmp[0];
        mTradeId = tmp[1];
    }

    public virtual bool IsVaild()
    {
        // An empty trade id still counts as valid; only an empty order id or exactly
        // DEFAULT_FAILED_CODE fails.
        return !string.IsNullOrEmpty(mOrderId) && mTradeId != DEFAULT_FAILED_CODE;
    }
}

[System.Serializable]
public class IAPOrderCode
{
    public string mTargetCode;
    public int mOrderType;
    public bool mOrdered;
    private bool p_init;

    public IAPOrderCode()
    {
        if (!p_init)
        {
            mTargetCode = string.Empty;
            p_init = true;
        }
    }

    /// <summary>
    /// Copies target code, order type and ordered flag; GetNotOrder uses it to hand out an entry it
    /// removes from the queue.
    /// </summary>
    public IAPOrderCode(IAPOrderCode other)
    {
        if (!p_init)
        {
            mTargetCode = string.Empty;
            p_init = true;
        }

        mTargetCode = other.mTargetCode;
        mOrderType = other.mOrderType;
        mOrdered = other.mOrdered;
    }
}

[System.Serializable]
public class PurchaseManager
{
    [System.Serializable]
    private class UploadBillInfo
    {
        public uint iapAction;
        public uint moneyCount;

        public UploadBillInfo()
        {
        }

        public UploadBillInfo(uint action, uint count)
        {
            this.iapAction = action;
            this.moneyCount = count;
        }
    }

    
    private readonly string CONFIG_PATH;
    private readonly string CONFIG_PATH_2;
    private readonly string CONFIG_PATH_3;
    /// <summary>
    /// Cool-down in seconds after a granted bill before mCanTrade reopens; the constructor sets it
    /// to 16.
    /// </summary>
    private readonly float TRADE_BETWEEN_TIME;
    private static PurchaseManager mInstance;
    private List<IPurchase> mNotifyList;
    private List<IPurchase> mPendingDelList;
    /// <summary>
    /// While set, UnRegisterNotify parks listeners in mPendingDelList instead of removing them, and
    /// EndNotify applies those removals.
    /// </summary>
    private bool mLockNotify;
    private Dictionary<int, IAPCodeUnit> mDictIAPCode;
    private List<IAPPair> mListIAPResult;
    /// <summary>
    /// Pending orders: mOrdered marks entries already sent to the platform, while false entries
    /// wait for Update to send them.
    /// </summary>
    private List<IAPOrderCode> mListTargetIAPCode;
    private int mLastOperator;
    private uint mPurchaseMoney;
    private byte mUnlockAllMap;
    public readonly string PURCHASE_COUNT;
    public readonly string UNLOCK_ALL_MAP;
    private float mLastProcessBillTime;
    private bool mCanTrade;
    private List<UploadBillInfo> mBillInfoList = new List<UploadBillInfo>();
    private readonly float mUploadInterval = 2;
    private float mUploadTimePass;

    public PurchaseManager()
    {
        CONFIG_PATH = "config/Purchase/IAPCode_TEL.csv";
        CONFIG_PATH_2 = "config/Purchase/IAPCode_TEL_OTHER.csv";
        CONFIG_PATH_3 = "config/Purchase/IAPCode_MM.csv";
        TRADE_BETWEEN_TIME = 16;//返回等一定时间
        mNotifyList = new List<IPurchase>();
        mPendingDelList = new List<IPurchase>();
        mDictIAPCode = new Dictionary<int, IAPCodeUnit>();
        mListIAPResult = new List<IAPPair>();
        mListTargetIAPCode = new List<IAPOrderCode>();
        PURCHASE_COUNT = "PurchaseCount";
        UNLOCK_ALL_MAP = "UnlockAllMap";
        mCanTrade = true;


        // LoadTable runs before the stored purchase total and the unlock flag are read from player
        // settings.
        LoadTable();
        mPurchaseMoney = PlayerSettingsManager.Instance().GetUInt(PURCHASE_COUNT);
        mUnlockAllMap = PlayerSettingsManager.Instance().GetByte(UNLOCK_ALL_MAP, 0);
    }

    private void ClearCode(string code)
    {
        // Removes only the first matching entry that is already sent; unsent entries with the same
        // code stay queued.
        for (int i = 0; i < mListTargetIAPCode.Count; i++)
            if (mListTargetIAPCode[i].mTargetCode == code && mListTargetIAPCode[i].mOrdered)
            {
                mListTargetIAPCode.RemoveAt(i);
                break;
            }
    }

    private void UpdateCodeState(string code, bool orderState)
    {
        // Changes the first entry with this code whose flag differs from orderState; nothing
        // changes if every match already equals it.
        for (int i = 0; i < mListTargetIAPCode.Count; i++)
            if (mListTargetIAPCode[i].mTargetCode == code && mListTargetIAPCode[i].mOrdered != orderState)
            {
                mListTargetIAPCode[i].mOrdered = orderState;
                break;
            }
    }

    private bool IsOrderedCode(string code)
    {
        for (int i = 0; i < mListTargetIAPCode.Count; i++)
            if (mListTargetIAPCode[i].mTargetCode == code && mListTargetIAPCode[i].mOrdered == true)
                return true;
        return false;
    }

    private bool IsVaildCode()
    {
        for (int i = 0; i < mListTargetIAPCode.Count; i++)
            if (mListTargetIAPCode[i].mOrdered == false)
                return true;
        return false;
    }

    private IAPOrderCode GetNotOrder()
    {
        // Removes and returns a copy of the first unsent entry, or returns null when all entries
        // are sent.
        for (int i = 0; i < mListTargetIAPCode.Count; i++)
            if (mListTargetIAPCode[i].mOrdered == false)
            {
                IAPOrderCode result = new IAPOrderCode(mListTargetIAPCode[i]);
                mListTargetIAPCode.RemoveAt(i);
                return result;
            }
        return null;
    }

    public static PurchaseManager Instance()
    {
        if (mInstance == null)
            mInstance = new PurchaseManager();
        return mInstance;
    }

    public virtual uint GetPurchaseCount()
    {
        return mPurchaseMoney;
    }

    public virtual byte GetUnlockAllMap()
    {
        return mUnlockAllMap;
    }

    public virtual void UpdatePurchaseMoney(int count)
    {
        // Adds count in int arithmetic, so a negative count subtracts, then stores the result as
        // uint and saves at once; for example 30 plus 6 stores 36.
        mPurchaseMoney = (uint)((int)mPurchaseMoney + count);
        PlayerSettingsManager.Instance().SetUInt(PURCHASE_COUNT, mPurchaseMoney);
        PlayerSettingsManager.Instance().Save();
    }

    public virtual void RegisterNotify(IWallet notify)
    {
        // The IWallet is cast to IPurchase, so the argument must also implement IPurchase or the
        // cast throws InvalidCastException; duplicates are ignored.
        if (!mNotifyList.Contains((IPurchase)notify))
            mNotifyList.Add((IPurchase)notify);
    }

    public virtual void UnRegisterNotify(IWallet notify)
    {
        if (!mLockNotify)
        {
            if (mNotifyList.Contains((IPurchase)notify))
                mNotifyList.Remove((IPurchase)notify);
        }
        else
            if (!mPendingDelList.Contains((IPurchase)notify))
            mPendingDelList.Add((IPurchase)notify);
    }

    public virtual IAPCodeUnit GetIAPUnit(int val)
    {
        return mDictIAPCode.ContainsKey(val) ? mDictIAPCode[val] : null;
    }

    public virtual IAPCodeUnit GetIAPUnit(string k)
    {
        // Linear search for the first unit whose mCode equals k, needed because bill strings carry
        // the code rather than the action key.
        int tmp;
        foreach (var v in mDictIAPCode.Keys)
        {
            tmp = (int)v;
            if (mDictIAPCode[tmp] != null && mDictIAPCode[tmp].mCode == k)
            {
                return mDictIAPCode[tmp];
            }
        }
        return null;
    }


    public virtual string GetOrderCode(int val)
    {
        // Returns empty for an unknown action, which makes OrderItem return without queuing
        // anything.
        return mDictIAPCode.ContainsKey(val) ? mDictIAPCode[val].mCode : string.Empty;
    }

    private int GetAction(string key)
    {
        IAPCodeUnit unit = GetIAPUnit(key);
        return unit == null ? 0 : unit.mAction;
    }

    public virtual void OrderItem(int val)
    {
        // The translated value is used only to look up the code; the original value is kept as the
        // order type, so 38613 looks up the code of 38603 but still passes 38613 on.
        OrderItem(GetOrderCode(TranslateValue(val)), val);
    }

    public virtual void OrderItem(string code, int val)
    {
        if (string.IsNullOrEmpty(code))
            return;
        IAPCodeUnit unit = GetIAPUnit(code);
        if (unit == null)
            DebugLog.Error("Missing Code-" + code);
        else
        {
            UipPurchase ui = (UipPurchase)G.UiMgr.GetUiPage(typeof(UipPurchase));
            IAPOrderCode orderCode = new IAPOrderCode();
            orderCode.mTargetCode = code;
            orderCode.mOrderType = val;
            // mOrdered records whether trading was open; when it was closed the entry stays
            // unsent, and Update places it after the cool-down.
            orderCode.mOrdered = mCanTrade;
            mListTargetIAPCode.Add(orderCode);
            // TEL platforms show a confirm page carrying a copy of the unit instead of ordering
            // here, and only when the page is not already visible.
            if (HotBloodRacing.Instance().mPlatformType == HotBloodRacing.EPLATFORM_TYPE.TEL || HotBloodRacing.Instance().mPlatformType == HotBloodRacing.EPLATFORM_TYPE.TEL_TEST)
            {
                if (mCanTrade)
                {
                    CallSysDialog calldlg = new CallSysDialog();
                    OrderUnit obj = new OrderUnit();
                    obj.SetUnit(unit);
                    obj.mOrderType = val;
                    calldlg.mObject = obj;
                    UipPurchaseConfirm ui2 = (UipPurchaseConfirm)G.UiMgr.GetUiPage(typeof(UipPurchaseConfirm));
                    if (ui2 != null)
                    {
                        if (!ui2.IsVisible())
                            ui2.SetupDialog(calldlg);
                    }
                }
            }
            else if (HotBloodRacing.Instance().mPlatformType == HotBloodRacing.EPLATFORM_TYPE.Ngsteam)
            {
                if (ui != null)
                    if (!ui.IsVisible())
                    ui.ShowModal();
                if (mCanTrade)
                {
                    // Ngsteam orders by action number, then SPOperator reports only certain chest
                    // actions.
                    Debug.Log("ORDER_NGSTEAM_UNITY-"+ unit.mAction);
                    SystemCaller.Instance().OrderItem(unit.mAction);
                    SPOperator(val);
                }
            }
            else if (HotBloodRacing.EPLATFORM_TYPE.SelfTest == HotBloodRacing.Instance().mPlatformType)
            {
                if (ui != null)
                    if (!ui.IsVisible())
                    ui.ShowModal();
                // SelfTest feeds a local bill string straight into ProcessBill; its trade part
                // differs from DEFAULT_FAILED_CODE, so IAPPair treats it as valid.
                if (orderCode.mOrdered)
                    ProcessBill(code + "@00000000000000100000");
            }
            else if (HotBloodRacing.EPLATFORM_TYPE.MM == HotBloodRacing.Instance().mPlatformType)
            {
                if (ui != null)
                    if (!ui.IsVisible())
                    ui.ShowModal();
                if (mCanTrade)
                {
                    // MM orders by code alone and records the order type in mLastOperator.
                    SystemCaller.Instance().OrderItem(code);
                    SPOperator(val);
                    mLastOperator = val;
                }
            }
            else
            {
                if (ui != null)
                    if (!ui.IsVisible())
                    ui.ShowModal();
                if (mCanTrade)
                {
                    // Other platforms order with both the code and the row's platform code.
                    SystemCaller.Instance().OrderItem(code, unit.mPlatformCode);
                    SPOperator(val);
                }
            }
        }
    }

    public virtual void OrderAllQueue()
    {
        // Only TEL and TEL_TEST order here, sending every queued code including ones already sent;
        // the queue itself is not changed.
        if (HotBloodRacing.Instance().mPlatformType == HotBloodRacing.EPLATFORM_TYPE.TEL || HotBloodRacing.Instance().mPlatformType == HotBloodRacing.EPLATFORM_TYPE.TEL_TEST)
        {
            string tmp = null;
            for (int i = 0; i < mListTargetIAPCode.Count; i++)
            {
                tmp = mListTargetIAPCode[i].mTargetCode;
                IAPCodeUnit unit = GetIAPUnit(tmp);
                if (unit == null)
                    DebugLog.Error("Missing Code-" + tmp);
                else
                {
                    if (HotBloodRacing.Instance().mPlatformType == HotBloodRacing.EPLATFORM_TYPE.TEL)
                        SystemCaller.Instance().OrderItem(tmp, unit.mPlatformCode);
                    else if (HotBloodRacing.Instance().mPlatformType == HotBloodRacing.EPLATFORM_TYPE.TEL_TEST)
                        SystemCaller.Instance().OrderItem(tmp, unit.mPlatformCode);
                    SPOperator(unit.mAction);
                }
            }
        }
    }

    public virtual void ShowPrivilege()
    {
        CallSysDialog calldlg = new CallSysDialog();
        // When WalletManager reports that a first purchase is still possible, a different title is
        // used and message 1045 is appended to the text.
        calldlg.mTitle = WalletManager.Instance().CanFristPurchase() ? GameMessageManager.Instance().GetString(1042) : GameMessageManager.Instance().GetString(1043);
        calldlg.mText = GameMessageManager.Instance().GetString(1044);
        if (WalletManager.Instance().CanFristPurchase())
            calldlg.mText += GameMessageManager.Instance().GetString(1045);
        calldlg.mOKText = GameMessageManager.Instance().GetString(1020);
        UipPrivilege ui = (UipPrivilege)G.UiMgr.GetUiPage(typeof(UipPrivilege));
        if (ui != null)
            if (!ui.IsVisible())
            ui.SetupDialog(calldlg);
    }

    public virtual void ProcessBill(string str)
    {
        if (string.IsNullOrEmpty(str))
            return;
        IAPPair pair = new IAPPair(str);
        // A failed bill removes its sent entry and hides the purchase page once no orders remain;
        // a valid bill is queued and processed at once.
        if (!pair.IsVaild())
        {
            ClearCode(pair.mOrderId);
            UipPurchase ui = (UipPurchase)G.UiMgr.GetUiPage(typeof(UipPurchase));
            if (mListTargetIAPCode.Count == 0)
                if (ui != null)
                    if (ui.IsVisible())
                    ui.Hide();
        }
        else
        {
            mListIAPResult.Add(pair);
            Process_BillResult();
        }
    }

    public virtual void Process_BillResult()
    {
        UipPurchase ui = (UipPurchase)G.UiMgr.GetUiPage(typeof(UipPurchase));
        if (mListIAPResult.Count == 0)
        {
            if (ui != null)
                if (ui.IsVisible())
                ui.Hide();
        }
        else
        {
            // Handles the head of the queue, removes it and its sent entry, then recurses while
            // results remain, so one call drains the whole queue; an empty queue only hides the
            // page.
            IAPPair item = mListIAPResult[0];
            if (item.IsVaild())
                Process_BillResult(item.mOrderId);
            mListIAPResult.RemoveAt(0);
            ClearCode(item.mOrderId);
            if (mListIAPResult.Count > 0)
                Process_BillResult();
            if (mListTargetIAPCode.Count == 0)
                if (ui != null)
                    if (ui.IsVisible())
                    ui.Hide();
        }
    }

    private void Process_BillResult(string str)
    {
        if (string.IsNullOrEmpty(str))
            return;
        // The reward is granted only for a code that has a sent entry and a table row; otherwise
        // the entry is dropped and nothing is recorded.
        if (!IsOrderedCode(str))
        {
            Debug.LogError("Error Bill");
            ClearCode(str);
            return;
        }
        IAPCodeUnit unit = GetIAPUnit(str);
        if (unit == null)
        {
            Debug.LogError("Error Bill");
            ClearCode(str);
            return;
        }
        int action = unit.mAction;
        // Each action branch grants its reward and adds unit.mVal to the stored purchase total.
        if (action == 28601)
        {
            GarageManager.Instance().HandleUpgradeCarLevel(GarageManager.Instance().GetSelectedCarId());
            UpdatePurchaseMoney(unit.mVal);
        }
        else if (action == 28602)
        {
            // Unlocks all careers and maps, adds 50000 money, shows a toast and saves the unlock
            // flag so it survives restarts.
            CareerManager.Instance().UnLockAllCareer();
            QuickMatchManager.Instance().UnlockAllMap();
            WalletManager.Instance().MoneyAddition(50000);
            RemindUnlockAllMap();
            mUnlockAllMap = 1;
            PlayerSettingsManager.Instance().SetByte(UNLOCK_ALL_MAP, 1);
            PlayerSettingsManager.Instance().Save();
            UpdatePurchaseMoney(unit.mVal);
        }
        else if (action == 38603)
        {
            WalletManager.Instance().PurchaseMoneyAddition(unit.mGetCoin);
            PlayerInfoManager.Instance().InGamePurchaseResult();
            UpdatePurchaseMoney(unit.mVal);
        }
        else if (action == 38604)
        {
            WalletManager.Instance().PurchaseMoneyAddition(unit.mGetCoin);
            UpdatePurchaseMoney(unit.mVal);
        }
        else if (action == 38605)
        {
            WalletManager.Instance().PurchaseMoneyAddition(unit.mGetCoin);
            UpdatePurchaseMoney(unit.mVal);
        }
        else if (action == 38606)
        {
            WalletManager.Instance().PurchaseMoneyAddition(unit.mGetCoin);
            UpdatePurchaseMoney(unit.mVal);
        }
        else if (action == 38607)
        {
            WalletManager.Instance().PurchaseMoneyAddition(unit.mGetCoin);
            UpdatePurchaseMoney(unit.mVal);
        }
        else if (action == 38608)
        {
            WalletManager.Instance().PurchaseMoneyAddition(unit.mGetCoin);
            UpdatePurchaseMoney(unit.mVal);
        }
        else if (action == 38609)
        {
            PlayerInfoManager.Instance().PurchaseSpringBag();
            CheatManager.Instance().UploadChestBag(38609);
            UpdatePurchaseMoney(unit.mVal);
        }
        else if (action == 38610)
        {
            PlayerInfoManager.Instance().PurchaseSpringBag();
            CheatManager.Instance().UploadChestBag(38610);
            UpdatePurchaseMoney(unit.mVal);
        }
        else if (action == 38611)
        {
            PlayerInfoManager.Instance().PurchaseItemBag();
            CheatManager.Instance().UploadChestBag(38611);
            UpdatePurchaseMoney(unit.mVal);
        }
        else if (action == 38612)
        {
            PlayerInfoManager.Instance().HighCarFreshGift();
            CheatManager.Instance().UploadChestBag(38612);
            UpdatePurchaseMoney(unit.mVal);
        }
        else
            Debug.Log("Billing Error");
        // This also runs for an action that matches no branch: the bill is batched for upload and
        // trading closes until Update's cool-down ends.
        mBillInfoList.Add(new UploadBillInfo((uint)unit.mAction, (uint)unit.mVal));
        PlayerInfoManager.Instance().UpdateTotalTime();
        mLastProcessBillTime = Time.realtimeSinceStartup;
        mCanTrade = false;
        mLastOperator = 0;
    }

    public virtual void Update()
    {
        if (mCanTrade == false)
        {
            // Reopens trading once more than TRADE_BETWEEN_TIME real seconds have passed; a bill
            // at 100.0 s allows trading after 116.0 s. The first unsent entry is then removed and
            // passed to OrderItem, which queues it again.
            mCanTrade = Time.realtimeSinceStartup - mLastProcessBillTime > TRADE_BETWEEN_TIME;
            if (mCanTrade && IsVaildCode())
            {
                IAPOrderCode orderCode = GetNotOrder();
                if (orderCode == null)
                    return;

                OrderItem(orderCode.mTargetCode, orderCode.mOrderType);
            }
        }

        if (mBillInfoList.Count > 0)
        {
            // Adds Time.fixedDeltaTime on each call rather than real elapsed time; with Unity's
            // default 0.02 s step, 100 calls reach the 2 s interval.
            mUploadTimePass += Time.fixedDeltaTime;
            if (mUploadTimePass >= mUploadInterval)
            {
                for (int i = 0; i < mBillInfoList.Count; i++)
                    CheatManager.Instance().UploadIAPCode(mBillInfoList[i].iapAction, mBillInfoList[i].moneyCount);
                mBillInfoList.Clear();
                mUploadTimePass = 0;
            }
        }
        else
            mUploadTimePass = 0;
    }

    private void LoadTable()
    {
        // Chooses the table by platform, defaulting to CONFIG_PATH; an unreadable file leaves the
        // dictionary empty.
        string key = CONFIG_PATH;
        if (HotBloodRacing.Instance().mPlatformType == HotBloodRacing.EPLATFORM_TYPE.TEL_OTHER)
            key = CONFIG_PATH_2;
        else if (HotBloodRacing.Instance().mPlatformType == HotBloodRacing.EPLATFORM_TYPE.MM)
            key = CONFIG_PATH_3;
        Csv csv = new Csv(key);
        if (!csv.CanRead())
            return;
        while (csv.CanRead())
        {
            // Seven columns are read in fixed order, and only the first row for each action is
            // kept, so later duplicate actions are ignored.
            string code = csv.ReadString();
            string platform = csv.ReadString();
            int action = csv.ReadInt();
            string value = csv.ReadString();
            string desc = csv.ReadString();
            int val = csv.ReadInt();
            int getCoin = csv.ReadInt();
            if (!mDictIAPCode.ContainsKey(action))
            {
                IAPCodeUnit iap = new IAPCodeUnit();
                iap.mCode = code;
                iap.mPlatformCode = platform;
                iap.mAction = action;
                iap.mValue = value;
                iap.mDesc = desc;
                iap.mVal = val;
                iap.mGetCoin = getCoin;
                mDictIAPCode.Add(action, iap);
            }
            csv.NextLine();
        }
        csv.Close();
        csv = null;
    }

    private void SPOperator(int val)
    {
        // Only 38610, 38611 and 38612 reach OrderChestBag; every other value returns.
        switch(val)
        {
        case 38610:
        case 38611:
        case 38612:
            break;
        default:
            return;

        }

        CheatManager.Instance().OrderChestBag(val);
    }

    private void BeginNotify()
    {
        mLockNotify = true;
    }

    private void EndNotify()
    {
        // Must follow BeginNotify: it clears the lock and applies the removals deferred in the
        // meantime.
        mLockNotify = false;
        if (mPendingDelList.Count > 0)
        {
            for (int i = 0; i < mPendingDelList.Count; i++)
                if (mNotifyList.Contains(mPendingDelList[i]))
                    mNotifyList.Remove(mPendingDelList[i]);
            mPendingDelList.Clear();
        }
    }

    private void RemindUnlockAllMap()
    {
        SystemCaller.Instance().CreateToast(GameMessageManager.Instance().GetString(1046));
    }

    private int TranslateValue(int val)
    {
        // Maps 38613 to 38603 for code lookup and leaves other values unchanged.
        switch (val)
        {
            case 38613:
            return 38603;
            default:
            return val;
        }
    }

    public virtual void Main()
    {
    }
}
