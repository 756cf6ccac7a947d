/*
 * Grants in-app store purchases from the store's purchase-finished event and exposes one shared
 * instance through a static accessor. Start subscribes the handler to StoreManager's event, so
 * purchases are granted once Start has run. On a successful purchase the handler sets a purchased
 * flag, then adds diamonds by item id, and the largest pack also awards a golden card.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class ShopManager : MonoBehaviour
{

    private static ShopManager _instance;

    public static ShopManager Instance
    {
        get
        {
            // Lazy fallback for callers that run before Awake: it searches the scene, and the
            // result stays null if no ShopManager exists.
            if (_instance == null)
            {
                _instance = FindObjectOfType<ShopManager>();
            }

            return _instance;
        }
    }

    void Awake()
    {
        // Awake overwrites the cached instance unconditionally, so with two ShopManagers the last
        // one awakened wins.
        _instance = this;
    }

    public bool DidPurchaseAnyItem;

    void Start()
    {
        StoreManager.OnPurchaseFinishedEvent += StoreManager_OnPurchaseFinishedEvent;

    }

    #region GettersNSetters
    /// <summary>
    /// Returns the storage key name for the flag, not the flag's value.
    /// </summary>
    public string getDidPurchaseAnyItemString()
    {
        return "didPurchaseAnyItem";
    }
    #endregion

    /// <summary>
    /// Grants purchased store items; runs only on a successful purchase.
    /// </summary>
    private void StoreManager_OnPurchaseFinishedEvent(PurchaseState state, string itemId, Action _itemAchievedCallBack)
    {
        if (state == PurchaseState.PurchaseSuccessful)
        {
            // The flag is set before the switch, so it becomes true even for an item id that
            // matches no case and grants nothing.
            DidPurchaseAnyItem = true;
            switch (itemId)
            {
                // hc0 to hc4 map to diamondBoxValue indexes 0 to 4, so that array needs five
                // entries.
                case "hc0":
                    AudioManager.Instance.Play("purchase");
                    GameManager.Instance.AddValueDiamonds(GameManager.Instance.diamondBoxValue[0]);
                    break;
                case "hc1":
                    AudioManager.Instance.Play("purchase");
                    GameManager.Instance.AddValueDiamonds(GameManager.Instance.diamondBoxValue[1]);
                    break;
                case "hc2":
                    AudioManager.Instance.Play("purchase");
                    GameManager.Instance.AddValueDiamonds(GameManager.Instance.diamondBoxValue[2]);
                    break;
                case "hc3":
                    AudioManager.Instance.Play("purchase");
                    GameManager.Instance.AddValueDiamonds(GameManager.Instance.diamondBoxValue[3]);
                    break;
                case "hc4":
                    AudioManager.Instance.Play("purchase");
                    GameManager.Instance.AddValueDiamonds(GameManager.Instance.diamondBoxValue[4]);
                    // The largest pack also gives a golden card, raised one level and applied
                    // before it is queued for display and the shop list is refreshed.
                    Card card = GameManager.Instance.cardShop.rollCard(RollCardType.Golden);
                    card.level++;
                    card.Use(false);
                    GameManager.Instance.showNewCard.GetComponent<CardInfo>().AddToQueueOfShowNewCard(card);
                    GameManager.Instance.shopCardList.RefreshDisplay();
                    break;
               
            }
        }
    }
}
