// Stand-ins for the ad and analytics SDKs (Ultimate Mobile, Unity Ads, Google Analytics), which
// can't be had here: no ad network; each call prints one line.
using System;

public class SA_Singleton<T> where T : new()
{
	public static T instance = new T();
}

public class UM_AdManager : SA_Singleton<UM_AdManager>
{
	public void Init() => Console.WriteLine("ads: init");
	public void StartInterstitialAd() => Console.WriteLine("ads: interstitial asked for");
}

namespace UnionAssets.FLE { }

public static class GoogleAnalytics
{
	public static void StartTracking() => Console.WriteLine("analytics: tracking started");
}

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed }

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback;
	}

	// No ad can be shown here: isSupported is false and Show answers Failed.
	public static class Advertisement
	{
		public static bool isSupported => false;
		public static void Initialize(string appId, bool testMode) => Console.WriteLine("unity ads: initialize");

		public static void Show(string zoneId, ShowOptions options)
		{
			Console.WriteLine("unity ads: show " + zoneId + ": failed, no ad here");
			options.resultCallback(ShowResult.Failed);
		}
	}
}
