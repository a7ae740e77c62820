using System.Linq;
using UnityEngine;
using Xunit;

public class StartTests
{
	/// <summary>The vitals edition runs: the player's joystick moves it, an AI animal walks, and
	/// vitals fall.</summary>
	[Fact]
	public void VitalsEditionRuns()
	{
		GameScene scene = Scenes.Build(Scenes.Vitals);
		Vector3 player = scene.Player.transform.position, other = scene.Animals[1].transform.position;
		ETCInput.SetAxisValue("Vertical", 1f);
		Engine.Run(10f);
		Assert.True(Vector3.Distance(player, scene.Player.transform.position) > 20f);
		Assert.True(Vector3.Distance(other, scene.Animals[1].transform.position) > 1f);
		Assert.All(scene.States, s => Assert.True(s.Water < 100));
	}

	/// <summary>The round's edition runs: a character picked on the menu plays, the others take the
	/// flag, scores rise and the timer counts down.</summary>
	[Fact]
	public void RoundEditionRuns()
	{
		GameScene scene = Scenes.Build(Scenes.Round);
		scene.Menu.PlayMe(2);
		Engine.Run(20f);
		Assert.True(scene.CTF.CharacterScore.Sum() >= 5);
		Assert.Equal("4:39", scene.Timer.timerText.text);
	}
}
