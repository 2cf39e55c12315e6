/*
 * Entry object of the game: Awake stores itself as the instance and creates the shared network and
 * UI managers in G, Start asks the login manager to connect, and each Update runs the purchase
 * manager. Anything that goes through G needs Awake to have run first.
 */
using UnityEngine;

public class HotBloodRacing : MonoBehaviour
{
    public enum EPLATFORM_TYPE
    {
        TEL,
        TEL_TEST,
        TEL_OTHER,
        MM,
        Ngsteam,
        SelfTest
    }

    private static HotBloodRacing mInstance;
    public EPLATFORM_TYPE mPlatformType;

    public static HotBloodRacing Instance()
    {
        return mInstance;
    }

    public virtual void Awake()
    {
        mInstance = this;
        G.NetworkMgr = new NetworkManager();
        G.UiMgr = new UiManager();
    }

    public virtual void Start()
    {
        LoginManager.Instance().ConnectServer(null);
    }

    public virtual void Update()
    {
        PurchaseManager.Instance().Update();
    }
}

public static class G
{
    public static NetworkManager NetworkMgr;
    public static UiManager UiMgr;
}
