/*
 * Holds per-store identifiers set in the inspector and opens pages for the portal chosen in
 * MyPortal: more games, rating, the game's own page and a Facebook page. It also stores the last
 * installed version number in PlayerPrefs. Instance uses the same pattern as AdManager: Awake
 * first, then a scene search.
 */
using UnityEngine;

public class PortalManager : MonoBehaviour
{
	public string IOSId = "iOS id";
	public string AppleBundleIdentifier = "com.Company.AppleProductName";
	public string PlayBundleIdentifier = "com.Company.PlayProductName";
	public string BazzarBundleIdentifier = "com.Company.BazzarProductName";
	public string AppleAppName = "app name";
	public string PlayAppName = "app name";
	public string BazzarAppName = "اسم بازی";
	public string iOSDeveloperName = "name";
	public string AndroidPublisherName = "name";
	public string BazaarDeveloperId = "id";
	public string FacebookPage;
	public int BundleVersionCode = 100;
	public PortalNames MyPortal = PortalNames.Bazaar;
	public Font PersianFont;
	public GameObject MyRacersListObj;
	private static PortalManager _instance;

	public static PortalManager Instance {
		get {
			if (_instance == null)
				_instance = FindObjectOfType<PortalManager> ();
			return _instance;
		}
	}

	private void Awake ()
	{
		_instance = this;
	}

	/// <summary>
	/// For an enum value with no matching case, _link stays null and that null is what gets passed
	/// to OpenURL.
	/// </summary>
	public void OpenMoreGames ()
	{
		string _link = null;
		switch (MyPortal) {
		case PortalNames.Apple:
			_link = "itms-apps://itunes.com/apps/" + iOSDeveloperName;
			break;
		case PortalNames.Play:
			_link = "market://search?q=pub:\"" + AndroidPublisherName + "\"";
			break;
		case PortalNames.Bazaar:
			_link = "bazaar://collection?slug=by_author&aid=" + BazaarDeveloperId;
			break;
		}

		Application.OpenURL (_link);
	}

	/// <summary>
	/// Apple does nothing here. Bazaar goes through the native Rate method with a web link instead
	/// of calling OpenURL.
	/// </summary>
	public void OpenRatePage ()
	{
		switch (MyPortal) {
		case PortalNames.Apple:
			break;
		case PortalNames.Play:
			Application.OpenURL ("market://details?id=" + PlayBundleIdentifier);
			break;
		case PortalNames.Bazaar:
			using (AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass ("com.unity3d.player.UnityPlayer")) {
				using (AndroidJavaObject obj_Activity = cls_UnityPlayer.GetStatic<AndroidJavaObject> ("currentActivity")) {
					AndroidJavaClass jc = new AndroidJavaClass ("com.rennovan.nativecode.AndroidNative");
					jc.CallStatic ("Rate", "https://cafebazaar.ir/app/" + BazzarBundleIdentifier);
				}
			}
			break;
		}
	}

	public void OpenFacebookPage ()
	{
		Application.OpenURL (FacebookPage);
	}

	public void OpenGamePage ()
	{
		// Apple does nothing here as well; only Play and Bazaar open a store page.
		switch (MyPortal) {
		case PortalNames.Apple:
			break;
		case PortalNames.Play:
			Application.OpenURL ("market://details?id=" + PlayBundleIdentifier);
			break;
		case PortalNames.Bazaar:
			Application.OpenURL ("bazaar://details?id=" + BazzarBundleIdentifier);
			break;
		}
	}

	/// <summary>
	/// The key matches the property name and reads 0 when nothing is stored yet. SetInt is written
	/// to disk only on PlayerPrefs.Save or when the application quits normally.
	/// </summary>
	public int LastInstalledVersioin {
		get {
			return PlayerPrefs.GetInt ("LastInstalledVersioin", 0);
		}
		set {
			PlayerPrefs.SetInt ("LastInstalledVersioin", value);
		}
	}
}
