// Stand-in for the Chartboost rewarded-video ad network. There is no network: caching fills one
// rewarded video at once, where the network has ads to give.
using UnityEngine;

namespace ChartboostSDK
{
	public static class Chartboost
	{
		static bool cached;

		/// <summary>Host side: whether the network has videos to give. It belongs to the world, not to
		/// a run of the program, so a new run keeps it.</summary>
		public static bool NetworkFills = true;

		static Chartboost()
		{
			Engine.Resetting += () => cached = false;
		}

		public static bool HasRewardedVideo() => cached;

		/// <summary>Fills one rewarded video at once when the network has one.</summary>
		public static void CacheRewardedVideo() => cached = NetworkFills;
	}
}
