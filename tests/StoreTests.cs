/*
 * Each test rebuilds the store on a clean engine, with preferences in a temporary file and one
 * product "hc0". It records every purchase-finished event as "state item" and feeds
 * purchase-success callbacks to the bridge. A 24-character token must grant nothing, and a
 * repeated token must grant only once.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class StoreTests : IDisposable
{
    readonly List<string> purchases = new List<string>();
    AndroidBridge bridge;

    public StoreTests()
    {
        Play.ResetStatics();
        Engine.Reset();
        Engine.PlayerPrefsFile = Play.TempPrefs();
        GameObject store = new GameObject("Store");
        store.AddComponent<PortalManager>();
        bridge = store.AddComponent<AndroidBridge>();
        store.AddComponent<StoreManager>().MyAndroidBridge = bridge;
        store.GetComponent<StoreManager>().ProductsArr = new[] { new ProductData { BazaarId = "hc0", ItemId = "hc0" } };
        Engine.Load();
        Engine.Step();
        // Subscribing after Load and Step keeps any events raised during setup out of the recorded
        // list.
        StoreManager.OnPurchaseFinishedEvent += (state, item, done) => purchases.Add(state + " " + item);
    }

    public void Dispose()
    {
        Play.End();
    }

    [Fact]
    public void A24CharacterTokenIsAHackAndGrantsNothingWhileARealOneGrantsOnce()
    {
        // The callback argument is "productId,token", split at the comma.
        bridge.PurhcaseSucceed("hc0,abcdefghijklmnopqrstuvwx");
        Assert.Empty(purchases);

        bridge.PurhcaseSucceed("hc0,a-real-token-from-the-store-1");
        // Sending the same token again must not add a second entry.
        bridge.PurhcaseSucceed("hc0,a-real-token-from-the-store-1");
        Assert.Equal(new[] { "PurchaseSuccessful hc0" }, purchases);
    }
}
