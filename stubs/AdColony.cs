// Stand-in for the AdColony video ad package: configuration by app id and zones, interstitial ad
// requests and showing, reported through the Ads events. There is no network: a request for a
// configured zone is filled at once with a blank ad, and showing it plays nothing but raises the
// events a watched ad would.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace AdColony
{
	public enum AdOrientationType
	{
		AdColonyOrientationPortrait,
		AdColonyOrientationLandscape,
		AdColonyOrientationAll
	}

	public class AppOptions
	{
		public AdOrientationType AdOrientation { get; set; } = AdOrientationType.AdColonyOrientationAll;
	}

	public class AdOptions
	{
		public bool ShowPrePopup { get; set; }
		public bool ShowPostPopup { get; set; }
	}

	/// <summary>A filled ad for one zone; it can be shown once, and not after it has expired.</summary>
	public class InterstitialAd
	{
		public string zoneId { get; internal set; }
		public bool expired { get; internal set; }

		/// <summary>Whether it has been shown already.</summary>
		public bool shown { get; internal set; }
	}

	public static class Ads
	{
		public static event Action<InterstitialAd> OnRequestInterstitial;
		public static event Action<InterstitialAd> OnExpiring;

		/// <summary>Raised with the zone, whether the viewer watched to the end, the reward's name
		/// and amount.</summary>
		public static event Action<string, bool, string, int> OnRewardGranted;
		public static event Action<InterstitialAd> OnOpened;
		public static event Action<InterstitialAd> OnClosed;

		static readonly List<string> zones = new List<string>();

		/// <summary>Host side: false makes the viewer skip, so the reward comes with success false.</summary>
		public static bool ViewerWatchesToEnd = true;

		/// <summary>Host side: the app id last configured; null before Configure.</summary>
		public static string ConfiguredAppId { get; private set; }

		/// <summary>Host side: the zones last configured.</summary>
		public static IReadOnlyList<string> ConfiguredZones => zones;

		static Ads()
		{
			Engine.Resetting += () =>
			{
				OnRequestInterstitial = null;
				OnExpiring = null;
				OnRewardGranted = null;
				OnOpened = null;
				OnClosed = null;
				zones.Clear();
				ConfiguredAppId = null;
				ViewerWatchesToEnd = true;
			};
		}

		public static void Configure(string appId, AppOptions options, string[] zoneIds)
		{
			ConfiguredAppId = appId;
			zones.Clear();
			if (zoneIds != null)
				foreach (string zone in zoneIds)
					if (!string.IsNullOrEmpty(zone)) zones.Add(zone);
		}

		/// <summary>A zone configured under a non-empty app id is filled at once with a new ad;
		/// any other request gets no answer.</summary>
		public static void RequestInterstitialAd(string zoneId, AdOptions adOptions)
		{
			if (string.IsNullOrEmpty(ConfiguredAppId) || string.IsNullOrEmpty(zoneId) || !zones.Contains(zoneId)) return;
			OnRequestInterstitial?.Invoke(new InterstitialAd { zoneId = zoneId });
		}

		/// <summary>Plays the ad: opened, the reward (success when the viewer watched to the end),
		/// closed. An expired or already shown ad does nothing.</summary>
		public static void ShowAd(InterstitialAd ad)
		{
			if (ad == null || ad.expired || ad.shown) return;
			ad.shown = true;
			OnOpened?.Invoke(ad);
			OnRewardGranted?.Invoke(ad.zoneId, ViewerWatchesToEnd, "", 1);
			OnClosed?.Invoke(ad);
		}
	}
}
