using System.Linq;
using ChartboostSDK;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using Xunit;
using static SceneStart;

/// <summary>The menu and the capture-the-flag round; characters 2 and 9 are always playable.</summary>
public class RoundTests
{
	/// <summary>A round begun with the given character picked on the menu.</summary>
	static GameScene Playing(int player)
	{
		GameScene scene = Started(Scenes.Round);
		scene.Menu.PlayMe(player);
		return scene;
	}

	/// <summary>A round with only the given characters (the first one the player), its flag held by
	/// the second.</summary>
	static GameScene RoundWith(params int[] characters)
	{
		GameScene scene = Playing(characters[0]);
		for (int i = 0; i < 15; i++) scene.Animals[i].gameObject.SetActive(characters.Contains(i));
		scene.Animals[characters[1]].transform.position = scene.CTF.FlagTransform.position;
		for (int i = 0; i < 10 && !scene.CTF.InHand; i++) Engine.Frame();
		return scene;
	}

	/// <summary>J25: the saved unlocks and the two free characters get Play, the rest Buy; the buy and
	/// watch-video screens show the chosen character; the match length is saved and restored; a watched
	/// video unlocks the character chosen on its screen.</summary>
	[Fact]
	public void MenuOffersPlayOrBuyAndRemembersTheMatchLength()
	{
		Engine.Reset();
		PlayerPrefs.SetInt("UnlockedItem5", 1);
		PlayerPrefs.SetInt("GameTime", 15);
		GameScene scene = Scenes.Build(Scenes.Round, 1, keepPrefs: true);
		Menu menu = scene.Menu;
		int[] playable = Enumerable.Range(0, 15).Where(i => menu.CharacterPlayMeButtonObj[i].activeSelf).ToArray();
		Assert.Equal(new[] { 2, 5, 9 }, playable);
		Assert.All(Enumerable.Range(0, 15), i => Assert.NotEqual(playable.Contains(i), menu.CharacterBuyMeButtonObj[i].activeSelf));
		Assert.Equal("15:00", menu.GameTimetext.text);
		Assert.Equal(15f, scene.Timer.minutes);
		menu.ChangeTime(8);
		Assert.Equal(8, PlayerPrefs.GetInt("GameTime"));

		menu.BuyCharacter(4);
		Assert.True(menu.BuyCharacterObj.activeSelf);
		Assert.Same(menu.CharactersSprite[4], menu.CharactersImage.sprite);
		Assert.Same(menu.BeginBuyCharacterTA, menu.BuyCharacterDir.played);

		Engine.Frame();
		menu.WatchVideoCharacter(7);
		Assert.True(menu.WatchVideoObj.activeSelf);
		Assert.Same(menu.CharactersSprite[7], menu.VideoCharactersImage.sprite);
		menu.PlayVideo();
		Assert.Equal(1, PlayerPrefs.GetInt("UnlockedItem7"));
		Assert.True(menu.CharacterPlayMeButtonObj[7].activeSelf);
	}

	/// <summary>The video indicators stay hidden while neither network has a video, and the menu's
	/// poll shows them once one is ready.</summary>
	[Fact]
	public void VideoIndicatorsShowOnceAVideoIsReady()
	{
		Chartboost.NetworkFills = false;
		try
		{
			GameScene scene = Scenes.Build(Scenes.Round);
			scene.SceneController.FreeVersion = false;
			Engine.Run(2f);
			Assert.False(scene.Menu.EyesAdvertObj.activeSelf || scene.Menu.VideoEyesObj.Any(e => e.activeSelf));
			scene.SceneController.FreeVersion = true;
			scene.Ads.AdRewardConfigure();
			Engine.Run(1.5f);
			Assert.True(scene.Menu.EyesAdvertObj.activeSelf && scene.Menu.VideoEyesObj.All(e => e.activeSelf));
		}
		finally
		{
			Chartboost.NetworkFills = true;
		}
	}

	/// <summary>J26: Play makes the chosen character alone controllable and the radar's player, updates
	/// the ranking, shows the game, hides the menu and begins the round.</summary>
	[Fact]
	public void PlayMeStartsTheRoundWithTheChosenCharacter()
	{
		GameScene scene = Playing(9);
		Assert.Equal(new[] { 9 }, Enumerable.Range(0, 15).Where(i => scene.Animals[i].AnimalControlable));
		Assert.Equal(new[] { 9 }, Enumerable.Range(0, 15).Where(i => scene.CTF.Character_FX_3DRadar_RID[i].IsPlayer));
		Assert.Equal(9, scene.CTF.CharacterControlableNo);
		Assert.Equal("1st", scene.CTF.CharacterRankingText.text);
		Assert.True(scene.SceneController.GameObj.activeSelf);
		Assert.False(scene.SceneController.MenuObj.activeSelf || scene.SceneController.Pause);
		Assert.Equal(1, scene.SceneController.RoundNo);
		Assert.Same(scene.Menu.CharactersSprite[9], scene.Menu.GameCharactersImage.sprite);
	}

	/// <summary>J27: the flag and boosters wait on spawns; picking the flag up scores 5 and lights
	/// the boosters; a rival takes it only after the grace count; carrying it home scores 1 and
	/// places a new flag.</summary>
	[Fact]
	public void CaptureTheFlagScoresPickupStealAndHome()
	{
		GameScene scene = Playing(9);
		CTF ctf = scene.CTF;
		Vector3[] spawns = scene.SceneController.Spawns.Select(t => t.position).ToArray();
		Vector3[] boosters = ctf.SpeedBoosterTransform.Select(t => t.position).ToArray();
		Assert.All(boosters.Append(ctf.FlagTransform.position), p => Assert.Contains(p, spawns));
		Assert.True(scene.SceneController.SpawnTaken[System.Array.IndexOf(spawns, ctf.FlagTransform.position)]);
		Assert.DoesNotContain(ctf.FlagTransform.position, boosters);
		Assert.True(ctf.FlagSpawnObj.activeSelf);
		Assert.DoesNotContain(ctf.SpeedBoosterObj, b => b.activeSelf);

		scene = RoundWith(9, 4, 6);
		ctf = scene.CTF;
		Assert.Equal(4, ctf.InHandNo);
		Assert.Equal(5, ctf.CharacterScore[4]);
		Assert.All(ctf.SpeedBoosterObj, b => Assert.True(b.activeSelf));
		Assert.Equal(0, ctf.Character_FX_3DRadar_RID[4].MainClass[0]);
		Transform carrier = scene.Animals[4].transform, rival = scene.Animals[6].transform;
		for (int i = 0; i < 70; i++)
		{
			carrier.position = new Vector3(90f, 0f, 90f);
			rival.position = carrier.position + Vector3.right;
			Engine.Frame();
		}
		Assert.Equal(4, ctf.InHandNo);
		for (int i = 0; i < 60 && ctf.InHandNo == 4; i++)
		{
			rival.position = carrier.position + Vector3.right;
			// Seeded so that the stealing frame's chase roll comes up.
			Random.InitState(13);
			Engine.Frame();
		}
		Assert.Equal(6, ctf.InHandNo);
		Assert.Equal(ctf.Character_Original_RID[4], ctf.Character_FX_3DRadar_RID[4].MainClass[0]);
		NavMeshAgent thief = scene.Animals[6].AnimalNavMeshAgent;
		Assert.Equal((ctf.HomeBaseTransform.position, 0.9f * scene.Animals[6].MaxSpeed), (thief.destination, thief.speed));

		rival.position = ctf.HomeBaseTransform.position;
		for (int i = 0; i < 6 && ctf.InHand; i++) Engine.Frame();
		Assert.False(ctf.InHand);
		Assert.Equal(1, ctf.CharacterScore[6]);
		Assert.True(ctf.HomeBaseAudioSource.isPlaying && ctf.FlagSpawnObj.activeSelf);

		// The player who carries is slowed to 9, and back to 11 once robbed.
		scene = RoundWith(9, 9, 6);
		ctf = scene.CTF;
		Assert.Equal(9f, scene.Animals[9].MaxSpeed);
		for (int i = 0; i < 300 && ctf.InHandNo == 9; i++)
		{
			scene.Animals[6].transform.position = scene.Animals[9].transform.position + Vector3.right;
			Engine.Frame();
		}
		Assert.Equal(6, ctf.InHandNo);
		Assert.Equal(11f, scene.Animals[9].MaxSpeed);
	}

	/// <summary>A booster speeds the player to 18 for 40 of its turns, then back to 11; an AI heads
	/// for a booster within 18 and its agent runs at 18.</summary>
	[Fact]
	public void BoostersLastFortyTurns()
	{
		GameScene scene = RoundWith(9, 4, 6);
		CTF ctf = scene.CTF;
		Transform carrier = scene.Animals[4].transform;
		void Hold() { carrier.position = new Vector3(90f, 0f, 90f); Engine.Frame(); }
		scene.Animals[9].transform.position = ctf.SpeedBoosterTransform[0].position;
		for (int i = 0; i < 3 && !ctf.SpeedBoosting[9]; i++) Hold();
		Assert.True(ctf.SpeedBoosting[9]);
		Assert.False(ctf.SpeedBoosterObj[0].activeSelf);
		Assert.Equal(0.7f, ctf.SpeedBoosterAudio.volume);
		int turns = 0, count = ctf.SpeedBoostingCount[9];
		while (ctf.SpeedBoosting[9] && turns < 100)
		{
			Hold();
			if (ctf.SpeedBoostingCount[9] == count) continue;
			count = ctf.SpeedBoostingCount[9];
			turns++;
			if (ctf.SpeedBoosting[9]) Assert.Equal(18f, scene.Animals[9].MaxSpeed);
		}
		Assert.Equal(40, turns);
		Assert.Equal(11f, scene.Animals[9].MaxSpeed);

		scene.Animals[6].transform.position = ctf.SpeedBoosterTransform[1].position + new Vector3(10f, 0f, 0f);
		for (int i = 0; i < 300 && !ctf.SpeedBoosting[6]; i++) Hold();
		Assert.True(ctf.SpeedBoosting[6]);
		Assert.False(ctf.SpeedBoosterObj[1].activeSelf);
		for (int i = 0; i < 3; i++) Hold();
		Assert.Equal(18f, scene.Animals[6].AnimalNavMeshAgent.speed);

		// An AI carrier that takes a booster on its way heads home again.
		carrier.position = ctf.SpeedBoosterTransform[2].position + new Vector3(10f, 0f, 0f);
		void Alone() { scene.Animals[6].transform.position = new Vector3(-90f, 0f, -90f); Engine.Frame(); }
		for (int i = 0; i < 300 && !ctf.SpeedBoosting[4]; i++) Alone();
		Assert.True(ctf.SpeedBoosting[4]);
		for (int i = 0; i < 3; i++) Alone();
		Assert.Equal(ctf.HomeBaseTransform.position, scene.Animals[4].AnimalNavMeshAgent.destination);
	}

	/// <summary>The ranking: ties share the better rank, past RankingNeededNo it shows in trouble,
	/// and the pause ranking gives every other character its own slot by score.</summary>
	[Fact]
	public void RankingTiesShareTheBetterRank()
	{
		GameScene scene = Playing(9);
		CTF ctf = scene.CTF;
		int[] scores = { 7, 0, 7, 0, 5, 0, 0, 7, 0, 5, 0, 0, 0, 0, 0 };
		scores.CopyTo(ctf.CharacterScore, 0);
		ctf.RankingUpdate();
		Assert.Equal("4th", ctf.CharacterRankingText.text);
		Assert.Equal(ctf.RankInTroubleCol, ctf.CharacterRankingText.color);
		Assert.Equal(new[] { "7", "7", "7", "5", "0" }, ctf.CharacterRankingScoreText.Take(5).Select(t => t.text));
		Assert.Equal(13, ctf.CharacterRanking.Max());
		Assert.Equal(14, ctf.CharacterRanking.Where((r, i) => i != 9).Distinct().Count());
		ctf.CharacterScore[9] = 7;
		ctf.RankingUpdate();
		Assert.Equal("1st", ctf.CharacterRankingText.text);
		Assert.Equal(ctf.RankSafeCol, ctf.CharacterRankingText.color);
	}

	/// <summary>J28: the menu's chosen minutes count down to 0:00, with the sound in the last minute.</summary>
	[Fact]
	public void TimerCountsTheChosenMinutesDownToZeroSoundingInTheLastMinute()
	{
		GameScene scene = Scenes.Build(Scenes.Round);
		TimeCountDown timer = scene.Timer;
		scene.Menu.ChangeTime(5);
		Assert.Equal("5:00", scene.Menu.GameTimetext.text);
		scene.Menu.PlayMe(2);
		Engine.Frame();
		Assert.Equal("4:59", timer.timerText.text);
		Engine.Run(4 * 59f - 1f);
		Assert.False(timer.TimerAudio.isPlaying);
		Engine.Run(3f);
		Assert.True(timer.TimerAudio.isPlaying);
		Assert.StartsWith("0:5", timer.timerText.text);
		Engine.Run(60f);
		Assert.Equal("0:00", timer.timerText.text);
	}

	/// <summary>The timer's rules: at zero seconds a minute rolls over to :59, and seconds under ten
	/// are written with a leading zero.</summary>
	[Fact]
	public void TimerRollsOverAMinuteAndPadsSingleDigitSeconds()
	{
		Engine.Reset();
		var go = new GameObject("Timer");
		TimeCountDown timer = go.AddComponent<TimeCountDown>();
		timer.timerText = go.AddComponent<Text>();
		timer.TimerAudio = go.AddComponent<AudioSource>();
		timer.minutes = 3;
		timer.seconds = 0.25f;
		Engine.Activate(go);
		Engine.Run(0.5f);
		Assert.Equal(2f, timer.minutes);
		Assert.Equal("2:59", timer.timerText.text);
		timer.seconds = 9.3f;
		Engine.Run(0.1f);
		Assert.Equal("2:09", timer.timerText.text);
	}

	/// <summary>J29: the switch starts or stops the theme and shows the matching marker.</summary>
	[Fact]
	public void MusicSwitchPlaysOrStopsTheThemeWithItsMarker()
	{
		GameScene scene = Started(Scenes.Round);
		MusicOnOff music = scene.Music;
		AudioSource theme = scene.SceneController.MusicTheme;
		Assert.True(theme.isPlaying && music.MusicOnObj.activeSelf && !music.MusicOffObj.activeSelf);
		music.MusicClicked();
		Assert.False(theme.isPlaying || scene.SceneController.MusicOn || music.MusicOnObj.activeSelf);
		Assert.True(music.MusicOffObj.activeSelf);
		music.MusicClicked();
		Assert.True(theme.isPlaying && music.MusicOnObj.activeSelf && !music.MusicOffObj.activeSelf);
	}
}
