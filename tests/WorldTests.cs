using DigitalRuby.RainMaker;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class WorldTests
{
	/// <summary>J34: rain starts at random, rises to its peak, holds, falls to 0 and starts again, and
	/// the renderer's intensity follows it all the way.</summary>
	[Fact]
	public void RainRisesHoldsFallsAndStartsAgain()
	{
		Engine.Reset();
		var go = new GameObject("Rain");
		Rain rain = go.AddComponent<Rain>();
		rain.RainAvailable = true;
		rain.RainScript = go.AddComponent<RainScript>();
		Engine.Activate(go);
		float peak = 0f, limit = 0f;
		bool held = false, ended = false;
		for (int i = 0; i < 2000000 && rain.HowmanyTimesRained < 2; i++)
		{
			Engine.Frame();
			Assert.Equal(rain.RainRate, rain.RainScript.RainIntensity);
			if (rain.HowmanyTimesRained != 1) continue;
			if (rain.Raining) { peak = Mathf.Max(peak, rain.RainRate); limit = rain.RainHighLimit; held |= rain.RainMiddle; }
			else ended = rain.RainRate == 0f;
		}
		Assert.Equal(2, rain.HowmanyTimesRained);
		Assert.True(held && ended);
		Assert.InRange(peak, limit, 1f);
	}

	/// <summary>J35: keys 0 and 9 to 5 load build scenes 0 to 5 alone; only the first key of a frame
	/// counts.</summary>
	[Fact]
	public void NumberKeysLoadBuildScenesZeroToFive()
	{
		Scenes.Build(Scenes.Vitals);
		string[] keys = { "9", "8", "7", "6", "5", "0" };
		int[] scenes = { 1, 2, 3, 4, 5, 0 };
		for (int i = 0; i < keys.Length; i++)
		{
			Input.PressKey(keys[i]);
			Engine.Frame();
			Assert.Equal(1, SceneManager.sceneCount);
			Assert.Equal(scenes[i], SceneManager.GetSceneAt(0).buildIndex);
		}
		Input.PressKey("5");
		Input.PressKey("9");
		Engine.Frame();
		Assert.Equal(1, SceneManager.GetSceneAt(0).buildIndex);
	}

	/// <summary>J36: the video-for-life button is hidden while lives are not "0".</summary>
	[Fact]
	public void VideoForLifeButtonHidesWhileLivesAreLeft()
	{
		VideoWatchLife watch = Scenes.Build(Scenes.Round).VideoWatchLife;
		watch.VideoButtonObj.SetActive(true);
		watch.LifesNo.text = "0";
		Engine.Frame();
		Assert.True(watch.VideoButtonObj.activeSelf);
		watch.LifesNo.text = "2";
		Engine.Frame();
		Assert.False(watch.VideoButtonObj.activeSelf);
	}
}
