// Stand-in for the WSANative advertising package of the Windows store: interstitial ads from
// several networks and one banner per network. There is no network: an initialised network's
// request is ready at once, and showing it raises the end of the ad at once and uses it up.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace CI.WSANative.Advertising
{
	public enum WSAInterstitialAdType { Microsoft, Vungle, AdDuplex }

	public enum WSABannerAdType { Microsoft, AdDuplex }

	public enum WSAAdVerticalPlacement { Top, Bottom }

	public enum WSAAdHorizontalPlacement { Left, Centre, Right }

	public static class WSANativeInterstitialAd
	{
		public static event Action<WSAInterstitialAdType> AdReady;
		public static event Action<WSAInterstitialAdType> Completed;
		public static event Action<WSAInterstitialAdType> Cancelled;

		static readonly Dictionary<WSAInterstitialAdType, string> appIds = new Dictionary<WSAInterstitialAdType, string>();
		static readonly HashSet<WSAInterstitialAdType> ready = new HashSet<WSAInterstitialAdType>();

		/// <summary>Host side: false makes the viewer close the ad early, raising Cancelled.</summary>
		public static bool ViewerWatchesToEnd = true;

		static WSANativeInterstitialAd()
		{
			Engine.Resetting += () =>
			{
				AdReady = null;
				Completed = null;
				Cancelled = null;
				appIds.Clear();
				ready.Clear();
				ViewerWatchesToEnd = true;
			};
		}

		public static void Initialise(WSAInterstitialAdType type, string appId) => appIds[type] = appId;

		public static void Initialise(WSAInterstitialAdType type, string appId, string adUnitId) => appIds[type] = appId;

		/// <summary>For an initialised network the ad is ready at once and AdReady is raised.</summary>
		public static void RequestAd(WSAInterstitialAdType type)
		{
			if (!appIds.ContainsKey(type)) return;
			ready.Add(type);
			AdReady?.Invoke(type);
		}

		/// <summary>Shows a ready ad: Completed (Cancelled when the viewer leaves early); it is used up.</summary>
		public static void ShowAd(WSAInterstitialAdType type)
		{
			if (!ready.Remove(type)) return;
			if (ViewerWatchesToEnd) Completed?.Invoke(type);
			else Cancelled?.Invoke(type);
		}

		/// <summary>Host side.</summary>
		public static bool IsInitialised(WSAInterstitialAdType type) => appIds.ContainsKey(type);

		/// <summary>Host side.</summary>
		public static bool IsReady(WSAInterstitialAdType type) => ready.Contains(type);
	}

	/// <summary>Host side: a banner on the screen as the program placed it.</summary>
	public class WSABanner
	{
		public int Width { get; internal set; }
		public int Height { get; internal set; }
		public WSAAdVerticalPlacement Vertical { get; internal set; }
		public WSAAdHorizontalPlacement Horizontal { get; internal set; }
		public bool Visible { get; internal set; }
	}

	public static class WSANativeBannerAd
	{
		static readonly Dictionary<WSABannerAdType, string> appIds = new Dictionary<WSABannerAdType, string>();
		static readonly Dictionary<WSABannerAdType, WSABanner> banners = new Dictionary<WSABannerAdType, WSABanner>();

		static WSANativeBannerAd()
		{
			Engine.Resetting += () => { appIds.Clear(); banners.Clear(); };
		}

		public static void Initialise(WSABannerAdType type, string appId) => appIds[type] = appId;

		/// <summary>Creates the network's banner, visible, in place of any it had.</summary>
		public static void CreatAd(WSABannerAdType type, int width, int height, WSAAdVerticalPlacement verticalPlacement, WSAAdHorizontalPlacement horizontalPlacement)
		{
			banners[type] = new WSABanner
			{
				Width = width,
				Height = height,
				Vertical = verticalPlacement,
				Horizontal = horizontalPlacement,
				Visible = true
			};
		}

		/// <summary>Shows or hides the banner; nothing when there is none.</summary>
		public static void SetAdVisibility(WSABannerAdType type, bool visible)
		{
			if (banners.TryGetValue(type, out WSABanner banner)) banner.Visible = visible;
		}

		public static void Destroy(WSABannerAdType type) => banners.Remove(type);

		/// <summary>Host side: the network's banner, or null when there is none.</summary>
		public static WSABanner Banner(WSABannerAdType type) => banners.TryGetValue(type, out WSABanner banner) ? banner : null;

		/// <summary>Host side.</summary>
		public static bool IsInitialised(WSABannerAdType type) => appIds.ContainsKey(type);
	}
}
