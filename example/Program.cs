// The start: builds the scene of the edition named by the first argument, runs the given number of
// game seconds (second argument, default 30) at 60 frames a second, and prints one line a second.
// A player holds the joystick forward and a little to the side; in the round's edition they pick
// character 2 on the menu first.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Program
{
	public static int Main(string[] args)
	{
		if (args.Length < 1 || (args[0] != Scenes.Vitals && args[0] != Scenes.Round))
		{
			Console.Error.WriteLine("usage: example " + Scenes.Vitals + "|" + Scenes.Round + " [seconds]");
			return 2;
		}
		int seconds = args.Length > 1 ? int.Parse(args[1], CultureInfo.InvariantCulture) : 30;
		GameScene scene = Scenes.Build(args[0]);
		bool round = args[0] == Scenes.Round;
		if (round) scene.Menu.PlayMe(2);
		for (int second = 1; second <= seconds; second++)
		{
			ETCInput.SetAxisValue("Vertical", 1f);
			ETCInput.SetAxisValue("Horizontal", 0.3f);
			Engine.Run(1f);
			Console.WriteLine(round ? RoundLine(scene, second) : VitalsLine(scene, second));
		}
		return 0;
	}

	static string VitalsLine(GameScene scene, int second)
	{
		AnimationStates me = scene.States[scene.SceneController.AnimalControlNo];
		AnimalAI other = scene.Animals[3];
		AnimationStates its = scene.States[3];
		string doing = other.AnimalDrinking ? "drinking" : other.AnimalEating ? "eating" : other.AnimalChasingFish ? "chasing a fish"
			: other.AnimalMovingVeg ? "going to a crop" : other.AnimalStandIdle ? "standing" : "walking";
		return string.Format(CultureInfo.InvariantCulture,
			"t={0,3}s player {1} {2} H{3} F{4} W{5} E{6} | {7} {8} {9} W{10} | rain {11:F2}",
			second, me.name, me.transform.position, me.Health, me.Food, me.Water, me.Energy,
			other.name, other.transform.position, doing, its.Water, scene.Rain.RainScript.RainIntensity);
	}

	static string RoundLine(GameScene scene, int second)
	{
		CTF ctf = scene.CTF;
		AnimalAI other = scene.Animals[5];
		return string.Format(CultureInfo.InvariantCulture,
			"t={0,3}s player {1} {2} | {3} {4} | flag {5} | scores {6} | rank {7} | timer {8}",
			second, scene.Player.name, scene.Player.transform.position, other.name, other.transform.position,
			ctf.InHand ? "held by " + ctf.InHandNo : "free", string.Join(" ", ctf.CharacterScore.Select(s => s.ToString(CultureInfo.InvariantCulture))),
			ctf.CharacterRankingText.text, scene.Timer.timerText.text);
	}
}
