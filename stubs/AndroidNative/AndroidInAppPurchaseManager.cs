// Stands in for AndroidInAppPurchaseManager of the Android plug-in: the manager's static events, and its separate
// Client (the store connection), as the scripts use both. See AN_BillingClient for what the store answers.
using System;

public class AndroidInAppPurchaseManager : SA.Common.Pattern.Singleton<AndroidInAppPurchaseManager>
{
    public static event Action<BillingResult> ActionRetrieveProducsFinished;
    public static event Action<BillingResult> ActionProductPurchased;
    public static event Action<BillingResult> ActionProductConsumed;

    // a fresh engine (each test) starts with no subscribers, as a fresh process on the phone
    static AndroidInAppPurchaseManager()
    {
        UnityEngine.Player.ResetStatics += () => { ActionRetrieveProducsFinished = null; ActionProductPurchased = null; ActionProductConsumed = null; };
    }

    private AN_BillingClient m_client;

    public static AN_InAppClient Client
    {
        get
        {
            if (Instance.m_client == null)
                Instance.m_client = new AN_BillingClient(Instance);
            return Instance.m_client;
        }
    }

    internal static void RetrieveProducsFinished(BillingResult result)
    {
        if (ActionRetrieveProducsFinished != null)
            ActionRetrieveProducsFinished(result);
    }

    internal static void ProductPurchased(BillingResult result)
    {
        if (ActionProductPurchased != null)
            ActionProductPurchased(result);
    }

    internal static void ProductConsumed(BillingResult result)
    {
        if (ActionProductConsumed != null)
            ActionProductConsumed(result);
    }
}
