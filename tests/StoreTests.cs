using System.Linq;
using AdColony;
using CI.WSANative.Advertising;
using PlayFab;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;
using static SceneStart;

/// <summary>Purchases, rewarded video, the Windows ads, and login with cloud data, through the
/// stand-ins. Both scenes play the free Android build.</summary>
public class StoreTests
{
	/// <summary>J30: the store starts with the edition's products; the store declines a purchase,
	/// which says so and unlocks nothing, in this run or the next; a purchase that a test makes pay
	/// unlocks its character, or all of them, and restoring on an Apple platform delivers it again.</summary>
	[Fact]
	public void PurchasesFailUnlessPaidAndPaidOnesUnlock()
	{
		GameScene scene = Started(Scenes.Vitals);
		string[] ids = UnityPurchasing.initialisedStore.products.all.Select(p => p.definition.id).ToArray();
		Assert.Equal(scene.Store.JurassicDinoKidsIAP.Where(id => id != ""), ids);

		scene.States[1].PlayAsMe();
		scene.Menu.PurchaseOneCharacter();
		Assert.Equal("IAP Failed", scene.Menu.IAPStatusText.text);
		Assert.False(scene.Store.PurchaseInProgress || scene.States[1].IsPlayable);
		Assert.Equal(0, PlayerPrefs.GetInt("UnlockedItem1"));
		scene = Scenes.Build(Scenes.Vitals, 1, keepPrefs: true);
		Assert.False(scene.States[1].IsPlayable);

		Engine.Frame();
		UnityPurchasing.PayNextPurchaseInTest();
		scene.States[1].PlayAsMe();
		scene.Menu.PurchaseOneCharacter();
		Assert.Equal("IAP Purchased", scene.Menu.IAPStatusText.text);
		Assert.Equal(1, PlayerPrefs.GetInt("UnlockedItem1"));
		Assert.True(scene.States[1].IsPlayable);
		Assert.False(scene.States[2].IsPlayable);

		PlayerPrefs.DeleteAll();
		scene.Store.RestorePurchases();
		Assert.Equal(0, PlayerPrefs.GetInt("UnlockedItem1"));
		Application.platform = RuntimePlatform.IPhonePlayer;
		scene.Store.RestorePurchases();
		Assert.Equal(1, PlayerPrefs.GetInt("UnlockedItem1"));

		UnityPurchasing.PayNextPurchaseInTest();
		scene.Menu.PurchaseAllCharacters();
		Assert.Equal(1, PlayerPrefs.GetInt("AllUnlockedVersion"));
		Assert.All(scene.States, s => Assert.True(s.IsPlayable));
		scene = Scenes.Build(Scenes.Vitals, 1, keepPrefs: true);
		Assert.True(scene.SceneController.AllUnlockedVersion);
		Assert.All(scene.States, s => Assert.True(s.IsPlayable));
	}

	/// <summary>The round's store sells its own characters, under the Mac ids on a Mac; paying for one
	/// unlocks it on the menu.</summary>
	[Fact]
	public void EachEditionAndStoreSellsItsOwnIds()
	{
		GameScene scene = Scenes.Build(Scenes.Round);
		scene.SceneController.MacVersion = true;
		Engine.Frame();
		Product[] products = UnityPurchasing.initialisedStore.products.all;
		Assert.Equal(scene.Store.LittleMonstersMacIAP.Where(id => id != ""), products.Select(p => p.definition.id));
		Assert.Contains(products, p => p.definition.id == "littlemonsters.teddy.mac");
		UnityPurchasing.PayNextPurchaseInTest();
		scene.Menu.BuyCharacter(10);
		scene.Menu.PurchaseOneCharacter();
		Assert.True(scene.Menu.CharacterPlayMeButtonObj[10].activeSelf);
	}

	/// <summary>J31: the edition's ids are configured, the ready ad lights VideoIsAvailable, playing it
	/// pauses the game and stops the music, and the reward refills the vital RewardsChoose chose; a
	/// video not watched to the end refills nothing. The menu's unlock is J25's.</summary>
	[Fact]
	public void RewardedVideoRefillsTheChosenVital()
	{
		GameScene scene = Started(Scenes.Vitals);
		SceneController sc = scene.SceneController;
		Assert.Equal("YOUR_ADCOLONY_APP_ID_2", Ads.ConfiguredAppId);
		Assert.Equal(new[] { "YOUR_ADCOLONY_ZONE_ID_2" }, Ads.ConfiguredZones);
		Assert.True(scene.Ads.VideoAvailable && sc.VideoIsAvailable);
		AnimationStates me = scene.States[0];
		me.Water = 20;
		me.AdButtonOpen();
		Assert.Equal(2, sc.RewardNo);
		bool pausedDuring = false;
		Ads.OnOpened += ad => pausedDuring = sc.Pause && !sc.MusicTheme.isPlaying;
		scene.Ads.PlayVideoAd();
		Assert.True(pausedDuring);
		Assert.Equal(100, me.Water);
		Assert.Equal("100%", me.WaterPercent.text);
		Assert.False(sc.Pause);
		Assert.True(sc.MusicTheme.isPlaying && scene.Ads.VideoAvailable);

		Ads.ViewerWatchesToEnd = false;
		me.Water = 20;
		scene.Ads.PlayVideoAd();
		Assert.Equal(20, me.Water);
		Assert.False(sc.Pause);
	}

	/// <summary>Which ids each edition and store gets: the last matching flag wins, and an edition with
	/// no ids of its own configures none, so no ad is ever ready.</summary>
	[Fact]
	public void AdIdsFollowEditionAndStore()
	{
		GameScene scene = Started(Scenes.Round);
		Assert.Equal("YOUR_ADCOLONY_APP_ID_1", scene.Ads.AppIDString);
		SceneController sc = scene.SceneController;
		sc.KindleVersion = true;
		scene.Ads.AdRewardConfigure();
		Assert.Equal("YOUR_ADCOLONY_APP_ID_3", Ads.ConfiguredAppId);
		sc.FreeVersion = false;
		sc.AllUnlockedVersion = true;
		scene.Ads.AdRewardConfigure();
		Assert.Equal("YOUR_ADCOLONY_ZONE_ID_11", scene.Ads.ZoneString);

		int filled = 0;
		Ads.OnRequestInterstitial += ad => filled++;
		sc.FreeVersion = true;
		sc.LittleMonsters = false;
		sc.LittleDragons = true;
		scene.Ads.AdRewardConfigure();
		Assert.Equal("", scene.Ads.AppIDString);
		Assert.Equal(0, filled);
	}

	/// <summary>J32: the Windows ads: both networks become ready; showing one pauses the music, and
	/// its end refills the vital that is lowest then and resumes the game, ad after ad; banners are
	/// made top or bottom at the device's size, shown and hidden.</summary>
	[Fact]
	public void WindowsAdsRewardAndBannersFollowTheDevice()
	{
		GameScene scene = Started(Scenes.Vitals);
		SceneController sc = scene.SceneController;
		W10Ads ads = scene.W10Ads;
		sc.AndroidVersion = false;
		sc.Win10MobileVersion = true;
		Assert.True(WSANativeInterstitialAd.IsInitialised(WSAInterstitialAdType.Vungle) && WSANativeInterstitialAd.IsInitialised(WSAInterstitialAdType.Microsoft));
		bool silentDuring = false;
		WSANativeInterstitialAd.Completed += type => silentDuring = sc.MusicTheme.volume == 0f && !sc.MusicTheme.isPlaying && sc.Pause;
		ads.RequestAd();
		Assert.True(ads.isVungleReadyAd && ads.isMicroSoftReadyAd);
		// Drawn from this seed, both ads are Vungle's.
		UnityEngine.Random.InitState(1);
		scene.States[0].Food = 10;
		sc.RewardsChoose();
		ads.AdShow();
		Assert.True(silentDuring);
		Assert.Equal(100, scene.States[0].Food);
		Assert.False(sc.Pause);
		ads.RequestAd();
		scene.States[0].Water = 5;
		sc.RewardsChoose();
		silentDuring = false;
		ads.AdShow();
		Assert.True(silentDuring);
		Assert.Equal(100, scene.States[0].Water);
		Assert.False(sc.Pause);

		// A video for a character unlocks it, once per video.
		GameScene round = Started(Scenes.Round);
		foreach (int character in new[] { 7, 8 })
		{
			round.Menu.WatchVideoCharacter(character);
			round.W10Ads.RequestAd();
			round.W10Ads.AdShow();
			Assert.Equal(1, PlayerPrefs.GetInt("UnlockedItem" + character));
		}

		ads.InitialiseBannerMicrosoftAd();
		ads.CreateBannerTopAd();
		WSABanner banner = WSANativeBannerAd.Banner(WSABannerAdType.Microsoft);
		Assert.Equal((320, 50, WSAAdVerticalPlacement.Top, true), (banner.Width, banner.Height, banner.Vertical, banner.Visible));
		ads.HideBannerAd();
		Assert.False(WSANativeBannerAd.Banner(WSABannerAdType.Microsoft).Visible);
		ads.ShowBannerAd();
		Assert.True(WSANativeBannerAd.Banner(WSABannerAdType.Microsoft).Visible);
		sc.Win10MobileVersion = false;
		sc.Win10PCVersion = true;
		ads.CreateBannerBottomAd();
		banner = WSANativeBannerAd.Banner(WSABannerAdType.Microsoft);
		Assert.Equal((728, 90, WSAAdVerticalPlacement.Bottom), (banner.Width, banner.Height, banner.Vertical));
	}

	/// <summary>J33: the Android login gets a player id; the first login uploads the local best scores
	/// and marks the data complete; a later login reads the scores back.</summary>
	[Fact]
	public void LoginUploadsFirstAndReadsBackLater()
	{
		GameScene scene = Started(Scenes.Vitals);
		PlayFabControl cloud = scene.Cloud;
		string id = PlayFabClientAPI.SessionPlayFabId;
		Assert.False(string.IsNullOrEmpty(id));
		Assert.Equal(id, cloud.PlayerIDText.text);
		Assert.Equal("FabPlay Logged In", cloud.FabPlayText.text);
		Assert.Equal("True", PlayFabClientAPI.StoredValue(id, "dataComplete"));
		Assert.Equal("0", PlayFabClientAPI.StoredValue(id, "Best_Score_10"));
		cloud.SetUserSingleBestScorData(3, 77);
		cloud.GoogleLogin();
		Assert.Equal(id, PlayFabClientAPI.SessionPlayFabId);
		Assert.Equal(77, cloud.BestScore[2]);
		Assert.True(cloud.OldDataRead);

		// Data not marked complete, with no reload key, is uploaded again.
		cloud.SetSingleUserData("dataComplete", "False");
		cloud.GoogleLogin();
		Assert.Equal("True", PlayFabClientAPI.StoredValue(id, "dataComplete"));
	}

	/// <summary>A device with no id cannot log in: the login panel hides. On iOS the device login is
	/// used instead.</summary>
	[Fact]
	public void LoginWithNoDeviceIdFails()
	{
		string device = SystemInfo.deviceUniqueIdentifier;
		try
		{
			SystemInfo.deviceUniqueIdentifier = "";
			GameScene scene = Scenes.Build(Scenes.Vitals);
			Assert.False(scene.Cloud.PlayFabLoggedin || scene.Login.FBLoginObj.activeSelf);
			Assert.Null(PlayFabClientAPI.SessionPlayFabId);

			SystemInfo.deviceUniqueIdentifier = device;
			scene.SceneController.AndroidVersion = false;
			scene.SceneController.UniversalVersion = true;
			var go = new GameObject("PlayFabLogin");
			PlayFabLogin login = go.AddComponent<PlayFabLogin>();
			login.FBLoginObj = scene.Login.FBLoginObj;
			login.PlayFabControl = scene.Cloud;
			login.SceneController = scene.SceneController;
			scene.Cloud.PlayFabLogin = login;
			Engine.Activate(go);
			Assert.True(scene.Cloud.PlayFabLoggedin && login.FBLoginObj.activeSelf);
			Assert.False(login.enabled);
		}
		finally
		{
			SystemInfo.deviceUniqueIdentifier = device;
		}
	}
}
