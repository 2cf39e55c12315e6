/*
 * Passes dialogs, toasts, URLs and orders on to Device and the engine, and routes the answers
 * back. It keeps the dialog last shown, so OnDialogOK or OnDialogCancel runs that dialog's
 * callback with its mObject, and it hands each bill answer to the purchase manager.
 */
using UnityEngine;

/// <summary>
/// Text and callbacks of one dialog; a null callback makes that tap only close it.
/// </summary>
[System.Serializable]
public class CallSysDialog
{
    public string mTitle;
    public string mText;
    public string mOKText;
    public string mCancelText;
    public object mObject;
    public System.Action<object> mOKCallBack;
    public System.Action<object> mCancelCallBack;
}

// The bridge to the phone's native side: dialogs, toasts and the carriers' billing.
public class SystemCaller
{
    private static SystemCaller mInstance;
    /// <summary>
    /// Only one dialog is pending; showing another replaces it, so the earlier one's callbacks can
    /// no longer be reached.
    /// </summary>
    private CallSysDialog mDialog;

    public static SystemCaller Instance()
    {
        if (mInstance == null)
            mInstance = new SystemCaller();
        return mInstance;
    }

    public virtual void CreateLoadingDialog()
    {
        Device.Show("loading...");
    }

    public virtual void CancelLoadingDialog()
    {
        Device.Show("loading closed");
    }

    public virtual void CreateAlertDialog(CallSysDialog dlg)
    {
        mDialog = dlg;
        Device.Show(dlg.mTitle + ": " + dlg.mText + " [" + dlg.mOKText + "]");
    }

    public virtual void CreateSysDialog(CallSysDialog dlg)
    {
        mDialog = dlg;
        Device.Show(dlg.mTitle + ": " + dlg.mText + " [" + dlg.mOKText + "] [" + dlg.mCancelText + "]");
    }

    public virtual void CreateToast(string text)
    {
        Device.Show(text);
    }

    public virtual void OpenWebSite(string url)
    {
        Application.OpenURL(url);
    }

    public virtual void OrderItem(int action)
    {
        // The purchase manager turns the action id into the platform's order code.
        OrderItem(PurchaseManager.Instance().GetOrderCode(action));
    }

    public virtual void OrderItem(string code)
    {
        Device.Order(code, OnBillResult);
    }

    public virtual void OrderItem(string code, string platformCode)
    {
        Device.Order(code, OnBillResult);
    }

    // The native side's answers: the player's taps on the shown dialog, and the bill.
    public virtual void OnDialogOK()
    {
        // Cleared before the callback runs, so a callback that shows a new dialog keeps it
        // pending, and a repeated tap does nothing.
        CallSysDialog dlg = mDialog;
        mDialog = null;
        if (dlg != null && dlg.mOKCallBack != null)
            dlg.mOKCallBack(dlg.mObject);
    }

    public virtual void OnDialogCancel()
    {
        CallSysDialog dlg = mDialog;
        mDialog = null;
        if (dlg != null && dlg.mCancelCallBack != null)
            dlg.mCancelCallBack(dlg.mObject);
    }

    public virtual void OnBillResult(string str)
    {
        PurchaseManager.Instance().ProcessBill(str);
    }
}
