using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RoundTests
{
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
		GameScene scene = Scenes.Build(Scenes.Round);
		Engine.Frame();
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
