/*
 * Tracks whether the player holds an active store subscription and announces changes through
 * ActiveSubscriptionsChanged and SubActivated. CheckSubscriptions runs two seconds after Start,
 * and again on focus loss after ActivateSub has flagged a purchase; it returns early until the
 * shop manager reports CommerceInited. It first tries the product whose id was saved in ES3. If
 * that gives no SubscriptionInfo, it looks for subscription products with a receipt, builds a
 * server request with the first one's receipt and adopts that product through HandleProductForSub.
 * The outcome lives in _activeSub.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading.Tasks;
using com.telrovex.debug;
using UnityEngine;
using UnityEngine.Purchasing;
using Zenject;

public class SubscriptionManager : MonoBehaviour, ISubscriptionManager
{
    private const string NEED_SHOW_NO_INTERNET_ATTENTION = "subscription_no_internet_Attention_key";
    /// <summary>
    /// ES3 keys for the adopted subscription's expiry text and, despite its name, the next key
    /// stores getProductId(); HandleProductForSub writes both and an expired check clears them.
    /// </summary>
    private const string ACTIVE_SUB_EXPIRED_TIME_KEY = "active_sub_expired_time_key";
    private const string ACTIVE_SUB_TRANS_ID_KEY = "active_sub_transid_key";

    /// <summary>
    /// Raised here only when a check turns the subscription from inactive to active.
    /// </summary>
    public static Action SubActivated;
    public static Action SubscriptionInfoUpdated;

    [Inject]
    private IDebugConsole _console;
    [Inject]
    private ITruckerStats _truckerStats;
    [Inject]
    private IWindowManager _windowManager;
    [Inject]
    private ISubscriptionBonusService _bonusService;
    [Inject]
    private IShopManager _shopManager;

    /// <summary>
    /// Null means no active subscription; IsSubscriptionActive is just this null test.
    /// </summary>
    private SubscriptionInfo _activeSub;
    /// <summary>
    /// Handle to the request built in CheckSubscriptions; RemoveRequest disposes and clears it.
    /// </summary>
    private SimpleGetRequest _request;
    /// <summary>
    /// Set to local time when the request is built, then overwritten with the response's DATE
    /// header or local UTC time by the callbacks.
    /// </summary>
    private DateTime _globalTime;
    /// <summary>
    /// Set by ActivateSub so that the next focus loss re-runs the check once.
    /// </summary>
    private bool _newSubPurchasing = false;

    private void Start()
    {
        DelayedCheckSubs();
    }

    /// <summary>
    /// The delay (on the frame loop) gives the shop time to initialise, since CheckSubscriptions
    /// returns early until CommerceInited is true.
    /// </summary>
    private void DelayedCheckSubs()
    {
        Invoke(nameof(CheckSubscriptions), 2f);
    }

    private void OnApplicationFocus(bool focus)
    {
        // The flag is cleared after the recheck, so later focus changes do nothing until another
        // ActivateSub.
        if (!focus && _newSubPurchasing)
        {
            CheckSubscriptions();
            _newSubPurchasing = false;
        }
    }

    /// <summary>
    /// The saved expiry is text from DateTime.ToString, so it is parsed back with DateTime.Parse;
    /// an unset key counts as not expired.
    /// </summary>
    private static bool IsSubExpiredTimeBehind(DateTime globalTime)
    {
        var expireTime = ES3.Load(ACTIVE_SUB_EXPIRED_TIME_KEY, string.Empty);

        if (string.IsNullOrEmpty(expireTime))
        {
            return false;
        }

        return DateTime.Parse(expireTime) < globalTime;
    }

    public void CheckSubscriptions()
    {
        if (_shopManager == null || !_shopManager.CommerceInited)
            return;

        _console.Log($"Check sub", Color.green);
        // Snapshot taken before the check so the end can tell whether the state flipped.
        var wasActive = IsSubscriptionActive();

        var controller = _shopManager.Controller;
        // The subscription found active before is checked first; a null result starts the
        // receipt-based search below.
        _activeSub = GetAnyActiveSubInfo(controller.products.WithID(ES3.Load(ACTIVE_SUB_TRANS_ID_KEY, string.Empty)));

        if (_activeSub == null)
        {
            // if user doesnt have any active subscription
            // check for existing subs
            var subs = controller.products.all;
            _console.Log($"Check active subs, subs amount - {subs.Length}", Color.grey);

            foreach (var product in subs)
            {
                _console.Log($"Product {product.definition.storeSpecificId} isSubscription - {product.definition.type == ProductType.Subscription}", Color.grey);
            }
            // Keeps only subscription-type products, then only those with a receipt; if none
            // remain, _activeSub stays null.
            subs = Array.FindAll(subs, o => o.definition.type == ProductType.Subscription);
            _console.Log($"Check active subs after FindAll, subs amount - {subs.Length}", Color.grey);
            subs = Array.FindAll(subs, o => o.hasReceipt);
            _console.Log($"Check active subs after hasReceipt, subs amount - {subs.Length}", Color.grey);

            if (subs.Length > 0)
            {
                _console.Log($"Found not active subs, trying to find active", Color.grey);
                // try to find active
                var url = ZPlayerInfo.data.baseURL + "/tapi.subscriptions.request";

                // The X-User-Id header and the JSON data field carry the player id, app id,
                // country, locale and the first receipted subscription's receipt.
                var form = new WWWForm();
                form.headers["X-User-Id"] = ZPlayerInfo.data.serverId;

                Dictionary<string, object> dict = new Dictionary<string, object>();
                dict.Add("appId", Application.identifier);
                dict.Add("playerId", ZPlayerInfo.data.serverId);
                dict.Add("country", LanguageManager.country);
                dict.Add("locale", LanguageManager.language);
                dict.Add("receipt", subs[0].receipt);

                // Local time is used until a response callback overwrites it with UTC.
                _globalTime = DateTime.Now;
                _console.Log($"success on checking local time", Color.green);

                _console.Log($"Check product delegate - {subs[0].definition.id}", Color.grey);

                form.AddField("data", MiniJSON.Json.Serialize(dict));

                // The success and failure callbacks only update _globalTime; neither touches
                // _activeSub.
                _request = SimpleGetRequest.Create(url, form, OnRequestSuccessWithHeaders, OnRequestFailed);

                // Stats receive the product one frame later through the coroutine, while
                // HandleProductForSub adopts it at once, so _activeSub is set within this call.
                StartCoroutine(DelayedSendingStats(subs[0]));
                HandleProductForSub(subs[0]);
            }
        }
        else
        {
            _console.Log($"Active sub found, '{_activeSub.getProductId()}'", Color.grey);

            // update activeSub by active product id and check for expired
            bool expired = default;

            // The stored sub is looked up again in the controller: a product with no receipt means
            // expired, while a product that is missing is only logged and not treated as expired.
            var productIdKey = _activeSub.getProductId();
            var product = controller.products.WithID(productIdKey);
            if (product != null)
            {
                expired = product.receipt == null;
            }
            else
            {
                _console.Log($"Active sub product not found in controller", Color.grey);
            }

            if (expired)
            {
                _console.Log($"Active sub found is expired", Color.grey);
                // we have only one active sub (to be checked)
                ES3.Save(ACTIVE_SUB_TRANS_ID_KEY, string.Empty);
                ES3.Save(ACTIVE_SUB_EXPIRED_TIME_KEY, string.Empty);
                ES3.Save(SubscriptionConsts.NEED_SHOW_SUBS_SCREEN_KEY, false);
            }
            else
            {
                _console.Log($"Active sub found not expired, pair - {productIdKey}", Color.grey);
                if (controller.products.WithID(productIdKey) != null)
                {
                    _console.Log($"Active sub magic bag found", Color.grey);
                    // Counts as available when the receipt's nested JSON holds a purchaseToken,
                    // which is also passed to the stats service.
                    bool isAvailableSubscription = CheckIfProductIsAvailableForSubscriptionManager(controller.products.WithID(productIdKey).receipt);
                    if (isAvailableSubscription)
                    {
                        // The product goes to stats only when LanraVelController.SubIsActive also
                        // holds.
                        if (LanraVelController.SubIsActive)
                        {
                            _console.Log($"LanraVelController.SubIsActive", Color.grey);
                            _truckerStats?.SetProductForTransactions(product);
                        }
                        _console.Log($"isAvailableSubscription = true", Color.grey);
                    }
                    else
                    {
                        _console.Log($"isAvailableSubscription = false", Color.grey);
                    }
                    ES3.Save(SubscriptionConsts.NEED_SHOW_SUBS_SCREEN_KEY, false);
                }
                else
                {
                    _console.Log($"Active sub magic bag not found", Color.grey);
                }

                PrintInfo(_activeSub);
                // The product id is also kept in PlayerPrefs under ActiveSub, apart from the ES3
                // keys.
                PlayerPrefs.SetString("ActiveSub", _activeSub.getProductId());
            }
        }

        // Events fire only on a flip: null before and set after gives ActivateBonuses,
        // ActiveSubscriptionsChanged(true), then SubActivated, while a drop raises only
        // ActiveSubscriptionsChanged(false).
        if (wasActive != IsSubscriptionActive())
        {
            // A new subscription's bonus is paid before the change is shown.
            if (IsSubscriptionActive()) _bonusService.ActivateBonuses();
            ActiveSubscriptionsChanged?.Invoke(IsSubscriptionActive());
            if (IsSubscriptionActive()) SubActivated?.Invoke();
        }
    }

    private void OnRequestSuccessWithHeaders(Dictionary<string, string> headers)
    {
        foreach (var header in headers)
            _console.Log(string.Format("SubscriptionManager - {0} = {1}", header.Key, header.Value), Color.red);

        DateTime time;

        // The server time is read under the header key DATE; a value that does not parse falls
        // back to local UTC time.
        if (DateTime.TryParse(headers["DATE"], out time))
        {
            _globalTime = time.ToUniversalTime();
        }
        else
        {
            _globalTime = DateTime.Now.ToUniversalTime();
        }
    }

    private void OnRequestFailed()
    {
        _console.Log("SubscriptionManager - time request failed.", Color.yellow);

        _globalTime = DateTime.Now.ToUniversalTime();
    }

    private void ShowAttentionWindow()
    {
        _windowManager?.Show<SubsNoInternetAttentionWindow>();
    }

    private void RemoveRequest()
    {
        _request?.Dispose();
        _request = null;
    }

    #region Implementation of ISubscriptionManager

    public event Action<bool> ActiveSubscriptionsChanged;

    public event Action<Evt> Triggered;

    /// <summary>
    /// Raises Triggered for the current subscribers, and does nothing when there are none.
    /// </summary>
    public void Trigger(Evt evt) => Triggered?.Invoke(evt);

    public bool IsSubscriptionActive()
    {
        return _activeSub != null;
    }
    /// <summary>
    /// Only marks a purchase as pending; the actual check happens on the next focus loss.
    /// </summary>
    public void ActivateSub(Product product)
    {
        _newSubPurchasing = true;
    }
    #endregion

    /// <summary>
    /// Returns info only when LanraVelController.IsNeedToUsePurchase accepts the product, which may
    /// be null when the saved id matches no product.
    /// </summary>
    private SubscriptionInfo GetAnyActiveSubInfo(Product product = null)
    {
        _console.Log($"GetAnyActiveSubInfo {(product == null ? "product = null" : $"product id = {product.definition.id}")}", Color.grey);
        if (LanraVelController.IsNeedToUsePurchase(product))
        {
            _console.Log($"IsProductASub", Color.grey);
            return GetSubscriptionInfo(product);
        }

        _console.Log($"IsProductASub fail", Color.grey);
        return null;
    }

    /// <summary>
    /// Adopting a product saves its id and expiry in ES3, clears the subs-screen flag and sets
    /// _activeSub; a rejected product leaves all state unchanged.
    /// </summary>
    private void HandleProductForSub(Product item)
    {
        var info = GetAnyActiveSubInfo(item);
        if (info != null)
        {
            ES3.Save(ACTIVE_SUB_TRANS_ID_KEY, info.getProductId());
            ES3.Save(ACTIVE_SUB_EXPIRED_TIME_KEY, info.getExpireDate().ToString());
            ES3.Save(SubscriptionConsts.NEED_SHOW_SUBS_SCREEN_KEY, false);

            _activeSub = info;
            PrintInfo(info);
        }
        else
        {
            _console.Log($"Subscription info is null", Color.grey);
            _console.Log($"item - {item.definition.id}");
        }
    }

    private IEnumerator DelayedSendingStats(Product prod)
    {
        // Waits one frame before passing the product to the stats service.
        yield return null;

        _truckerStats?.SetProductForTransactions(prod);
    }

    private void PrintInfo(SubscriptionInfo info)
    {
        var message = $"Subscription check" +
            $"\nis cancelled: {info.isCancelled()}" +
            $"\nis expired: {info.isExpired()}" +
            $"\nis auto renewing: {info.isAutoRenewing()}" +
            $"\nis free trail: {info.isFreeTrial()}" +
            $"\nis renewal: {info.isSubscribed()}" +

            $"\ngetProductId: {info.getProductId()}" +

            $"\ngetPurchaseDate: {info.getPurchaseDate()}" +
            $"\ngetExpireDate: {info.getExpireDate()}" +
            $"\ngetSubscriptionPeriod: {info.getSubscriptionPeriod()}" +
            $"\ngetCancelDate: {info.getCancelDate()}";

        _console.Log(message, Color.green);
    }

    /// <summary>
    /// Both receipt and transactionID must be present, otherwise no info is produced.
    /// </summary>
    private SubscriptionInfo GetSubscriptionInfo(Product item)
    {
        if (item.receipt == null)
        {
            _console.Log("SubscriptionManager: the product should have a valid receipt");
            return null;
        }
        if (item.transactionID == null)
        {
            _console.Log("SubscriptionManager: the product should have a valid transactionID");
            return null;
        }

        // Intro-price JSON is looked up by store-specific id and is null when absent; the fully
        // qualified Unity SubscriptionManager is needed because this class has the same name.
        var introductory_info_dict = _shopManager.AppleStore.GetIntroductoryPriceDictionary();
        var introJson = (introductory_info_dict == null || !introductory_info_dict.ContainsKey(item.definition.storeSpecificId)) ? null
            : introductory_info_dict[item.definition.storeSpecificId] as string;
        _console.Log($"original tid - {_shopManager.AppleStore.originalTransactionIdentifier}", Color.yellow);
        _console.Log($"Create tid - {item.transactionID}", Color.yellow);
        _console.Log($"def tid - {item.definition.storeSpecificId}", Color.yellow);
        // The SubscriptionManager constructor requires the receipt with the product metadata,
        // (the product metadata is currently not saved in PurchaseEventArgs.purchasedProduct,
        // only in GetProduct()).
        var subscriptionInfo = new UnityEngine.Purchasing.SubscriptionManager(item, introJson).getSubscriptionInfo();

        return subscriptionInfo;
    }

    /// <summary>
    /// The receipt is nested JSON: an outer wrapper, its Payload string, then that payload's json
    /// string. The result is true only when the innermost object has a purchaseToken. Any parse or
    /// cast failure, including a missing key, is caught and logged and gives false.
    /// </summary>
    private bool CheckIfProductIsAvailableForSubscriptionManager(string receipt)
    {
        if (string.IsNullOrEmpty(receipt))
        {
            return false;
        }

        try
        {
            Dictionary<string, object> wrapper = (Dictionary<string, object>)MiniJSON.Json.Deserialize(receipt);
            if (wrapper == null)
            {
                _console.Log($"Json wasn't active subscription controller wrapper line ", Color.green);
                return false;
            }

            string payload = (string)wrapper["Payload"];
            _console.Log($"This is payload line - {payload}", Color.green);
            if (payload != null)
            {
                var provider = MiniJSON.Json.Deserialize(payload) as Dictionary<string, object>;
                var purchase_data = MiniJSON.Json.Deserialize(provider["json"].ToString()) as Dictionary<string, object>;

                if (purchase_data.ContainsKey("purchaseToken"))
                {
                    string token = (string)purchase_data["purchaseToken"];
                    _console.Log($"Purchase token found", Color.green);
                    _truckerStats?.SetPurchaseToken(token);
                    return true;
                }
                else
                {
                    _console.Log($"Hasn't purchase token key", Color.green);
                }
            }
            else
            {
                _console.Log($"Payload is null", Color.green);
            }
        }
        catch(Exception e)
        {
            _console.Log($"Exception: {e}", Color.red);
        }

        return false;
    }

    private bool NeedShowAtention()
    {
        return ES3.Load(NEED_SHOW_NO_INTERNET_ATTENTION, false);
    }
}
