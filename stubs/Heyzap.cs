// Stand-in for the Heyzap ad network: a fetch puts an ad in stock after fetchTime seconds of game time,
// and a shown ad closes at once. It writes what it shows.
using UnityEngine;

namespace Heyzap
{
	public static class HeyzapAds
	{
		public const int FLAG_NO_OPTIONS	=	0;
		/// <summary>
		/// How long a fetch takes, in seconds of game time.
		/// </summary>
		public static float fetchTime	=	1f;

		/// <summary>
		/// Starts a new session with nothing in stock.
		/// </summary>
		public static void Start(string publisherId, int options)
		{
			HZInterstitialAd.stock	=	new AdStock();
			HZIncentivizedAd.stock	=	new AdStock();
			Debug.Log("Heyzap: started for " + publisherId);
		}
	}

	class AdStock
	{
		float readyAt	=	float.MaxValue;

		public void Fetch() { readyAt = System.Math.Min(readyAt, Time.time + HeyzapAds.fetchTime); }
		public bool IsAvailable() { return Time.time >= readyAt; }

		public bool Take(string kind)
		{
			if(!IsAvailable())	return false;
			readyAt	=	float.MaxValue;
			Debug.Log("Heyzap: shows " + kind);
			return true;
		}
	}

	public static class HZInterstitialAd
	{
		public delegate void AdDisplayListener(string state, string tag);
		internal static AdStock stock	=	new AdStock();
		static AdDisplayListener listener;

		public static void SetDisplayListener(AdDisplayListener displayListener) { listener = displayListener; }
		public static void Fetch() { stock.Fetch(); }
		public static bool IsAvailable() { return stock.IsAvailable(); }

		public static void Show()
		{
			if(stock.Take("an interstitial") && listener != null)
			{
				listener("show", "");
				listener("hide", "");
			}
		}
	}

	public static class HZIncentivizedAd
	{
		internal static AdStock stock	=	new AdStock();

		public static void Fetch() { stock.Fetch(); }
		public static bool IsAvailable() { return stock.IsAvailable(); }
		public static void Show() { stock.Take("a rewarded video"); }
	}
}
