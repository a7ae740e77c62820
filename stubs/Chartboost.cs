// Stand-in for the Chartboost rewarded-video ad network. There is no network: caching fills one
// rewarded video at once, and showing it raises the completed event a watched video would.
using System;
using UnityEngine;

namespace ChartboostSDK
{
	public static class Chartboost
	{
		/// <summary>Raised with the reward when a rewarded video has been watched to the end.</summary>
		public static event Action<int> DidCompleteRewardedVideo;

		static bool cached;

		/// <summary>Host side: the reward each video grants.</summary>
		public static int Reward = 1;

		static Chartboost()
		{
			Engine.Resetting += () => { cached = false; DidCompleteRewardedVideo = null; Reward = 1; };
		}

		public static bool HasRewardedVideo() => cached;

		/// <summary>Fills one rewarded video at once.</summary>
		public static void CacheRewardedVideo() => cached = true;

		/// <summary>Shows the cached video, if any: DidCompleteRewardedVideo, and the cache is empty.</summary>
		public static void ShowRewardedVideo()
		{
			if (!cached) return;
			cached = false;
			DidCompleteRewardedVideo?.Invoke(Reward);
		}
	}
}
