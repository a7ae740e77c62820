/*
 * Drives interstitial and banner ads on Windows 10 through the WSANative wrappers. Start sets up a
 * Vungle interstitial, but only for JurassicDinoKids in free or all-unlocked builds, plus a
 * Microsoft interstitial. RequestAd asks the providers for content, OnAdReady records which ones
 * are ready, and AdShow plays one. AdShow pauses music first and reports completion or
 * cancellation to SceneController. The two ready flags are the state shared by the request, ready
 * and show paths. The banner methods destroy and recreate a Microsoft banner sized by the device
 * flag.
 */
using CI.WSANative.Advertising;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Rewired;

public class W10Ads : MonoBehaviour
{
    public bool VungleTurn;

    /// <summary>
    /// Set by OnAdReady and cleared by AdShow when a Vungle ad is shown. While it is true,
    /// RequestAd skips the Vungle request.
    /// </summary>
    [Header("Vungle Video")]
    public bool isVungleReadyAd = false;

    /// <summary>
    /// Cleared on every RequestAd but not when shown, so a ready Microsoft ad can be shown again
    /// until the next request.
    /// </summary>
    [Header("Microsoft Banner Ads")]
    public bool isMicroSoftReadyAd = false;

	[Header("Microsoft Video Ads")]
	public bool isMicroSoftVideoReadyAd = false;

	public SceneController Script;
    public Text VungleReadyText;
    public Text MicrosoftReadyText;

    [Header("Jurassic Dino Kids")]
    public string JDKFree = "YOUR_VUNGLE_APP_ID_FREE";
	public string JDKUnlocked = "YOUR_VUNGLE_APP_ID_UNLOCKED";


    [Header("Mobile Banner")]
	public string SafariMobileBannerAppID = string.Empty;
	[Header("Tablet/PC Banner")]
	public string SafariTabletBannerAppID = string.Empty;

	// Video Ad String

	[Header("Mobile Video Free")]
	public string JDKMobileVideoAppID = "YOUR_MOBILE_VIDEO_APP_ID_FREE";

	[Header("Tablet/PC Video Free")]
	public string JDKTabletVideoAppID = "YOUR_TABLET_VIDEO_APP_ID_FREE";

	[Header("Mobile Video Unlocked")]
	public string JDKUnlockedMobileVideoAppID = "YOUR_MOBILE_VIDEO_APP_ID_UNLOCKED";

	[Header("Tablet/PC Video Unlocked")]
	public string JDKUnlockedTabletVideoAppID = "YOUR_TABLET_VIDEO_APP_ID_UNLOCKED";

    public void Start()
    {
        CreateVungleAd();
        CreateInterstitialMicrosoftAd();
    }

    public void OnDisable()
    {
    }

    #region Initialise the ad's
    /// <summary>
    /// Create a new vungle ad.
    /// </summary>
    public void CreateVungleAd()
    {
		// Free builds use JDKFree and all-unlocked builds use JDKUnlocked, both only for
		// JurassicDinoKids. Any other case initialises no Vungle ad here.
		if (Script.FreeVersion)
		{
            if (Script.JurassicDinoKids)
            {
                WSANativeInterstitialAd.Initialise(WSAInterstitialAdType.Vungle, JDKFree);
            }
        }
		else
		{
            if (Script.AllUnlockedVersion)
			{
                
                if (Script.JurassicDinoKids)
                {
                    WSANativeInterstitialAd.Initialise(WSAInterstitialAdType.Vungle, JDKUnlocked);
                }
            }
        }
    }

    /// <summary>
    /// Request the interstitial ad from the current providers
    /// </summary>
    public void RequestAd()
    {
        // Set our AdReady
        isMicroSoftReadyAd = false;
		
        // Removing before adding keeps exactly one subscription, however often RequestAd is
        // called.
        WSANativeInterstitialAd.AdReady -= OnAdReady;
        WSANativeInterstitialAd.AdReady += OnAdReady;

        if (!isVungleReadyAd)
        {
		        WSANativeInterstitialAd.RequestAd(WSAInterstitialAdType.Vungle);
           
        }
        // Unlike Vungle, the Microsoft ad is requested on every call.
        WSANativeInterstitialAd.RequestAd(WSAInterstitialAdType.Microsoft);
    }

    void OnAdReady(WSAInterstitialAdType adType)
    {
        if (adType == WSAInterstitialAdType.Microsoft)
            isMicroSoftReadyAd = true;

        if (adType == WSAInterstitialAdType.Vungle)
            isVungleReadyAd = true;
    }

    /// <summary>
    /// This handler and OnAdCancelled are only subscribed in AdShow, so they forward results only
    /// for ads started there.
    /// </summary>
    void OnAdCompleted(WSAInterstitialAdType adType)
    {
        Script.VideoSucuess();
    }

    void OnAdCancelled(WSAInterstitialAdType adType)
    {
        Script.VideoFailed();
    }

    /// <summary>
    /// Unsubscribes all three handlers, so the static events keep no reference to this component
    /// after it is destroyed.
    /// </summary>
    void OnDestroy()
    {
        WSANativeInterstitialAd.AdReady -= OnAdReady;
        WSANativeInterstitialAd.Completed -= OnAdCompleted;
        WSANativeInterstitialAd.Cancelled -= OnAdCancelled;
    }

    /// <summary>
    /// Runs just before each ShowAd: it silences and stops the music, then tells SceneController
    /// that a video is starting.
    /// </summary>
    public void PauseAudio()
    {
        Script.MusicTheme.volume = 0;
        Script.MusicTheme.Stop();
		  Script.PauseVideoListener();
	}
	/// <summary>
	/// Show the interstitial ad from the available ad networks
	/// </summary>
		public void AdShow()
    {
        

        // When neither provider has reported ready, nothing is subscribed or shown.
        if (!isVungleReadyAd && !isMicroSoftReadyAd)
            return;

        WSANativeInterstitialAd.Completed -= OnAdCompleted;
        WSANativeInterstitialAd.Completed += OnAdCompleted;

        WSANativeInterstitialAd.Cancelled -= OnAdCancelled;
        WSANativeInterstitialAd.Cancelled += OnAdCancelled;

        if (isVungleReadyAd && isMicroSoftReadyAd)
        {
            int i;
            // Range(0, 11) yields 0 to 10, and values 0 to 4 pick Vungle. So Vungle wins 5 of 11
            // draws and Microsoft wins 6.
            i = UnityEngine.Random.Range(0, 11);
            if (i < 5)
            {
                PauseAudio();
                // Vungle readiness is used up on show, so the next RequestAd fetches a fresh one.
                isVungleReadyAd = false;
                WSANativeInterstitialAd.ShowAd(WSAInterstitialAdType.Vungle);
            }
            else
            {
                PauseAudio();
                WSANativeInterstitialAd.ShowAd(WSAInterstitialAdType.Microsoft);
            }
        }
        else if (isVungleReadyAd)
        {
            PauseAudio();
            isVungleReadyAd = false;
            WSANativeInterstitialAd.ShowAd(WSAInterstitialAdType.Vungle);
        }
        else if (isMicroSoftReadyAd)
        {
            PauseAudio();
            WSANativeInterstitialAd.ShowAd(WSAInterstitialAdType.Microsoft);
        }
    }

    /// <summary>
    /// Creates a new Interstitial microsoft ad
    /// </summary>
    public void CreateInterstitialMicrosoftAd()
    {
    
   
           WSANativeInterstitialAd.Initialise(WSAInterstitialAdType.Microsoft, "YOUR_MICROSOFT_AD_APP_ID", "YOUR_MICROSOFT_AD_UNIT_ID");
       
	
    }
#endregion
    /// <summary>
    /// Initialising the banner ad's
    /// </summary>
    public void InitialiseBannerMicrosoftAd()
    {
			// The two device checks are independent; with no device flag set, no banner is
			// initialised.
			if (Script.Win10MobileVersion)
			{
                if (Script.JurassicDinoKids)
                {
                    WSANativeBannerAd.Initialise(WSABannerAdType.Microsoft, SafariMobileBannerAppID);
                }
				} 
			
			if(Script.Win10TabletVersion || Script.Win10PCVersion)
			{
                if (Script.JurassicDinoKids)
                {
                    WSANativeBannerAd.Initialise(WSABannerAdType.Microsoft, SafariTabletBannerAppID);
                }
			}
    }

    /// <summary>
    /// Create a banner at the top of the screen
    /// </summary>
    public void CreateBannerTopAd()
    {
        // Any existing banner is destroyed first, so switching between top and bottom leaves only
        // one banner.
        WSANativeBannerAd.Destroy(WSABannerAdType.Microsoft);

			if (Script.Win10MobileVersion)
			{
				 // Mobile banners are 320x50 and tablet or PC banners are 728x90, both centred
				 // horizontally.
				 WSANativeBannerAd.CreatAd(WSABannerAdType.Microsoft, 320, 50, WSAAdVerticalPlacement.Top, WSAAdHorizontalPlacement.Centre);
			}

			if (Script.Win10TabletVersion || Script.Win10PCVersion)
			{
                WSANativeBannerAd.CreatAd(WSABannerAdType.Microsoft, 728, 90, WSAAdVerticalPlacement.Top, WSAAdHorizontalPlacement.Centre);
           }

        WSANativeBannerAd.SetAdVisibility(WSABannerAdType.Microsoft, true);
    }

    /// <summary>
    /// Create a banner at the bottom of the screen
    /// </summary>
    public void CreateBannerBottomAd()
    {
        // Same steps as CreateBannerTopAd, but anchored to the bottom edge.
        WSANativeBannerAd.Destroy(WSABannerAdType.Microsoft);

			if (Script.Win10MobileVersion)
			{
				 WSANativeBannerAd.CreatAd(WSABannerAdType.Microsoft, 320, 50, WSAAdVerticalPlacement.Bottom, WSAAdHorizontalPlacement.Centre);
			}

			if (Script.Win10TabletVersion || Script.Win10PCVersion)
			{
                WSANativeBannerAd.CreatAd(WSABannerAdType.Microsoft, 728, 90, WSAAdVerticalPlacement.Bottom, WSAAdHorizontalPlacement.Centre);
            }

        WSANativeBannerAd.SetAdVisibility(WSABannerAdType.Microsoft, true);
    }

    /// <summary>
    /// Hide the currently showing banner ad
    /// </summary>
    public void HideBannerAd()
    {
        // Only hides the banner; ShowBannerAd makes it visible again without recreating it.
        WSANativeBannerAd.SetAdVisibility(WSABannerAdType.Microsoft, false);
    }

    public void ShowBannerAd()
    {
        WSANativeBannerAd.SetAdVisibility(WSABannerAdType.Microsoft, true);
    }
}
