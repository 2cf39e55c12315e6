/*
 * Keeps one page object per page type, made on first request through its parameterless
 * constructor, so all callers of GetUiPage share a type's visibility and dialog. A page only
 * tracks whether it is shown and logs its type and dialog text.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UiManager
{
    private Dictionary<Type, UiPage> mPages = new Dictionary<Type, UiPage>();

    public virtual UiPage GetUiPage(Type type)
    {
        if (!mPages.ContainsKey(type))
            mPages.Add(type, (UiPage)Activator.CreateInstance(type));
        return mPages[type];
    }
}

public class UiPage
{
    public CallSysDialog mDialog;
    private bool mVisible;

    public virtual bool IsVisible()
    {
        return mVisible;
    }

    public virtual void ShowModal()
    {
        mVisible = true;
        Debug.Log("[" + GetType().Name + "]" + (mDialog == null ? "" : " " + mDialog.mTitle + ": " + mDialog.mText));
    }

    public virtual void Hide()
    {
        mVisible = false;
    }

    public virtual void SetupDialog(CallSysDialog dlg)
    {
        mDialog = dlg;
        ShowModal();
    }

    public virtual void OnOKClick()
    {
        Hide();
    }
}

// Waiting for the bill.
public class UipPurchase : UiPage
{
}

public class UipPrivilege : UiPage
{
}

public class UipPurchaseConfirm : UiPage
{
    public override void OnOKClick()
    {
        base.OnOKClick();
        // Hides the page, then has the purchase manager order everything it queued.
        PurchaseManager.Instance().OrderAllQueue();
    }
}
