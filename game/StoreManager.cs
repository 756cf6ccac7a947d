/*
 * Maps game item ids to store SKUs, starts purchases through the Android bridge, and turns the
 * bridge's results into a PurchaseState raised on a static event. Start subscribes to the bridge
 * only on the Bazaar portal. The handler finds the product by SKU and passes it to
 * onPurchaseFinished. That method records item plus token in PlayerPrefs so the same token is
 * announced once.
 */
using System;
using UnityEngine;

public struct ProductData {
    public string BazaarId;
    public string ItemId;
}

public class StoreManager : MonoBehaviour
{
    #region Delegates -->
    public delegate void PurchaseFinishedEvent (PurchaseState state, string itemId, Action itemAchievedCallBack);
    public delegate void StoreFocusEvent (bool focus);
    #endregion
    #region Events -->

    public static event PurchaseFinishedEvent OnPurchaseFinishedEvent;
    public static event StoreFocusEvent OnStoreFocus;
    #endregion
    #region Fields -->

    public string base64;

    public ProductData[] ProductsArr;

    [Space(32)]
    public bool CheckToUpdate;

    public AndroidBridge MyAndroidBridge;

    private static StoreManager _instance;
    #endregion
    #region Properties -->
    /// <summary>
    /// Returns the cached instance, or searches the scene if Awake has not yet stored one.
    /// </summary>
    public static StoreManager Instance {
        get {
            if (_instance == null) {                
                    _instance = FindObjectOfType<StoreManager> ();
            }
            return _instance;
        }
    }
    #endregion
    #region Methods -->

    private void Awake ()
    {
        // Overwrites any earlier value, so the last StoreManager to wake becomes Instance.
        _instance = this;
    }

    private void Start ()
    {
        if (PortalManager.Instance.MyPortal == PortalNames.Bazaar) {
            AndroidBridge.OnPurchaseFinishedEvent += (PurchaseFinishType _type , string _token , string _skuId) => {
                for (int i = 0 ; i < ProductsArr.Length ; i++) {
                    // A SKU with no entry in ProductsArr produces no callback at all.
                    if (ProductsArr [i].BazaarId == _skuId) {
                        onPurchaseFinished (_type == PurchaseFinishType.Succeed , false , ProductsArr [i].ItemId , _token);
                        break;
                    }
                }
            };
        }
    }

#region Public methods -->
    public void PurchaseItem (string item)
    {
        if (PortalManager.Instance.MyPortal == PortalNames.Bazaar) {
            // Items missing from ProductsArr, or any non-Bazaar portal, start no purchase.
            for (int i = 0 ; i < ProductsArr.Length ; i++) {
                if (ProductsArr [i].ItemId == item) {
                    MyAndroidBridge.DoPurchaseWithCheck (ProductsArr [i].BazaarId);
                    break;
                }
            }
        }
    }
    #endregion 
#region Private methods -->
    private bool isPurchased (string _item , string _token)
    {
        // The key is item and token joined, so item "coins" with token "abc" reads "coinsabc". A
        // value of 1 means already delivered.
        return (PlayerPrefs.GetInt (_item + _token , 0) == 1);
    }
    private void setPurchased (string _item , string _token)
    {
        PlayerPrefs.SetInt (_item + _token , 1);
    }


    private void onPurchaseFinished (bool success , bool restore , string item , string _token)
    {
        // With no subscriber, nothing runs here, including SucceedLastPurchase.
        if (OnPurchaseFinishedEvent != null) {
            PurchaseState state;
            if (success) {
                if (restore) {
                    if (string.IsNullOrEmpty (item)) {
                        state = PurchaseState.RestoreSuccessful;
                    } else {
                        state = PurchaseState.PurchaseSuccessfulNoAlarm;
                    }
                } else {
                    state = PurchaseState.PurchaseSuccessful;
                }
            } else {
                state = restore ? PurchaseState.RestoreFailed : PurchaseState.PurchaseFailed;
            }
            // Only successes reach subscribers; a failed state is computed but never raised.
            if (success) {
                // A repeated success with the same item and token skips the event but still calls
                // SucceedLastPurchase.
                if (!isPurchased (item , _token)) {
                    setPurchased (item , _token);
                    OnPurchaseFinishedEvent (state , item , () => { });
                }
                MyAndroidBridge.SucceedLastPurchase ();
            }
        }
    }
    private string getTokenKeyString ()
    {
        // The stored index toggles: 0 becomes 1 giving "token_1", and 1 becomes 0 giving
        // "token_0".
        int _index = PlayerPrefs.GetInt ("lasttokenindex" , 0);
        _index++;
        if (_index > 1) {
            _index = 0; //we only keep 2 recent used index
        }
        PlayerPrefs.SetInt ("lasttokenindex" , _index);
        return "token_" + _index;
    }

    private void setActivityView (bool focus)
    {
        if (OnStoreFocus != null) {
            OnStoreFocus (focus);
        }
    }
#endregion 
#endregion 

    #region IApple methods -->
    public void AppleRestoreTransactions ()
    {
    }
    #endregion

    }
