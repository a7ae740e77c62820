using ChartboostSDK;
using UnityEngine;

/// <summary>
/// The second rewarded-video network. The menu asks it whether a video is ready.
/// </summary>
public class ChartboostManager : MonoBehaviour {

	public bool RewardedVideoAvailable;

	/// <summary>
	/// Reads whether a rewarded video is cached, and asks for one when none is.
	/// </summary>
	public void VideoAvailableCheck () {
		if(!Chartboost.HasRewardedVideo()) {
			Chartboost.CacheRewardedVideo();
		}
		RewardedVideoAvailable = Chartboost.HasRewardedVideo();
	}
}
