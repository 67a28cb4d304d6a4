/*
 * Sends protobuf messages through the Firebase client, passes each reply to a handler picked by
 * message ID, and then passes it to the caller's callback. On top of this it runs the session
 * check used before most requests, the full data load that merges server and local progress, and
 * social account linking. It also runs the Android in-app purchase chain: purchase, consume,
 * receipt check, local grant and the CashBuy packet. Static flags let a restore pass over
 * unconsumed purchases reuse that chain while holding back its per-item popups. Awake must run
 * first, because dispatch needs the ProtocolManager and the handler table it builds.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using c2s;
using s2c;
using ProtoBuf;

using IgaworksUnityAOS;

public class NetworkManager : XCSingletonSeamless<NetworkManager>
{
    public const int HEADER_LENGTH = 8;
    /// <summary>
    /// Sent as the "free" field of the receipt verification form.
    /// </summary>
    public static string FREE_GAME = "0";
    public static string CHARGE_GAME = "1";

    public string m_serverURL;

    private ProtocolManager m_protocolManager;
    private FirebaseManager m_firebaseManager;

    public int CONNECTION_TIMEOUT = 1;

    /// <summary>
    /// Persisted connection preference: Awake restores it from PlayerPrefs, and Connect and
    /// Disconnect write it back. SendToServer does not read it; it checks the Firebase login
    /// instead.
    /// </summary>
    public bool IsConnected = false;

    public delegate void PacketHandler(IExtensible message);

    /// <summary>
    /// Maps protocol message IDs from ProtocolManager to reply handlers. InitHandler fills it once,
    /// and Dictionary.Add throws if two registered types share an ID.
    /// </summary>
    private Dictionary<uint, PacketHandler> ID_HANDLER_TABLE = new Dictionary<uint, PacketHandler>();

    public ProtocolManager ProtocolManager
    {
        get { return m_protocolManager; }
    }

    public NetworkManager()
    {
    }

    protected override void Awake()
    {
        base.Awake();

        // Must exist before InitHandler, because AddPacketHandler gets each type's message ID
        // through it.
        m_protocolManager = new ProtocolManager();
        m_firebaseManager = XCSingleton<FirebaseManager>.instance;

        InitHandler();

        IsConnected = PlayerPrefsData.IsConnectedToFirebase;
    }

    // 핸들러 등록
    private void AddPacketHandler(System.Type type, PacketHandler handler)
    {
        uint messageID = m_protocolManager.GetMessageID(type);
        ID_HANDLER_TABLE.Add(messageID, handler);
    }

    // send/receive packet
    public void SendPacket(IExtensible message, System.Action<bool, IExtensible> postAction = null, bool handleErrorInPostAction = false)
    {
        // Runs as a coroutine on this MonoBehaviour, so the reply may arrive on a later frame and
        // reaches the caller only through its handler or postAction.
        StartCoroutine(SendToServer(message, postAction, handleErrorInPostAction));
    }

    private IEnumerator SendToServer(IExtensible message, System.Action<bool, IExtensible> postAction = null, bool handleErrorInPostAction = false)
    {
        // Without a Firebase login the message is never sent and the request is reported as
        // failed.
        if (XCSingleton<FirebaseManager>.instance.IsLoggedIn)
        {
            var result = XCSingleton<FirebaseManager>.instance.SendPacket(message);

            // Checks once per frame until the Firebase call reports completion; this loop has no
            // timeout of its own.
            while (!result.IsComplete)
            {
                yield return new WaitForEndOfFrame();
            }
            // The handler registered for the reply type runs before postAction, so callbacks see
            // any state it has already stored, such as the session key set by ReceivedLogin.
            ReceivePacket(result.Result);

            if (postAction != null)
            {
                postAction(true, result.Result);
            }
        }
        else
        {

            if (postAction != null)
            {
                postAction(false, null);
            }

            // A caller that passes handleErrorInPostAction as true deals with the failure itself;
            // otherwise ServerSyncManager is told which message failed.
            if (!handleErrorInPostAction)
            {
                XCSingleton<ServerSyncManager>.instance.PacketErrorOccured(message);
            }
        }
    }

    // connect/disconnect
    public void Connect()
    {
        IsConnected = true;
        PlayerPrefsData.IsConnectedToFirebase = IsConnected;
    }

    public void Disconnect()
    {
        IsConnected = false;
        PlayerPrefsData.IsConnectedToFirebase = IsConnected;
    }

    // receive
    private IExtensible ReceivePacket(IExtensible message)
    {
        // The lookup uses the reply's runtime type; a reply with no registered handler is returned
        // unchanged.
        uint messageID = m_protocolManager.GetMessageID(message.GetType());
        if (ID_HANDLER_TABLE.ContainsKey(messageID))
        {
            ID_HANDLER_TABLE[messageID](message);
        }
        return message;
    }

    public delegate void ClosePanel();
    public delegate void SetCurInfo();
    public delegate void RefreshAllPrices();

    /// <summary>
    /// Optional UI hooks for the purchase flow: refreshAllPrices after product details load,
    /// closePanel when billing setup or retrieval fails, and setCurInfo after a purchase is
    /// granted. Each is skipped when null.
    /// </summary>
    public RefreshAllPrices refreshAllPrices = null;
    public ClosePanel closePanel = null;
    public SetCurInfo setCurInfo = null;

    // 상품목록 로드
    public void InitInAppPurchase()
    {
        // Billing starts only when the client is not yet connected. The chain then continues in
        // OnActionBillingSetupFinished, OnRetrieveProductsFinished and OnComsumeAllProducts, with
        // the loading panel open until the last of these closes it.
        if (!AndroidInAppPurchaseManager.Client.IsConnected)
        {
            AndroidInAppPurchaseManager.Client.ActionBillingSetupFinished += OnActionBillingSetupFinished;
            GUIServerLoadingPanel.instance.OpenPanel(GUIServerLoadingPanel.ConnectState.Connecting);
            AndroidInAppPurchaseManager.Client.Connect();
        }
    }

    public void OnActionBillingSetupFinished(BillingResult result)
    {
        // Each billing callback unsubscribes itself first, so it runs once per request.
        AndroidInAppPurchaseManager.Client.ActionBillingSetupFinished -= OnActionBillingSetupFinished;
        if (result.IsSuccess)
        {
            AndroidInAppPurchaseManager.Client.RetrieveProducDetails();
            AndroidInAppPurchaseManager.ActionRetrieveProducsFinished += OnRetrieveProductsFinished;
        }
        else
        {
            GUIServerLoadingPanel.instance.OpenPanel(GUIServerLoadingPanel.ConnectState.Fail);
            if (closePanel != null)
                closePanel.Invoke();
        }
    }

    private void OnRetrieveProductsFinished(BillingResult result)
    {
        AndroidInAppPurchaseManager.ActionRetrieveProducsFinished -= OnRetrieveProductsFinished;
        if (result.IsSuccess)
        {
            if (refreshAllPrices != null)
                refreshAllPrices.Invoke();
            // Once prices are known, purchases still owned in the inventory are consumed and
            // granted.
            StartCoroutine(OnComsumeAllProducts());
        }
        else
        {
            GUIServerLoadingPanel.instance.OpenPanel(GUIServerLoadingPanel.ConnectState.Fail);
            if (closePanel != null)
                closePanel.Invoke();
        }
    }
    
    /// <summary>
    /// Walks the cash shop list and, one product at a time, runs the same consume, verify and grant
    /// chain as a fresh purchase for each product still marked as purchased. The loop waits until
    /// the chain clears the process flag, then reads the result flag, and stops at the first
    /// failure. Example: products A and B are owned, A verifies and B's receipt is rejected, so the
    /// loop ends and the fail message is shown.
    /// </summary>
    private IEnumerator OnComsumeAllProducts()
    {
        bool bisExistedConsumableItems = false;
        foreach (CashShopData data in DataManager.instance.CashShop.GetCashShopDataList())
        {
            if(AndroidInAppPurchaseManager.Client.Inventory.IsProductPurchased(data.PurchaseCode))
            {
                bisExistedConsumableItems = true;
                // The static cache that OnProductConsumed reads to pass the product ID to receipt
                // verification.
                m_cachedShopData = data;
                AndroidInAppPurchaseManager.Client.ActionProductConsumed += OnProductConsumed;
                AndroidInAppPurchaseManager.Client.Consume(data.PurchaseCode);

                // Each outcome of the chain (consume failure, rejected receipt, failed session
                // check, completed grant) clears the process flag; only the failure outcomes also
                // set the result flag to false.
                s_consumeRestoreProcessFlag = true;
                s_consumeRestoreResultFlag = true;
                while(s_consumeRestoreProcessFlag)
                {
                    yield return null;
                }

                if(!s_consumeRestoreResultFlag)
                    break;
            }
        }

        // The summary popup appears only when at least one owned product was found; with none, the
        // loading panel just closes.
        if(bisExistedConsumableItems)
        {
            if(s_consumeRestoreResultFlag)
                GUISystemPanel.instance.Open("ui_common_buy_error_success");
            else
                GUISystemPanel.instance.Open("ui_common_buy_error_fail");
        }

        // The process flag is already false here, because each wait ended only once it had been
        // cleared; resetting the result flag lets a later restore start from a known state.
        s_consumeRestoreResultFlag = false;

        GUIServerLoadingPanel.instance.ClosePanel();
    }

    /// <summary>
    /// Shared by the static billing callbacks and the instance steps for the receipt check and
    /// grant. They are static because OnProductPurchased and OnProductConsumed are static.
    /// </summary>
    public static bool s_consumeRestoreProcessFlag = false;
    public static bool s_consumeRestoreResultFlag = false;
    public static CashShopData m_cachedShopData = null;

    /// <summary>
    /// Opens the loading panel and starts a purchase. The flow continues in OnProductPurchased,
    /// OnProductConsumed, OnCheckReceipt and OnPurchaseComplete.
    /// </summary>
    public void BuyCashShopData(CashShopData shopData)
    {
        GUIServerLoadingPanel.instance.OpenPanel(GUIServerLoadingPanel.ConnectState.Connecting);
        m_cachedShopData = shopData;
        AndroidInAppPurchaseManager.ActionProductPurchased += OnProductPurchased;
        AndroidInAppPurchaseManager.Client.Purchase(shopData.PurchaseCode);
    }

    /// <summary>
    /// Static, so it reaches instance work through the singleton. On success the item is consumed
    /// at once, and the grant waits until that consume succeeds.
    /// </summary>
    private static void OnProductPurchased(BillingResult result)
    {
        AndroidInAppPurchaseManager.ActionProductPurchased -= OnProductPurchased;
        GUIServerLoadingPanel.instance.ClosePanel();
        if (result.IsFailure)
        {
            GUISystemPanel.instance.Open("ui_cash_buy_fail_description", "(" + result.Message + ")");
        }
        else
        {
            AndroidInAppPurchaseManager.ActionProductConsumed += OnProductConsumed;
            AndroidInAppPurchaseManager.Client.Consume(result.Purchase.SKU);
        }
    }

    /// <summary>
    /// Used by both fresh purchases and restores. During a restore a failure only updates the
    /// flags, so the restore loop shows one summary instead of a popup for each item.
    /// </summary>
    private static void OnProductConsumed(BillingResult result)
    {
        AndroidInAppPurchaseManager.ActionProductConsumed -= OnProductConsumed;
        GUIServerLoadingPanel.instance.ClosePanel();
        if (result.IsFailure)
        {

            if(s_consumeRestoreProcessFlag)
            {
                s_consumeRestoreProcessFlag = false;
                s_consumeRestoreResultFlag = false;
            }
            else
                GUISystemPanel.instance.Open("ui_cash_buy_fail_description", "(" + result.Message + ")");
        }
        else
        {
            // purchase.originalJson, Signature
            XCSingleton<NetworkManager>.instance.CheckReceipt(result.Purchase.OriginalJson, result.Purchase.Signature, m_cachedShopData.PurchaseCode);
        }
    }

    public void CheckReceipt(string purchase, string receipt, string pid)
    {
        StartCoroutine(OnCheckReceipt(purchase, receipt, pid));
    }

    /// <summary>
    /// Posts the signed purchase data and the signature to the verification server and accepts only
    /// the exact response text "OK"; any other text counts as a rejection. On success,
    /// OnPurchaseComplete gets the signature as its receipt argument, together with the product ID.
    /// </summary>
    public IEnumerator OnCheckReceipt(string purchase, string receipt, string pid)
    {
        Debug.Log("OnCheckReceipt");
        GUIServerLoadingPanel.instance.OpenPanel(GUIServerLoadingPanel.ConnectState.Connecting);
        WWWForm form = new WWWForm();
        form.AddField("signedData", purchase);
        form.AddField("signature", receipt);
        form.AddField("gameid", "YOUR_GAME_ID");
        form.AddField("free", FREE_GAME);

        WWW www = new WWW("http://receipt.example:8199/VerifyServer/Google201605.aspx", form);
        // Checks once per frame until the request finishes.
        while (!www.isDone)
        {
            yield return null;
        }
        GUIServerLoadingPanel.instance.ClosePanel();
        if (www.text == "OK")
        {
            XCSingleton<NetworkManager>.instance.OnPurchaseComplete(receipt, pid);
        }
        else
        {

            if(s_consumeRestoreProcessFlag)
            {
                s_consumeRestoreProcessFlag = false;
                s_consumeRestoreResultFlag = false;
            }
            else
                GUISystemPanel.instance.Open("ui_cash_buy_fail_description", "(" + www.text + ")");
        }
    }

    /// <summary>
    /// Base64 of the UTF-8 bytes of receipt, written by hand. Each group of three bytes is packed
    /// into a 24-bit integer and split into four 6-bit indexes into the standard alphabet. Missing
    /// bytes in the last group count as zero, and their output slots get the padding byte. Example:
    /// "Man" gives bytes 77, 97, 110, so d is 0x4D616E and the indexes 19, 22, 5, 46 give "TWFu";
    /// "Ma" gives "TWE=".
    /// </summary>
    public string base64ForReceipt(string receipt)
    {
        byte[] bytes = System.Text.Encoding.UTF8.GetBytes(receipt);
        int b64_len = bytes.Length;
        // The output length rounds the input up to whole groups of three: 4 input bytes give ((4 +
        // 2) / 3) * 4 = 8 characters.
        byte[] list = new byte[((b64_len + 2) / 3) * 4];
        byte[] base64Alphabet = System.Text.Encoding.UTF8.GetBytes("ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789+/=");
        for (int i = 0; i < b64_len; i += 3)
        {

            int d = 0;

            for (int j = i; j < i + 3; j++)
            {
                // The shift also runs past the end of the input, which keeps the bytes of a short
                // final group left-aligned in the 24 bits.
                d <<= 8;
                if (j < b64_len)
                    d |= 0xff & (int)bytes[j];
            }

            int p = (i / 3) * 4;
            list[p] = base64Alphabet[(d >> 18) & 0x3f];
            list[p + 1] = base64Alphabet[(d >> 12) & 0x3f];
            // The third and fourth characters are written only when the group has a second or
            // third input byte; otherwise the padding byte goes there.
            list[p + 2] = ((i + 1) < b64_len) ? base64Alphabet[(d >> 6) & 0x3f] : (byte)0x3d;
            list[p + 3] = ((i + 2) < b64_len) ? base64Alphabet[(d >> 0) & 0x3f] : (byte)0x3d;
        }

        return System.Text.Encoding.Default.GetString(list);
    }

    /// <summary>
    /// The major iOS version, parsed from the OS string after the "iPhone OS " prefix is removed;
    /// for example "iPhone OS 9.3" gives 9. float.TryParse sets its out value to 0 when parsing
    /// fails, so a string that does not parse yields 0.
    /// </summary>
    public static float iOSVersion
    {
        get
        {
            float currentVersion = -1;
            string version = SystemInfo.operatingSystem.Replace("iPhone OS ", string.Empty);
            float.TryParse(version.Split('.')[0], out currentVersion);
            return currentVersion;
        }
    }

    /// <summary>
    /// Runs after the receipt is accepted. It refreshes the session, grants the purchase locally
    /// (essence and package rewards), saves locally and to the cloud, closes the loading panel and
    /// reports the result. Only then does it send CashBuy with the default error handling. During a
    /// restore the result goes into the static flags instead of a popup.
    /// </summary>
    public void OnPurchaseComplete(string receipt, string pid)
    {
        XCSingleton<NetworkManager>.instance.CheckAndRefreshSession(delegate(bool success)
        {
            if (!success)
            {
                if (s_consumeRestoreProcessFlag)
                {
                    s_consumeRestoreProcessFlag = false;
                    s_consumeRestoreResultFlag = false;
                }
                ServerErrorOccured();
                return;
            }

            // find product info
            CashShopData shopData = null;
            // Expects pid to match a cash shop entry; if several entries match, the last one is
            // used.
            foreach (CashShopData data in DataManager.instance.CashShop.GetCashShopDataList())
            {
                if (data.PurchaseCode.Equals(pid))
                {
                    shopData = data;
                }
            }

            // send buy packet
            c2s.CashBuy msgCashBuy = new c2s.CashBuy();
            msgCashBuy.session_key = XCSingleton<SessionManager>.instance.SessionKey;
            msgCashBuy.shop_id = shopData.ID;
            msgCashBuy.receipt = receipt;
            // Store type is 0 on Android and 1 on iOS; on any other platform the field keeps its
            // default value.
            if (Application.platform == RuntimePlatform.Android)
                msgCashBuy.store_type = 0;
            else if (Application.platform == RuntimePlatform.IPhonePlayer)
                msgCashBuy.store_type = 1;

            if (success)
            {
                IgaworksUnityPluginAOS.Adbrix.buy(shopData.InternalName);

                // Update data!
                XCSingleton<UserDataManager>.instance.UserData.AddEssence(shopData.Amount);

                // A package also grants every reward row of its package data on top of the essence
                // amount, each one converted through UserDataManager's parameter converters.
                if (shopData.IsPackage)
                {
                    PackageData packageData = DataManager.instance.PackageData.GetPackageData(shopData.InternalName);
                    for (int i = 0; i < packageData.PackageRewards.Length; ++i)
                    {
                        XCSingleton<UserDataManager>.instance.AddReward(packageData.PackageRewards[i].Type, XCSingleton<UserDataManager>.instance.ConvertRewardParam1(packageData.PackageRewards[i].Type, packageData.PackageRewards[i].Param1), XCSingleton<UserDataManager>.instance.ConvertRewardParam2(packageData.PackageRewards[i].Type, packageData.PackageRewards[i].Param2));
                    }
                }

                XCSingleton<UserDataManager>.instance.SaveUserData();
                XCSingleton<UserDataManager>.instance.SaveGameToCloud(Resources.Load<Texture2D>("white_back"));

                if (setCurInfo != null)
                    setCurInfo.Invoke();

                // close loading, open message
                GUIServerLoadingPanel.instance.ClosePanel();

                if (s_consumeRestoreProcessFlag)
                {
                    s_consumeRestoreProcessFlag = false;
                    s_consumeRestoreResultFlag = true;
                }
                else
                    GUISystemPanel.instance.Open("ui_cash_buy_complete_description");

                // send packet
                XCSingleton<NetworkManager>.instance.SendPacket(msgCashBuy);

            }
            else
            {
                // close loading
                ServerErrorOccured();

                // open fail message
                if (s_consumeRestoreProcessFlag)
                {
                    s_consumeRestoreProcessFlag = false;
                    s_consumeRestoreResultFlag = false;
                }
                else
                    GUISystemPanel.instance.Open("ui_cash_buy_fail_description", "(DB_ERROR)");

            }
        });
    }

    private void ServerErrorOccured()
    {
        GUIServerLoadingPanel.instance.OpenPanel(GUIServerLoadingPanel.ConnectState.Fail);
    }

    // relogin
    public bool ErrSessionExpired;
    private System.Action<bool> m_reconnectNetworkCallback = null;
    /// <summary>
    /// While true, ReceivedLoad replaces every local category with server data, whatever the
    /// timestamps.
    /// </summary>
    public static bool IsSessionExpiredLoad = false;
    public bool IsLoadFriendsDone = false;

    /// <summary>
    /// Makes sure a session is usable before a request and reports the result through callback.
    /// Without a Firebase login, a Google user with an access token logs in again and the callback
    /// waits for the login events. A Facebook user has the session key cleared and the callback
    /// stored for those events. Any other user gets true at once. With a login, a Login packet is
    /// sent: error 0 gives true, error 100 sets ErrSessionExpired without calling back, and other
    /// errors or a failed send give false.
    /// </summary>
    public void CheckAndRefreshSession(System.Action<bool> callback)
    {
        if (!XCSingleton<FirebaseManager>.instance.IsLoggedIn)
        {
            // 소셜 가입유저만 firebase에 다시 접속을 시도해보자
            if (XCSingleton<SocialManager>.instance.IsLoggedIn)
            {
                if (XCSingleton<SocialManager>.instance.IsFacebookLoggedIn)
                {
                    XCSingleton<SessionManager>.instance.ClearSessionKey();
                    XCSingleton<FirebaseManager>.instance.loginSuccessEvent += OnReconnectNetwork;
                    XCSingleton<FirebaseManager>.instance.loginFailedEvent += OnReconnectNetworkFailed;
                    // Only one pending reconnect callback is kept; a second call before the login
                    // events fire replaces the first.
                    m_reconnectNetworkCallback = callback;
                }
                else if (XCSingleton<SocialManager>.instance.IsGoogleLoggedIn && !string.IsNullOrEmpty(GoogleSignInManager.instance.AccessToken))
                {
                    XCSingleton<SessionManager>.instance.ClearSessionKey();
                    XCSingleton<FirebaseManager>.instance.loginSuccessEvent += OnReconnectNetwork;
                    XCSingleton<FirebaseManager>.instance.loginFailedEvent += OnReconnectNetworkFailed;
                    m_reconnectNetworkCallback = callback;
                    XCSingleton<FirebaseManager>.instance.LoginWithGoogle(GoogleSignInManager.instance.AccessToken);
                }
                else
                {
                    callback(true);
                }
            }
            else
            {
                callback(true);
            }
        }
        else
        {
            c2s.Login msgLogin = new c2s.Login();
            msgLogin.username = XCSingleton<SessionManager>.instance.AccountName;
            msgLogin.password = XCSingleton<SessionManager>.instance.AccountName;

            SendPacket(msgLogin, delegate(bool success, IExtensible msg)
            {
                if (success)
                {
                    s2c.Login netMsg = msg as s2c.Login;
                    if (netMsg.err == 0)
                    {
                        callback(true);
                    }
                    else if (netMsg.err == 100)
                    {
                        ErrSessionExpired = true;
                        UnityEngine.Debug.Log("Session Expired!");
                    }
                    else
                    {
                        callback(false);
                    }
                }
                else
                {
                    callback(false);
                }
            });
        }
    }

    /// <summary>
    /// Waits until no scene is loading and the server loading panel is not showing. Then it
    /// attaches OnSessionExpired to the panel's OK button and opens the panel in the
    /// session-expired state.
    /// </summary>
    public void Update()
    {
        if (GUILoadingCtrl.IsLoading)
            return;

        if (ErrSessionExpired && !GUIServerLoadingPanel.instance.isActiveAndEnabled)
        {
            GUIServerLoadingPanel.instance.okBtnEvent += OnSessionExpired;
            GUIServerLoadingPanel.instance.OpenPanel(GUIServerLoadingPanel.ConnectState.SessionExpired);
        }
    }

    /// <summary>
    /// Handles the login events for the reconnect in CheckAndRefreshSession. The stored callback is
    /// invoked once and then cleared, so later events only log.
    /// </summary>
    public void OnReconnectNetwork()
    {
        if (m_reconnectNetworkCallback != null)
        {
            m_reconnectNetworkCallback(true);
            m_reconnectNetworkCallback = null;
        }
        UnityEngine.Debug.Log("OnReconnectNetwork");
    }

    /// <summary>
    /// Also reports true, so the caller goes on with its request after a failed reconnect.
    /// </summary>
    public void OnReconnectNetworkFailed(string err)
    {

        if (m_reconnectNetworkCallback != null)
        {
            m_reconnectNetworkCallback(true);
            m_reconnectNetworkCallback = null;
        }
        UnityEngine.Debug.Log("OnReconnectNetworkFailed");
    }

    /// <summary>
    /// Clears the expiry flag first so Update stops reopening the panel. It then drops the session
    /// key, marks the next load as an expiry reload, ends the plugin session and quits the
    /// application.
    /// </summary>
    public void OnSessionExpired()
    {
        ErrSessionExpired = false;

        XCSingleton<SessionManager>.instance.ClearSessionKey();

        IsSessionExpiredLoad = true;
        IgaworksUnityPluginAOS.Common.endSession();
        Application.Quit();
    }

    public void OnSessionExpiredLoadComplete(bool success)
    {
        IsSessionExpiredLoad = false;
        GUILoadingCtrl.LoadLevel("LobbyScene");
    }

    private bool IsSessionExpired()
    {
        // ExpireTime is in ticks, as ReceivedLogin stores it: the current time plus the server's
        // expire seconds.
        return XCSingleton<SessionManager>.instance.ExpireTime < XCSingleton<TimeManager>.instance.CurTime.Ticks;
    }

    public delegate void LoadAllFinishedEvent(bool success);
    public event LoadAllFinishedEvent loadAllFinishedEvent;

    /// <summary>
    /// One-shot: every subscriber is called once and then all are removed, so a second call in the
    /// same load does nothing.
    /// </summary>
    private void LoadAllFinished(bool success)
    {
        if (loadAllFinishedEvent != null)
        {
            loadAllFinishedEvent(success);
        }
        loadAllFinishedEvent = null;
    }

    public void LoadAllFromServer()
    {
        // The load is sent whether or not the session check succeeded. Its handler, ReceivedLoad,
        // merges the data before OnLoad runs.
        CheckAndRefreshSession(delegate(bool success)
        {
            c2s.Load msgLoad = new c2s.Load();
            msgLoad.session_key = XCSingleton<SessionManager>.instance.SessionKey;

            SendPacket(msgLoad, OnLoad);
        });
    }

    private void OnLoad(bool isComplete, IExtensible extensible)
    {
        if (isComplete)
        {
            s2c.Load netMsg = extensible as s2c.Load;
            if (netMsg.err == 0)
            {
                // if fb login done, load friends
                LoadDone();
                // LoadDone may already have finished the load when there are no friends; since
                // LoadAllFinished clears its subscribers, this call then does nothing.
                LoadAllFinished(true);
            }
            else
            {
                // failed
                LoadAllFinished(false);
            }
        }
        else
        {
            // failed
            LoadAllFinished(false);
        }
    }

    /// <summary>
    /// Only Facebook users fetch a friend list. Everyone else goes straight to
    /// LoadSocialFriendDone, which finishes at once when the list is empty.
    /// </summary>
    private void LoadDone()
    {

        if (XCSingleton<SocialManager>.instance.IsFacebookLoggedIn)
        {  // 페이스북 유저만 친구목록 받아오면 된다. (구굴 친구? 당장은 없다)
            LoadSocialFriends();
        }
        else
        {
            LoadSocialFriendDone();
        }
    }

    /// <summary>
    /// The same handler is subscribed to both success and failure, so the friend step goes on
    /// either way with whatever list SocialManager holds.
    /// </summary>
    public void LoadSocialFriends()
    {
        XCSingleton<SocialManager>.instance.LoadMyInfo();
        XCSingleton<SocialManager>.instance.loadFriendFailedEvent += LoadSocialFriendDone;
        XCSingleton<SocialManager>.instance.loadFriendSuccessEvent += LoadSocialFriendDone;
        XCSingleton<SocialManager>.instance.LoadFriendList();
    }

    /// <summary>
    /// With friends, all their user IDs go out in one LoadFriends packet. ReceivedLoadFriends
    /// stores the reply, and the callback then asks for app requests whatever the outcome.
    /// Completion of the load is reported by OnLoad, not here.
    /// </summary>
    private void LoadSocialFriendDone()
    {
        if (XCSingleton<SocialManager>.instance.FriendList.Count == 0)
        {
            LoadAllFinished(true);
        }
        else
        {
            c2s.LoadFriends msgLoadFriends = new c2s.LoadFriends();
            msgLoadFriends.session_key = XCSingleton<SessionManager>.instance.SessionKey;

            foreach (SocialManager.SocialFriend friend in XCSingleton<SocialManager>.instance.FriendList)
            {
                msgLoadFriends.friend_usernames.Add(friend.UserID);
            }

            SendPacket(msgLoadFriends, delegate(bool loadSuccess, IExtensible message)
            {
                XCSingleton<SocialManager>.instance.getAppRequestFinishEvent += LoadAppRequestFinished;
                XCSingleton<SocialManager>.instance.LoadAppRequest();
            });
        }
    }

    private void LoadAppRequestFinished(bool success, string error)
    {
    }

    public delegate void SocialConnectFinishedEvent(bool success, int state, string error);
    public event SocialConnectFinishedEvent connectFinishedEvent;

    /// <summary>
    /// Adds the callback to connectFinishedEvent, which is invoked once with the result and then
    /// cleared.
    /// </summary>
    public void ConnectSocial(SocialConnectFinishedEvent callback)
    {
        connectFinishedEvent += callback;
        ConnectSocial();
    }

    public void ConnectSocial()
    {
        // Skips the Facebook login when the user is already logged in.
        if (XCSingleton<SocialManager>.instance.IsFacebookLoggedIn)
            return;

        XCSingleton<SocialManager>.instance.loginFailedEvent += SocialLoginFailed;
        XCSingleton<SocialManager>.instance.loginSuccessEvent += SocialLoginSuccess;

        XCSingleton<SocialManager>.instance.Login();
    }

    public void ConnectSocialGoogle()
    {
        if (XCSingleton<SocialManager>.instance.IsGoogleLoggedIn)
            return;

        XCSingleton<SocialManager>.instance.loginFailedEvent += SocialLoginFailed;
        XCSingleton<SocialManager>.instance.loginSuccessEvent += SocialLoginSuccess;

        XCSingleton<SocialManager>.instance.LoginGoogle();
    }

    /// <summary>
    /// After the social login succeeds, the server is asked to move the current account name to the
    /// social user ID.
    /// </summary>
    private void SocialLoginSuccess()
    {
        SendSocialLoginPacket(XCSingleton<SocialManager>.instance.UserID);
    }

    private void SocialLoginFailed(string error)
    {
        if (connectFinishedEvent != null)
        {
            connectFinishedEvent(false, 0, error);
        }
        connectFinishedEvent = null;
    }

    private void SendSocialLoginPacket(string socialId)
    {
        // As with the load, the packet is sent whatever the session check reports.
        CheckAndRefreshSession(delegate(bool success)
        {
            c2s.SocialLogin msgSocialLogin = new c2s.SocialLogin();
            msgSocialLogin.new_username = socialId;
            msgSocialLogin.old_username = XCSingleton<SessionManager>.instance.AccountName;

            XCSingleton<NetworkManager>.instance.SendPacket(msgSocialLogin, ReceivedSocialLoginPacket);
        });
    }

    /// <summary>
    /// On error 0, state 2 makes the code clear the session key, then clear the local sync data and
    /// save it empty, before the account name is set. Any other failure reports false, state 0 and
    /// a fixed message. The event is cleared after each report.
    /// </summary>
    private void ReceivedSocialLoginPacket(bool success, IExtensible message)
    {
        if (success)
        {
            s2c.SocialLogin netMsg = message as s2c.SocialLogin;
            if (netMsg.err == 0)
            {
                if (netMsg.state == 2) // GUEST to FACEBOOK (switching Account)
                {
                    XCSingleton<SessionManager>.instance.ClearSessionKey();

                    // delete local data
                    XCSingleton<ServerSyncManager>.instance.Clear();
                    XCSingleton<ServerSyncManager>.instance.SaveAll();
                }

                XCSingleton<SessionManager>.instance.SetAccountName(XCSingleton<SocialManager>.instance.UserID);

                if (connectFinishedEvent != null)
                {
                    connectFinishedEvent(true, netMsg.state, null);
                }
                connectFinishedEvent = null;
                return;
            }
        }

        if (connectFinishedEvent != null)
        {
            connectFinishedEvent(false, 0, "SocialLogin Packet Error");
        }
        connectFinishedEvent = null;
    }

    // packet handler
    private void InitHandler()
    {
        // Only these reply types get a handler; any other reply reaches only the caller's
        // postAction.
        AddPacketHandler(typeof(s2c.Login), ReceivedLogin);
        AddPacketHandler(typeof(s2c.Load), ReceivedLoad);
        AddPacketHandler(typeof(s2c.LoadFriends), ReceivedLoadFriends);
        AddPacketHandler(typeof(s2c.StageStart), ReceivedStageStart);
        AddPacketHandler(typeof(s2c.StageClear), ReceivedStageClear);
        AddPacketHandler(typeof(s2c.StageFail), ReceivedStageFail);
        AddPacketHandler(typeof(s2c.BoosterBuy), ReceivedBoosterBuy);
        AddPacketHandler(typeof(s2c.BoosterUse), ReceivedBoosterUse);
        AddPacketHandler(typeof(s2c.RegisterPushId), ReceivedRegisterPushId);
        AddPacketHandler(typeof(s2c.RegisterCountryCode), ReceivedRegisterCountryCode);
    }

    /// <summary>
    /// Only logs on success; errors are ignored.
    /// </summary>
    private void ReceivedRegisterCountryCode(IExtensible msg)
    {
        s2c.RegisterCountryCode netMsg = (msg as s2c.RegisterCountryCode);
        if (netMsg.err == 0)
        {
            Debug.Log("Register Country Code Complete");
        }
    }

    private void ReceivedRegisterPushId(IExtensible msg)
    {
        s2c.RegisterPushId netMsg = (msg as s2c.RegisterPushId);
        if (netMsg.err == 0)
        {
            Debug.Log("Register Push Id Complete");
        }
    }

    /// <summary>
    /// Stores the session key with an expiry of the current time plus the server's expire seconds,
    /// in ticks. Example: expire 3600 gives a key that is valid for one hour from TimeManager's
    /// current time. The key is not stored without a Firebase login.
    /// </summary>
    private void ReceivedLogin(IExtensible msg)
    {
        s2c.Login netMsg = (msg as s2c.Login);
        if (netMsg.err == 0)
        {
            if (XCSingleton<FirebaseManager>.instance.IsLoggedIn)
            {
                System.DateTime expireTime = XCSingleton<TimeManager>.instance.CurTime.AddSeconds(netMsg.session.expire);
                XCSingleton<SessionManager>.instance.SetSession(netMsg.session.session_key, expireTime.Ticks);
            }
        }
    }

    /// <summary>
    /// Merges the server snapshot with local data one category at a time: user info, stages,
    /// boosters and characters. Server data replaces local data when the local save belongs to
    /// another Firebase account, when the load follows a session expiry, or when the local
    /// timestamp is older; otherwise the local category is uploaded to Firebase. Example: same
    /// account and server time 150; a local time of 200 keeps local and uploads it, a local time of
    /// 100 takes the server's data.
    /// </summary>
    private void ReceivedLoad(IExtensible msg)
    {
        s2c.Load netMsg = (msg as s2c.Load);
        bool isLoginUserData = (XCSingleton<FirebaseManager>.instance.FirebaseUserUID == PlayerPrefsData.SaveDataFirebaseAccountID);
        if (netMsg.err == 0)
        {
            // merge datas
            // UserInfo
            if ((isLoginUserData && XCSingleton<UserDataManager>.instance.UserData.LastModifiedTime < netMsg.info_last_modified_time) || !isLoginUserData || IsSessionExpiredLoad)
            {
                XCSingleton<UserDataManager>.instance.UserData.SetInfo(netMsg.info);
            }
            else
            {
                XCSingleton<FirebaseManager>.instance.SaveUserData();
            }

			// Stage
			if (isLoginUserData && XCSingleton<UserDataManager>.instance.StageClearData.LastModifiedTime < netMsg.stage_last_modified_time || !isLoginUserData || IsSessionExpiredLoad)
			{
				// The stage category is cleared before it is rebuilt, so entries the server lacks
				// disappear locally; server IDs are mapped to internal names through the
				// DataManager tables.
				XCSingleton<UserDataManager>.instance.StageClearData.Clear();

				foreach (s2c.StageClearInfo stage in netMsg.stages)
				{
					string strInternalName = DataManager.instance.GameStage.GetInternalName(stage.stage_id);
					XCSingleton<UserDataManager>.instance.StageClearData.AddStageClearInfo(strInternalName, stage.score, stage.star, stage.play_count);
				}

				foreach (s2c.StarBoxInfo starbox in netMsg.starboxes)
				{
					string strInternalName = DataManager.instance.StarBox.GetInternalName(starbox.starbox_id);
					// Star boxes and ports store a flag: a positive received or passed value means
					// true.
					XCSingleton<UserDataManager>.instance.StageClearData.AddStarBoxInfo(strInternalName, starbox.received > 0);
				}

                foreach (s2c.StagePlayInfo stageplay in netMsg.stage_plays)
                {
                    string strInternalName = DataManager.instance.GameStage.GetInternalName(stageplay.stage_id);
                    XCSingleton<UserDataManager>.instance.StageClearData.AddStagePlayInfo(strInternalName, stageplay.play_count);
                }

				foreach (s2c.PortInfo port in netMsg.ports)
				{
					string strInternalName = DataManager.instance.Port.GetInternalName(port.port_id);
					XCSingleton<UserDataManager>.instance.StageClearData.AddPortInfo(strInternalName, 0, port.passed > 0);
				}
			}
			else
			{
				XCSingleton<FirebaseManager>.instance.SaveStageData();
			}

            // Booster
            if ((isLoginUserData && XCSingleton<UserDataManager>.instance.Booster.LastModifiedTime < netMsg.boosters_last_modified_time) || !isLoginUserData || IsSessionExpiredLoad)
            {
                XCSingleton<UserDataManager>.instance.Booster.Clear();
                foreach (s2c.BoosterInfo booster in netMsg.boosters)
                {
                    string strInternalName = DataManager.instance.Booster.GetInternalName(booster.booster_id);
                    XCSingleton<UserDataManager>.instance.Booster.AddBooster(strInternalName, booster.count, booster.last_update_time, false);
                }
            }
            else
            {
                XCSingleton<FirebaseManager>.instance.SaveBoosterData();
            }

            // Character
            if ((isLoginUserData && XCSingleton<UserDataManager>.instance.CharacterCard.LastModifiedTime < netMsg.characters_last_modified_time) || !isLoginUserData || IsSessionExpiredLoad)
            {
                XCSingleton<UserDataManager>.instance.CharacterCard.Clear();
                foreach (s2c.CharacterInfo info in netMsg.characters)
                {
                    string strInternalName = DataManager.instance.Character.GetInternalName(info.char_id);
                    XCSingleton<UserDataManager>.instance.CharacterCard.AddCharacterInfo(strInternalName, info.num, info.level, info.exp);
                }
            }
            else
            {
                XCSingleton<FirebaseManager>.instance.SaveCharacterData();
            }

			// After the merge, it syncs in both directions and then saves every category locally.
			XCSingleton<ServerSyncManager>.instance.SyncClient();
			XCSingleton<ServerSyncManager>.instance.SyncServer();
			XCSingleton<UserDataManager>.instance.SaveAll();
		}
	}

    private void ReceivedLoadFriends(IExtensible msg)
    {
        s2c.LoadFriends netMsg = (msg as s2c.LoadFriends);
        if (netMsg.err == 0)
        {
            XCSingleton<UserDataManager>.instance.Friend.InitFriendData(netMsg.friends);
            // Set only when the reply succeeds.
            IsLoadFriendsDone = true;
        }
    }
    
    /// <summary>
    /// Stage and booster replies all follow one pattern: on success server sync continues; on error
    /// the code is logged and the reply is handed to ServerSyncManager.
    /// </summary>
    private void ReceivedStageStart(IExtensible msg)
    {   
        s2c.StageStart netMsg = (msg as s2c.StageStart);
        if(netMsg.err == 0)
        {
            // syncronize
            XCSingleton<ServerSyncManager>.instance.SyncServer();
        }
        else
        {
            Debug.LogError(netMsg.err);
            XCSingleton<ServerSyncManager>.instance.PacketErrorOccured(netMsg);
        }
    }

    private void ReceivedStageClear(IExtensible msg)
    {
        s2c.StageClear netMsg = (msg as s2c.StageClear);
        if(netMsg.err == 0)
        {
            // syncronize
            XCSingleton<ServerSyncManager>.instance.SyncServer();
        }
        else
        {
            Debug.LogError(netMsg.err);
            XCSingleton<ServerSyncManager>.instance.PacketErrorOccured(netMsg);
        }
    }

    private void ReceivedStageFail(IExtensible msg)
    {   
		s2c.StageFail netMsg = (msg as s2c.StageFail);
        if (netMsg.err == 0)
        {
            // syncronize
            XCSingleton<ServerSyncManager>.instance.SyncServer();
        }
        else
        {
            Debug.LogError(netMsg.err);
            XCSingleton<ServerSyncManager>.instance.PacketErrorOccured(netMsg);
        }
    }

    private void ReceivedBoosterBuy(IExtensible msg)
    {
        s2c.BoosterBuy netMsg = (msg as s2c.BoosterBuy);
        if(netMsg.err == 0)
        {
            // syncronize
            XCSingleton<ServerSyncManager>.instance.SyncServer();
        }
        else
        {
            Debug.LogError(netMsg.err);
            XCSingleton<ServerSyncManager>.instance.PacketErrorOccured(netMsg);
        }
    }

    private void ReceivedBoosterUse(IExtensible msg)
    {
        s2c.BoosterUse netMsg = (msg as s2c.BoosterUse);
        if(netMsg.err == 0)
        {
            XCSingleton<ServerSyncManager>.instance.SyncServer();
        }
        else
        {
            Debug.LogError(netMsg.err);
            XCSingleton<ServerSyncManager>.instance.PacketErrorOccured(netMsg);
        }
    }
}
