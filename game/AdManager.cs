/*
 * Picks ad providers for each ad format from AdTypes arrays set in the inspector. In Awake it adds
 * one provider component per entry to this GameObject, and then fans banner, full-screen and video
 * calls out to those providers. Full-screen and video display, and the readiness checks, walk the
 * providers in array order and stop at the first one that reports availability. Video providers
 * store the caller's finish callback in the shared static onVideoAdFinishedEvent before showing,
 * and call it when their SDK reports the outcome. The Tapsell provider reports its availability
 * changes back through CheckAllVideoAdAvailability, which raises OnVideoAdAvailabilityChangeEvent
 * only when the combined availability flips.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using System.Collections;

#region Scripts
public class AdManager : MonoBehaviour
{
	#region Public Parameters
	/// <summary>
	/// Within each array, the order of entries is the order in which the manager tries the
	/// providers.
	/// </summary>
	public AdTypes[] AppleBannerAdTypesArr, AppleFullScreenAdTypesArr, AppleVideoAdTypesArr;
	public AdTypes[] PlayBannerAdTypesArr, PlayFullScreenAdTypesArr, PlayVideoAdTypesArr;
	public AdTypes[] BazaarBannerAdTypesArr, BazaarFullScreenAdTypesArr, BazaarVideoAdTypesArr;
	public string AppleAdmobBannerId;
	public string AppleAdmobFullScreenId;
	public string AndroidAdmobBannerId;
	public string AndroidAdmobFullScreenId;
	public string AppleChartboostAppId, AppleChartboostAppSignature;
	public string AndroidChartboostAppId, AndroidChartboostAppSignature;
	public string AppleAdcolonyAppId, AppleAdcolonyZoneId;
	public string AndroidAdcolonyAppId, PlayAdcolonyZoneId;
	public string BazaarAdcolonyZoneId;
	public string AdplayApplicationID;
	public string AdplayDeveloperID;
	public string TapsellKey;
	public string TapsellZoneId;
	public bool BannerOnTop;
	/// <summary>
	/// IsTesting and TestDevices reach only the Admob components, through their Init arguments.
	/// </summary>
	public bool IsTesting;
	public string[] TestDevices;
	[Space(32)]
	public bool CheckToUpdate = false;
	#endregion

	#region Protected Parameters
	/// <summary>
	/// Filled in Awake with one slot per configured type. A slot stays null for any type the
	/// matching init switch does not handle; in that case only an error is logged.
	/// </summary>
	private BannerAdInterface[] _bannerAdsArr;
	private FullScreenAdInterface[] _fullScreenAdsArr;
	private VideoAdInterface[] _videoAdsArr;
	/// <summary>
	/// Last combined video availability that was reported to listeners. It starts false, so
	/// listeners hear nothing until some provider first becomes available.
	/// </summary>
	private bool _isVideoAdAvailable = false;
	/// <summary>
	/// Set in Awake; the Instance getter falls back to a scene search if it is read before that.
	/// </summary>
	private static AdManager _instance;
	#endregion

	#region Events
	public delegate void onVideoAdAvailabilityChange(bool available);
	public static event onVideoAdAvailabilityChange OnVideoAdAvailabilityChangeEvent;
	public delegate void VideoAdFinishedEvent(bool adShown);
	/// <summary>
	/// Holds the callback from the most recent video display. Each provider overwrites it with
	/// plain assignment, so a second display before the first ad finishes replaces the first
	/// caller's callback, and that caller is never told the outcome.
	/// </summary>
	static event VideoAdFinishedEvent onVideoAdFinishedEvent;
	#endregion

	#region Interfaces
	public interface BannerAdInterface
	{
		void Init (params object[] args);

		void CreateBanner ();

		void SetShow (bool show);
	}

	public interface FullScreenAdInterface
	{
		void Init (params object[] args);

		void Request ();

		bool IsAvailable ();

		void Display ();
	}

	public interface VideoAdInterface
	{
		void Init (params object[] args);

		bool IsAvailable ();

		void Display (bool force, VideoAdFinishedEvent _onVideoAdFinished);
	}
	#endregion Interfaces

	#region Properties
	/// <summary>
	/// Before Awake has run, FindObjectOfType finds the component so that early callers still get
	/// it. If no AdManager exists in the scene, the getter returns null.
	/// </summary>
	public static AdManager Instance {
		get {
			if (_instance == null)
				_instance = FindObjectOfType<AdManager> ();
			return _instance;
		}
	}
	#endregion

	#region Unity Methods
	private void Awake ()
	{
		_instance = this;

		// Only the Bazaar arrays are used here, whatever the build platform.
		initBannerAds (BazaarBannerAdTypesArr);
		initFullScreenAds (BazaarFullScreenAdTypesArr);
		initVideoAds (BazaarVideoAdTypesArr);
	}
	#endregion

	#region Initializer
	/// <summary>
	/// Adds one component per entry, so a type listed twice adds two components and both receive
	/// every call. Example: [Admob, Adad] yields two banners, and CreateBanner then calls the Admob
	/// one first and the Adad one second.
	/// </summary>
	private void initBannerAds (AdTypes[] types)
	{
		GameObject _thisObj = gameObject;

		_bannerAdsArr = new BannerAdInterface [types.Length];
		for (int i = 0; i < _bannerAdsArr.Length; i++) {
			switch (types [i]) {
			case AdTypes.Admob:
				_bannerAdsArr [i] = _thisObj.AddComponent<AdmobBanner> ();
				// The params array carries the test flag first and the device list second.
				_bannerAdsArr [i].Init (IsTesting, TestDevices);
				break;
			case AdTypes.Adad:
				// No Init call is made here; AdadBanner runs its own setup from Start.
				_bannerAdsArr [i] = _thisObj.AddComponent<AdadBanner> ();
				break;
			default: 
				Debug.LogError ("shouldn't select this type " + types [i].ToString ());
				break;
			}
		}
	}

	private void initFullScreenAds (AdTypes[] types)
	{
		GameObject _thisObj = gameObject;

		_fullScreenAdsArr = new FullScreenAdInterface [types.Length];
		for (int i = 0; i < _fullScreenAdsArr.Length; i++) {
			switch (types [i]) {
			case AdTypes.Admob:
				_fullScreenAdsArr [i] = _thisObj.AddComponent<AdmobFullScreen> ();
				_fullScreenAdsArr [i].Init (IsTesting, TestDevices);
				break;
			case AdTypes.Chartboost:
				_fullScreenAdsArr [i] = _thisObj.AddComponent<ChartboostFullScreen> ();
				// In the params array, the Android id and signature come before the Apple pair.
				_fullScreenAdsArr [i].Init (AndroidChartboostAppId, AndroidChartboostAppSignature, AppleChartboostAppId, AppleChartboostAppSignature);
				break;
			default: 
				Debug.LogError ("shouldn't select this type " + types [i].ToString ());
				break;
			}
		}
	}

	/// <summary>
	/// Video providers get an empty Init; Tapsell reads its key and zone from Instance in its own
	/// Start instead.
	/// </summary>
	private void initVideoAds (AdTypes[] types)
	{
		_videoAdsArr = new VideoAdInterface [types.Length];
		for (int i = 0; i < _videoAdsArr.Length; i++) {
			switch (types [i]) {
			case AdTypes.Adcolony:
				_videoAdsArr [i] = gameObject.AddComponent<AdcolonyVideo> ();
				_videoAdsArr [i].Init ();
				break;
			case AdTypes.Adplay:
				_videoAdsArr [i] = gameObject.AddComponent<AdplayVideo> ();
				_videoAdsArr [i].Init ();
				break;
			case AdTypes.Tapsell:
				_videoAdsArr [i] = gameObject.AddComponent<TapsellVideo> ();
				_videoAdsArr [i].Init ();
				break;
			default: 
				Debug.LogError ("shouldn't select this type " + types [i].ToString ());
				break;
			}
		}
	}
	#endregion Initializer

	#region Public Methods
	#region Banner
	/// <summary>
	/// Forwards to every banner provider in array order; SetShow below does the same.
	/// </summary>
	public void CreateBanner ()
	{
		for (int i = 0; i < _bannerAdsArr.Length; i++) {
			_bannerAdsArr [i].CreateBanner ();
		}
	}

	public void SetShow (bool show)
	{
		for (int i = 0; i < _bannerAdsArr.Length; i++) {
			_bannerAdsArr [i].SetShow (show);
		}
	}
	#endregion Banner

	#region Full Screen
	/// <summary>
	/// Only providers that have nothing loaded are asked to request an ad, so a provider already
	/// holding an ad keeps it rather than being asked again.
	/// </summary>
	public void RequestFullScreenAd ()
	{
		foreach (FullScreenAdInterface ad in _fullScreenAdsArr) {
			if (!ad.IsAvailable ())
				ad.Request ();
		}
	}

	/// <summary>
	/// Returns true as soon as any provider has an ad; an empty array gives false.
	/// </summary>
	public bool IsFullScreenAdReady ()
	{
		foreach (FullScreenAdInterface ad in _fullScreenAdsArr) {
			if (ad.IsAvailable ())
				return true;
		}
		return false;
	}

	/// <summary>
	/// Shows only the first available provider, so earlier entries take priority. If none is
	/// available, nothing happens.
	/// </summary>
	public void DisplayFullScreenAd ()
	{
		foreach (FullScreenAdInterface ad in _fullScreenAdsArr) {
			if (ad.IsAvailable ()) {
				ad.Display ();
				return;
			}
		}
	}
	#endregion Full Screen

	#region Video Ad
	/// <summary>
	/// Queries each provider live rather than reading the cached _isVideoAdAvailable, so the answer
	/// can differ from the last value the event reported.
	/// </summary>
	public bool IsVideoAvailable ()
	{
		foreach (VideoAdInterface ad in _videoAdsArr) {
			if (ad.IsAvailable ())
				return true;
		}
		return false;
	}

	/// <summary>
	/// If no provider is available, nothing is shown and _onVideoAdFinished is never called, so a
	/// caller waiting on it gets no answer.
	/// </summary>
	public void DisplayVideoAd (bool force, VideoAdFinishedEvent _onVideoAdFinished)
	{
		foreach (VideoAdInterface ad in _videoAdsArr) {
			if (ad.IsAvailable ()) {
				ad.Display (force, _onVideoAdFinished);
				return;
			}
		}
	}

	/// <summary>
	/// Recomputes combined availability and fires the event only when it differs from the stored
	/// value. Example: the stored value is false and Tapsell becomes available, so the event fires
	/// once with true; a repeat call with no change fires nothing.
	/// </summary>
	public void CheckAllVideoAdAvailability ()
	{
		bool _tempIsVideoAvailable = false;
		foreach (VideoAdInterface ad in _videoAdsArr) {
			if (ad.IsAvailable ()) {
				_tempIsVideoAvailable = true;
				break;
			}
		}
		if (_tempIsVideoAvailable != _isVideoAdAvailable) {
			_isVideoAdAvailable = _tempIsVideoAvailable;
			// The null check matters because invoking an event with no subscribers would throw.
			if (OnVideoAdAvailabilityChangeEvent != null)
				OnVideoAdAvailabilityChangeEvent (_tempIsVideoAvailable);
		}
	}
	#endregion Video Ad
	#endregion Public Methods

	#region Protected Methods
	private bool isAdEnable (AdTypes type)
	{
		for (int i = 0; i < AppleBannerAdTypesArr.Length; i++) {
			if (AppleBannerAdTypesArr [i] == type)
				return true;
		}
		for (int i = 0; i < AppleFullScreenAdTypesArr.Length; i++) {
			if (AppleFullScreenAdTypesArr [i] == type)
				return true;
		}
		for (int i = 0; i < AppleVideoAdTypesArr.Length; i++) {
			if (AppleVideoAdTypesArr [i] == type)
				return true;
		}
		for (int i = 0; i < PlayBannerAdTypesArr.Length; i++) {
			if (PlayBannerAdTypesArr [i] == type)
				return true;
		}
		for (int i = 0; i < PlayFullScreenAdTypesArr.Length; i++) {
			if (PlayFullScreenAdTypesArr [i] == type)
				return true;
		}
		for (int i = 0; i < PlayVideoAdTypesArr.Length; i++) {
			if (PlayVideoAdTypesArr [i] == type)
				return true;
		}
		for (int i = 0; i < BazaarBannerAdTypesArr.Length; i++) {
			if (BazaarBannerAdTypesArr [i] == type)
				return true;
		}
		for (int i = 0; i < BazaarFullScreenAdTypesArr.Length; i++) {
			if (BazaarFullScreenAdTypesArr [i] == type)
				return true;
		}
		for (int i = 0; i < BazaarVideoAdTypesArr.Length; i++) {
			if (BazaarVideoAdTypesArr [i] == type)
				return true;
		}
		return false;
	}
	#endregion Protected Methods

	#region Advertisements

	#region Banner ads
	#region Admob Banner
	public class AdmobBanner : MonoBehaviour, AdManager.BannerAdInterface
	{
		public void Init (params object[] args)
		{
		}

		public void CreateBanner ()
		{
		}

		public void SetShow (bool show)
		{
		}

		public void Destroy ()
		{
		}
	}
	#endregion Admob Banner

	#region Adad Banner
	/// <summary>
	/// Proxy for the Java interface named in the base constructor. Java calls these methods by
	/// name, so their names and signatures must stay as they are even though no C# code calls them.
	/// </summary>
	public class AdListener : AndroidJavaProxy
	{
		public AdListener () : base ("ir.adad.client.AdListener") { }

		void onAdLoaded ()
		{
			Debug.Log ("Banner ad loaded");
		}

		void onAdFailedToLoad ()
		{
			Debug.Log ("Banner ad failed to load");
		}

		void onMessageReceive (string message)
		{
			Debug.Log ("Message recived: " + message);
		}

		void onRemoveAdsRequested ()
		{
			Debug.Log ("Banner Ad, remove ads requested");
		}
	}

	public class AdadBanner : MonoBehaviour, AdManager.BannerAdInterface
	{
		/// <summary>
		/// Guards initinalize so that it runs at most once per component.
		/// </summary>
		bool adadInitialized;

		public void Init (params object[] args)
		{
		}

		void Start ()
		{
			if (!adadInitialized)
				initinalize ();
		}

		private void initinalize ()
		{
			adadInitialized = true;
		}

		public void CreateBanner ()
		{
		}

		public void SetShow (bool show)
		{
		}
	}
	#endregion Adad Banner
	#endregion Banner ads

	#region Fullscreen ads
	#region Admob Fullscreen
	public class AdmobFullScreen : MonoBehaviour, AdManager.FullScreenAdInterface
	{
		public void Init (params object[] args)
		{
		}

		public void Request ()
		{
			// The request is deferred through a coroutine that waits half a second.
			StartCoroutine (iRequest ());
		}

		IEnumerator iRequest ()
		{
			yield return new WaitForSeconds (.5f);
		}

		public bool IsAvailable ()
		{
			return false;
		}

		public void Display ()
		{
		}
	}
	#endregion Admob Fullscreen

	#region Chartboost Fullscreen
	public class ChartboostFullScreen : MonoBehaviour, AdManager.FullScreenAdInterface
	{
		public void Init (params object[] args)
		{
		}

		public void Request ()
		{
		}

		public bool IsAvailable ()
		{
			return false;
		}

		public void Display ()
		{
		}
	}
	#endregion Chartboost Fullscreen
	#endregion Fullscreen ads

	#region Video
	#region Adcolony
	public class AdcolonyVideo : MonoBehaviour, AdManager.VideoAdInterface
	{
		public void Init (params object[] args)
		{

		}
	
		void Start ()
		{
		}

		public bool IsAvailable ()
		{
			return false;
		}

		public void Display (bool force, AdManager.VideoAdFinishedEvent _onVideoAdFinished)
		{
			// Stores the caller's callback in the shared static field that onFinished later
			// invokes.
			AdManager.onVideoAdFinishedEvent = _onVideoAdFinished;
		}

		void onFinished (bool ad_was_shown)
		{		
			// There is no null check here, so this relies on Display having stored a callback
			// first.
			AdManager.onVideoAdFinishedEvent (ad_was_shown);
		}

		void onAvailabilityChange (bool available, string zone_id)
		{

		}
	}
	#endregion Adcolony

	#region Adplay
	public class AdplayVideo : MonoBehaviour, AdManager.VideoAdInterface
	{
		public void Init (params object[] args)
		{

		}
	
		void Start ()
		{
		}

		public bool IsAvailable ()
		{
			return false;
		}

		public void Display (bool force, AdManager.VideoAdFinishedEvent _onVideoAdFinished)
		{
			AdManager.onVideoAdFinishedEvent = _onVideoAdFinished;
		}

		/// <summary>
		/// Both onFinished overloads report true to the callback; only onAdFail reports false.
		/// </summary>
		void onFinished ()
		{		
			AdManager.onVideoAdFinishedEvent (true);
		}

		void onFinished (bool rewardBase)
		{		
			AdManager.onVideoAdFinishedEvent (true);
		}

		void onAdFail ()
		{
			AdManager.onVideoAdFinishedEvent (false);
		}

		void onAvailabilityChange (bool rewardBase)
		{		
		}
	}
	#endregion Adplay

	#region Tapsell
	public class TapsellVideo : MonoBehaviour, AdManager.VideoAdInterface
	{
		/// <summary>
		/// Changed only through setAvailblity, so every real change also triggers the manager's
		/// combined availability check.
		/// </summary>
		bool isAvailable = false;
		/// <summary>
		/// Id from the latest successful request; Display passes it to showAd.
		/// </summary>
		string adId;

		public void Init (params object[] args)
		{

		}

		/// <summary>
		/// Initializes the SDK with the key held on the AdManager singleton. It then routes each
		/// reward result's completed flag into onFinished and starts the first request with no
		/// delay.
		/// </summary>
		void Start ()
		{
			TapsellSDK.Tapsell.initialize (AdManager.Instance.TapsellKey);
			TapsellSDK.Tapsell.setRewardListener (delegate (TapsellSDK.TapsellAdFinishedResult _result) {
				onFinished (_result.completed);
			});
			StartCoroutine (iRequestAd ());
		}

		/// <summary>
		/// The first callback marks the ad available and keeps its id. Each of the other four
		/// callbacks marks it unavailable and starts a fresh coroutine after a fixed delay: 30 s,
		/// 15 s on a TapsellError, 30 s, and 5 s. Requests therefore repeat until one succeeds.
		/// </summary>
		IEnumerator iRequestAd (float _delay = 0f)
		{
			yield return new WaitForSeconds (_delay);
			TapsellSDK.Tapsell.requestAd (AdManager.Instance.TapsellZoneId, true, delegate (TapsellSDK.TapsellResult _result) {
				setAvailblity (true);
				adId = _result.adId;
			}, delegate (string _zoneId) {
				StartCoroutine (iRequestAd (30f));
				setAvailblity (false);
			}, delegate (TapsellSDK.TapsellError _error) {
				StartCoroutine (iRequestAd (15f));
				setAvailblity (false);
			}, delegate (string _zoneId) {
				StartCoroutine (iRequestAd (30f));
				setAvailblity (false);
			}, delegate (TapsellSDK.TapsellResult _result) {
				StartCoroutine (iRequestAd (5f));
				setAvailblity (false);
			});
		}

		/// <summary>
		/// Acts only on a real transition. Example: Display sets false after a shown ad, which
		/// fires one change; a later retry failure that sets false again does nothing.
		/// </summary>
		void setAvailblity (bool _available)
		{
			if (isAvailable && !_available) {
				isAvailable = false;
				onAvailabilityChange ();
			} else if (!isAvailable && _available) {
				isAvailable = true;
				onAvailabilityChange ();
			}
		}

		public bool IsAvailable ()
		{
			return isAvailable;
		}

		/// <summary>
		/// With force true, back is disabled and no dialog is shown; with force false, back works
		/// and a dialog appears. If no ad is available, the callback is not stored and is never
		/// invoked.
		/// </summary>
		public void Display (bool force, AdManager.VideoAdFinishedEvent _onVideoAdFinished)
		{
			if (isAvailable) {
				AdManager.onVideoAdFinishedEvent = _onVideoAdFinished;
				TapsellSDK.TapsellShowOptions showOptions = new TapsellSDK.TapsellShowOptions ();
				showOptions.backDisabled = force;
				showOptions.immersiveMode = true;
				showOptions.rotationMode = TapsellSDK.TapsellShowOptions.ROTATION_LOCKED_LANDSCAPE;
				showOptions.showDialog = !force;
				TapsellSDK.Tapsell.showAd (adId, showOptions);
			}
			// The ad is marked used and a new request starts whether or not anything was shown, so
			// the stored adId is never shown twice.
			setAvailblity (false);
			StartCoroutine (iRequestAd ());
		}

		void onFinished (bool _adShown)
		{		
			// Relies on Display having stored a callback before the SDK reports a result.
			AdManager.onVideoAdFinishedEvent (_adShown);
		}

		void onAvailabilityChange ()
		{
			// Goes through the singleton so the combined flag and its event stay in step with this
			// provider.
			AdManager.Instance.CheckAllVideoAdAvailability ();
		}
	}
	#endregion Tapsell
	#endregion Video

	#endregion Advertisements
}
#endregion Scripts
