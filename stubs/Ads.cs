// Stand-ins for the ad networks' SDKs (AdMob plugin, Unity Ads, Heyzap, StartApp), with no network
// behind them. Loading an interstitial makes one ready; showing one prints a line naming the network
// and uses it up. AdMob banners, native or not, stay on screen by name until removed.
using System;
using System.Collections.Generic;

/// <summary>
/// Each network keeps its own Interstitial. Using up one network's ad leaves the others ready, and
/// a network's ad is ready only after its own load call (for Unity Ads, Initialize).
/// </summary>
class Interstitial
{
	readonly string network;
	bool ready;

	public Interstitial (string network)
	{
		this.network = network;
	}

	public void Load ()
	{
		ready = true;
	}

	public bool Ready ()
	{
		return ready;
	}

	public void Show ()
	{
		if (ready)
			Console.WriteLine (network + " interstitial shown");
		ready = false;
	}
}

namespace admob
{
	public enum AdPosition
	{
		TOP_LEFT,
		BOTTOM_LEFT,
		BOTTOM_CENTER,
		BOTTOM_RIGHT
	}

	public class AdSize
	{
		public static readonly AdSize Banner = new AdSize (320, 50);
		public static readonly AdSize IABBanner = new AdSize (468, 60);
		public static readonly AdSize MediumRectangle = new AdSize (300, 250);
		readonly int width, height;

		public AdSize (int width, int height)
		{
			this.width = width;
			this.height = height;
		}

		public override string ToString ()
		{
			return width + "x" + height;
		}
	}

	public class Admob
	{
		static readonly Admob instance = new Admob ();
		readonly Interstitial interstitial = new Interstitial ("AdMob");
		readonly HashSet<string> onScreen = new HashSet<string> ();

		public static Admob Instance ()
		{
			return instance;
		}

		public void initAdmob (string bannerID, string interstitialID)
		{
		}

		public void loadInterstitial ()
		{
			interstitial.Load ();
		}

		public bool isInterstitialReady ()
		{
			return interstitial.Ready ();
		}

		public void showInterstitial ()
		{
			interstitial.Show ();
		}

		public void showBannerRelative (AdSize size, AdPosition position, int marginY, string instanceName)
		{
			if (onScreen.Add (instanceName))
				Console.WriteLine ("AdMob banner " + instanceName + " " + size + " at " + position);
		}

		public void showNativeBannerRelative (AdSize size, AdPosition position, int marginY, string nativeID, string instanceName)
		{
			if (onScreen.Add (instanceName))
				Console.WriteLine ("AdMob native banner " + instanceName + " " + size + " at " + position);
		}

		public void removeBanner (string instanceName)
		{
			if (onScreen.Remove (instanceName))
				Console.WriteLine ("AdMob banner " + instanceName + " removed");
		}

		public void removeNativeBanner (string instanceName)
		{
			removeBanner (instanceName);
		}
	}
}

namespace UnityEngine.Advertisements
{
	public static class Advertisement
	{
		static readonly Interstitial ad = new Interstitial ("Unity Ads");

		/// <summary>
		/// Initialize makes the ad ready at once. In the Unity Ads SDK, initializing runs in the
		/// background, and IsReady stays false until an ad has been fetched.
		/// </summary>
		public static void Initialize (string gameId)
		{
			ad.Load ();
		}

		public static bool IsReady ()
		{
			return ad.Ready ();
		}

		public static void Show ()
		{
			ad.Show ();
		}
	}
}

namespace Heyzap
{
	public static class HeyzapAds
	{
		public const int FLAG_NO_OPTIONS = 0;

		public static void Start (string publisherId, int options)
		{
		}
	}

	public static class HZInterstitialAd
	{
		static readonly Interstitial ad = new Interstitial ("Heyzap");

		public static void Fetch ()
		{
			ad.Load ();
		}

		public static bool IsAvailable ()
		{
			return ad.Ready ();
		}

		public static void Show ()
		{
			ad.Show ();
		}
	}
}

namespace StartApp
{
	public static class StartAppWrapper
	{
		static readonly Interstitial ad = new Interstitial ("StartApp");

		public static void init ()
		{
		}

		public static void loadAd ()
		{
			ad.Load ();
		}

		public static void showAd ()
		{
			ad.Show ();
		}

		public static void showSplash ()
		{
			Console.WriteLine ("StartApp splash shown");
		}
	}
}
