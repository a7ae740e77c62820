/*
 * Connects the game to AdColony rewarded interstitials. Awake subscribes to the SDK's static Ads
 * events, and Start picks an app and zone ID from SceneController's build flags, configures the
 * SDK and requests the first ad. VideoAvailable, mirrored into SceneController.VideoIsAvailable,
 * turns true when an ad arrives and false once an ad opens, expires or reports its reward; expiry
 * and reward both request a new ad. PlayVideoAd stops the music and pauses through SceneController
 * before showing the ad, and the reward result goes back through VideoSucuess or VideoFailed.
 */
using AdColony;
using UnityEngine;
using UnityEngine.UI;

public class GameADCAdManager : MonoBehaviour
{
    /// <summary>
    /// Set by OnRequestInterstitial. Nothing here resets it to null, so PlayVideoAd's null check
    /// only matters before the first ad arrives.
    /// </summary>
    private InterstitialAd Ad = null;

    public string AppIDString;
    public string ZoneString;
    public Text AdColText;

    public bool VideoAvailable;

    public SceneController SceneController;

    /// <summary>
    /// Subscribing in Awake, before Start configures the SDK and requests an ad, means the first
    /// OnRequestInterstitial callback is already handled.
    /// </summary>
    public void Awake()
    {
        Ads.OnRequestInterstitial += delegate (InterstitialAd ad)
        {
            this.Ad = ad;
            this.VideoAvailable = true;
            this.SceneController.VideoIsAvailable = true;
            Debug.Log("Adcolony Ad Available");
        };
        Ads.OnExpiring += delegate (InterstitialAd ad)
        {
            // An expiring ad is replaced at once, and availability stays false until the new ad
            // arrives.
            this.RequestAd();
            this.VideoAvailable = false;
            this.SceneController.VideoIsAvailable = false;
            Debug.Log("Adcolony Ad Expiring");
        };
        Ads.OnRewardGranted += delegate (string zoneId, bool success, string name, int amount)
        {
            // Only the success flag is used; the zone, name and amount are ignored.
            if (success)
            {
                this.SceneController.VideoSucuess();
            }
            else
            {
                this.SceneController.VideoFailed();
            }
            this.VideoAvailable = false;
            this.SceneController.VideoIsAvailable = false;
            RequestAd();
        };

        Ads.OnOpened += delegate (InterstitialAd ad_)
        {
            // Clearing availability once an ad opens keeps the game from offering the same ad
            // twice.
            this.VideoAvailable = false;
            this.SceneController.VideoIsAvailable = false;
        };
        Ads.OnClosed += delegate (InterstitialAd ad_)
        {
        };
    }

    public void Start()
    {
        AdRewardConfigure();
    }

    /// <summary>
    /// Each check below is independent, so when several flags are set, the last matching assignment
    /// wins. FreeVersion takes precedence over AllUnlockedVersion. If no flag matches, the strings
    /// keep the values set in the inspector.
    /// </summary>
    public void AdRewardConfigure()
    {
        if (this.SceneController.FreeVersion)
        {
            if (this.SceneController.AndroidVersion)
            {
                if (this.SceneController.LittleMonsters)
                {
                    AppIDString = "YOUR_ADCOLONY_APP_ID_1";
                    ZoneString = "YOUR_ADCOLONY_ZONE_ID_1";
                }
                if (this.SceneController.LittleDragons)
                {
                    AppIDString = "";
                    ZoneString = "";
                }
                if (this.SceneController.JurassicDinoKids)
                {
                    AppIDString = "YOUR_ADCOLONY_APP_ID_2";
                    ZoneString = "YOUR_ADCOLONY_ZONE_ID_2";
                }
                if (this.SceneController.JurassicBlockWorld)
                {
                    AppIDString = "";
                    ZoneString = "";
                }
            }
            if (this.SceneController.KindleVersion)
            {
                if (this.SceneController.LittleMonsters)
                {
                    AppIDString = "YOUR_ADCOLONY_APP_ID_3";
                    ZoneString = "YOUR_ADCOLONY_ZONE_ID_3";
                }
                if (this.SceneController.LittleDragons)
                {
                    AppIDString = "";
                    ZoneString = "";
                }
                if (this.SceneController.JurassicDinoKids)
                {
                    AppIDString = "YOUR_ADCOLONY_APP_ID_4";
                    ZoneString = "YOUR_ADCOLONY_ZONE_ID_4";
                }
                if (this.SceneController.JurassicBlockWorld)
                {
                    AppIDString = "";
                    ZoneString = "";
                }
            }
            if (this.SceneController.UniversalVersion)
            {
                if (this.SceneController.LittleMonsters)
                {
                    AppIDString = "YOUR_ADCOLONY_APP_ID_5";
                    ZoneString = "YOUR_ADCOLONY_ZONE_ID_5";
                }
                if (this.SceneController.LittleDragons)
                {
                    AppIDString = "";
                    ZoneString = "";
                }
                if (this.SceneController.JurassicDinoKids)
                {
                    AppIDString = "YOUR_ADCOLONY_APP_ID_6";
                    ZoneString = "YOUR_ADCOLONY_ZONE_ID_6";
                }
                if (this.SceneController.JurassicBlockWorld)
                {
                    AppIDString = "";
                    ZoneString = "";
                }
            }
            // The three TV flags are checked only together with JurassicDinoKids, so for other
            // titles they change nothing here. Because these checks come last, they override any
            // earlier platform match for that title.
            if (this.SceneController.IOSTVVersion && this.SceneController.JurassicDinoKids)
            {
                AppIDString = "";
                ZoneString = "";
            }
            if (this.SceneController.AmazonTVVersion && this.SceneController.JurassicDinoKids)
            {
                AppIDString = "YOUR_ADCOLONY_APP_ID_7";
                ZoneString = "YOUR_ADCOLONY_ZONE_ID_7";
            }
            if (this.SceneController.AndroidTVVersion && this.SceneController.JurassicDinoKids)
            {
                AppIDString = "YOUR_ADCOLONY_APP_ID_8";
                ZoneString = "YOUR_ADCOLONY_ZONE_ID_8";
            }
        }
        else if (this.SceneController.AllUnlockedVersion)
        {
            if (this.SceneController.AndroidVersion)
            {
                if (this.SceneController.LittleMonsters)
                {
                    AppIDString = "YOUR_ADCOLONY_APP_ID_9";
                    ZoneString = "YOUR_ADCOLONY_ZONE_ID_9";
                }
                if (this.SceneController.LittleDragons)
                {
                    AppIDString = "";
                    ZoneString = "";
                }
                if (this.SceneController.JurassicDinoKids)
                {
                    AppIDString = "YOUR_ADCOLONY_APP_ID_10";
                    ZoneString = "YOUR_ADCOLONY_ZONE_ID_10";
                }
                if (this.SceneController.JurassicBlockWorld)
                {
                    AppIDString = "";
                    ZoneString = "";
                }
            }
            if (this.SceneController.KindleVersion)
            {
                if (this.SceneController.LittleMonsters)
                {
                    AppIDString = "YOUR_ADCOLONY_APP_ID_11";
                    ZoneString = "YOUR_ADCOLONY_ZONE_ID_11";
                }
                if (this.SceneController.LittleDragons)
                {
                    AppIDString = "";
                    ZoneString = "";
                }
                if (this.SceneController.JurassicDinoKids)
                {
                    AppIDString = "YOUR_ADCOLONY_APP_ID_12";
                    ZoneString = "YOUR_ADCOLONY_ZONE_ID_12";
                }
                if (this.SceneController.JurassicBlockWorld)
                {
                    AppIDString = "";
                    ZoneString = "";
                }
            }
            if (this.SceneController.AmazonUnderVersion)
            {
                if (this.SceneController.LittleMonsters)
                {
                    AppIDString = "";
                    ZoneString = "";
                }
                if (this.SceneController.LittleDragons)
                {
                    AppIDString = "";
                    ZoneString = "";
                }
                if (this.SceneController.JurassicDinoKids)
                {
                    AppIDString = "YOUR_ADCOLONY_APP_ID_13";
                    ZoneString = "YOUR_ADCOLONY_ZONE_ID_13";
                }
                if (this.SceneController.JurassicBlockWorld)
                {
                    AppIDString = "";
                    ZoneString = "";
                }
            }
            if (this.SceneController.UniversalVersion)
            {
                if (this.SceneController.LittleMonsters)
                {
                    AppIDString = "YOUR_ADCOLONY_APP_ID_14";
                    ZoneString = "YOUR_ADCOLONY_ZONE_ID_14";
                }
                if (this.SceneController.LittleDragons)
                {
                    AppIDString = "";
                    ZoneString = "";
                }
                if (this.SceneController.JurassicDinoKids)
                {
                    AppIDString = "YOUR_ADCOLONY_APP_ID_15";
                    ZoneString = "YOUR_ADCOLONY_ZONE_ID_15";
                }
                if (this.SceneController.JurassicBlockWorld)
                {
                    AppIDString = "";
                    ZoneString = "";
                }
            }
            if (this.SceneController.IOSTVVersion && this.SceneController.JurassicDinoKids)
            {
                AppIDString = "";
                ZoneString = "";
            }
            if (this.SceneController.AmazonTVVersion && this.SceneController.JurassicDinoKids)
            {
                AppIDString = "YOUR_ADCOLONY_APP_ID_16";
                ZoneString = "YOUR_ADCOLONY_ZONE_ID_16";
            }
            if (this.SceneController.AndroidTVVersion && this.SceneController.JurassicDinoKids)
            {
                AppIDString = "YOUR_ADCOLONY_APP_ID_17";
                ZoneString = "YOUR_ADCOLONY_ZONE_ID_17";
            }
        }

        // Allows ads in every screen orientation.
        var appOptions = new AppOptions
        {
            AdOrientation = AdOrientationType.AdColonyOrientationAll,
        };
        // Only one zone is registered, and RequestAd requests from that same zone.
        var zoneIds = new string[] { ZoneString };
        Ads.Configure(AppIDString, appOptions, zoneIds);

        // The first ad is requested right after configuring; its arrival is signalled through
        // OnRequestInterstitial.
        RequestAd();
    }

    public void PlayVideoAd()
    {
        // Does nothing until an ad has been received.
        if (this.Ad != null)
        {
            // Music is stopped and the pause listener runs before the ad takes over the screen.
            this.SceneController.MusicTheme.Stop();
            this.SceneController.PauseVideoListener();
            Ads.ShowAd(this.Ad);
        }
    }

    public void RequestAd()
    {
        AdOptions options = new AdOptions();
        // Both pre-ad and post-ad popups are turned off, so the ad plays without extra dialogs.
        options.ShowPrePopup = false;
        options.ShowPostPopup = false;

        Ads.RequestInterstitialAd(ZoneString, options);
    }
}
