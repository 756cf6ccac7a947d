/*
 * Connects game code with native Android code. PurhcaseFailed and PurhcaseSucceed parse result
 * strings of the form "sku,token" and raise them again through the static OnPurchaseFinishedEvent
 * with a PurchaseFinishType. The remaining methods call static methods on native Java classes
 * through AndroidJavaClass. DoPurchase and DoPurchaseWithCheck record the sku in lastSku so that
 * SucceedLastPurchase can open the purchase again for it.
 */
using System;
using UnityEngine;

public class AndroidBridge : MonoBehaviour
{
	/// <summary>
	/// Passed as the second argument of every OpenActivityForPurchase call.
	/// </summary>
	public string base64;

	public delegate void PurchaseFinishedEvent (PurchaseFinishType _type, string _token, string _skuId);

	public static event PurchaseFinishedEvent OnPurchaseFinishedEvent;

	/// <summary>
	/// Set by DoPurchase and DoPurchaseWithCheck; SucceedLastPurchase passes null unless one of
	/// them ran first.
	/// </summary>
	string lastSku;

	/// <summary>
	/// Keeps the text before the first comma as the sku and reports an empty token. The input must
	/// contain a comma, because IndexOf returns -1 otherwise and Substring(0, -1) throws
	/// ArgumentOutOfRangeException.
	/// </summary>
	public void PurhcaseFailed (string result)
	{		
		int _index = result.IndexOf (",");		
		string _skuId = result.Substring (0, _index);
		if (OnPurchaseFinishedEvent != null)
			OnPurchaseFinishedEvent (PurchaseFinishType.Failed, string.Empty, _skuId);
	}

	/// <summary>
	/// Example: "coins,abc" gives sku "coins" and token "abc". The token is everything after the
	/// first comma, so any further commas stay in it. A token of exactly 24 characters is raised as
	/// Hack instead of Succeed.
	/// </summary>
	public void PurhcaseSucceed (string result)
	{		
		int _index = result.IndexOf (",");
		string _skuId = result.Substring (0, _index);
		// The length argument equals everything after the comma, the same result as
		// Substring(_index + 1).
		string _token = result.Substring (_index + 1, result.Length - (_index + 1));
		if (_token.Length == 24) {
			if (OnPurchaseFinishedEvent != null)
				OnPurchaseFinishedEvent (PurchaseFinishType.Hack, _token, _skuId);
		} else {
			if (OnPurchaseFinishedEvent != null)
				OnPurchaseFinishedEvent (PurchaseFinishType.Succeed, _token, _skuId);
		}
	}
		
	public void SetDeviceID (string result)
	{
	}

	public void HasApplication (string _result)
	{
		if (_result.Equals ("1")) {
		}
	}

	/// <summary>
	/// Each native call opens UnityPlayer and its currentActivity inside using blocks that dispose
	/// them afterward. The activity itself is not passed to Java; only the listed arguments are.
	/// </summary>
	public void SendAPK (string package)
	{
		using (AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass ("com.unity3d.player.UnityPlayer")) {
			using (AndroidJavaObject obj_Activity = cls_UnityPlayer.GetStatic<AndroidJavaObject> ("currentActivity")) {
				AndroidJavaClass jc = new AndroidJavaClass ("com.rennovan.nativecode.AndroidNative");
				jc.CallStatic ("SendAPK", package);
			}
		}
	}

	public void Rate (string link)
	{
		using (AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass ("com.unity3d.player.UnityPlayer")) {
			using (AndroidJavaObject obj_Activity = cls_UnityPlayer.GetStatic<AndroidJavaObject> ("currentActivity")) {
				AndroidJavaClass jc = new AndroidJavaClass ("com.rennovan.nativecode.AndroidNative");
				jc.CallStatic ("Rate", link);
			}
		}
	}

	public void ShowToast (string str)
	{		
		using (AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass ("com.unity3d.player.UnityPlayer")) {
			using (AndroidJavaObject obj_Activity = cls_UnityPlayer.GetStatic<AndroidJavaObject> ("currentActivity")) {
				AndroidJavaClass jc = new AndroidJavaClass ("com.rennovan.nativecode.AndroidNative");
				jc.CallStatic ("ShowToast", str);
			}
		}
	}

	public void SendEmail (string to, string subject, string text)
	{		
		using (AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass ("com.unity3d.player.UnityPlayer")) {
			using (AndroidJavaObject obj_Activity = cls_UnityPlayer.GetStatic<AndroidJavaObject> ("currentActivity")) {
				AndroidJavaClass jc = new AndroidJavaClass ("com.rennovan.nativecode.AndroidNative");
				jc.CallStatic ("SendEmail", to, subject, text);
			}
		}
	}

	public void ResetTimer ()
	{
		using (AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass ("com.unity3d.player.UnityPlayer")) {
			using (AndroidJavaObject obj_Activity = cls_UnityPlayer.GetStatic<AndroidJavaObject> ("currentActivity")) {
				AndroidJavaClass jc = new AndroidJavaClass ("com.rennovan.nativecode.AndroidNative");
				jc.CallStatic ("ResetTimer");
			}
		}
	}

	public void GetTimer ()
	{
		using (AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass ("com.unity3d.player.UnityPlayer")) {
			using (AndroidJavaObject obj_Activity = cls_UnityPlayer.GetStatic<AndroidJavaObject> ("currentActivity")) {
				AndroidJavaClass jc = new AndroidJavaClass ("com.rennovan.nativecode.AndroidNative");
				jc.CallStatic ("GetTimer");
			}
		}
	}

	public void StartTimerService ()
	{
		using (AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass ("com.unity3d.player.UnityPlayer")) {
			using (AndroidJavaObject obj_Activity = cls_UnityPlayer.GetStatic<AndroidJavaObject> ("currentActivity")) {
				AndroidJavaClass jc = new AndroidJavaClass ("com.rennovan.nativecode.AndroidNative");
				jc.CallStatic ("StartTimerService");
			}
		}
	}

	public void StopTimerService ()
	{
		using (AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass ("com.unity3d.player.UnityPlayer")) {
			using (AndroidJavaObject obj_Activity = cls_UnityPlayer.GetStatic<AndroidJavaObject> ("currentActivity")) {
				AndroidJavaClass jc = new AndroidJavaClass ("com.rennovan.nativecode.AndroidNative");
				jc.CallStatic ("StopTimerService");
			}
		}
	}

	/// <summary>
	/// The same id is later passed to CancelAlarm, which is what ties a cancel to this alarm.
	/// Arguments go in the order id, title, body, sec.
	/// </summary>
	public void SetAlarm (int id, string title, string body, int sec)
	{
		using (AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass ("com.unity3d.player.UnityPlayer")) {
			using (AndroidJavaObject obj_Activity = cls_UnityPlayer.GetStatic<AndroidJavaObject> ("currentActivity")) {
				AndroidJavaClass jc = new AndroidJavaClass ("com.rennovan.nativecode.AndroidNative");
				jc.CallStatic ("SetAlarm", id, title, body, sec);
			}
		}
	}

	public void CancelAlarm (int id)
	{
		using (AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass ("com.unity3d.player.UnityPlayer")) {
			using (AndroidJavaObject obj_Activity = cls_UnityPlayer.GetStatic<AndroidJavaObject> ("currentActivity")) {
				AndroidJavaClass jc = new AndroidJavaClass ("com.rennovan.nativecode.AndroidNative");
				// The Java method name is used exactly as written here and must match the native
				// side.
				jc.CallStatic ("CancenlAlarm", id);
			}
		}
	}

	public void SucceedLastPurchase ()
	{
		using (AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass ("com.unity3d.player.UnityPlayer")) {
			using (AndroidJavaObject obj_Activity = cls_UnityPlayer.GetStatic<AndroidJavaObject> ("currentActivity")) {
				AndroidJavaClass jc = new AndroidJavaClass ("com.bazaar.purchase.BuyActivity");
				// Unlike the other two purchase calls, this one passes true for all three trailing
				// flags.
				jc.CallStatic ("OpenActivityForPurchase", lastSku, base64, true, true, true);
			}
		}
	}

	public void DoPurchase (string sku, bool isConsumable = false)
	{
		// The flag is inverted before it is sent, so the fourth argument is true for the default
		// false and false when true is passed. Example: DoPurchase(sku) sends (sku, base64, true,
		// true, false), the same call as DoPurchaseWithCheck(sku).
		isConsumable = !isConsumable;
		lastSku = sku;
		using (AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass ("com.unity3d.player.UnityPlayer")) {
			using (AndroidJavaObject obj_Activity = cls_UnityPlayer.GetStatic<AndroidJavaObject> ("currentActivity")) {
				AndroidJavaClass jc = new AndroidJavaClass ("com.bazaar.purchase.BuyActivity");
				jc.CallStatic ("OpenActivityForPurchase", sku, base64, true, isConsumable, false);
			}
		}
	}

	public void DoPurchaseWithCheck (string sku)
	{
		lastSku = sku;
		using (AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass ("com.unity3d.player.UnityPlayer")) {
			using (AndroidJavaObject obj_Activity = cls_UnityPlayer.GetStatic<AndroidJavaObject> ("currentActivity")) {
				AndroidJavaClass jc = new AndroidJavaClass ("com.bazaar.purchase.BuyActivity");
				jc.CallStatic ("OpenActivityForPurchase", sku, base64, true, true, false);
			}
		}
	}
}
