using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using static SceneStart;

/// <summary>The animals of the vitals edition: animal 0 is the player (a herbivore), 6 a playable
/// meat eater, 8 the kids character.</summary>
public class AnimalTests
{
	/// <summary>Stops an AI animal where it is put, as one standing still.</summary>
	static void Hold(AnimalAI ai, Vector3 at)
	{
		ai.transform.position = at;
		ai.AnimalNavMeshAgent.isStopped = true;
		ai.AnimalIdle = false;
	}

	/// <summary>Hands control to another animal the way Play As Me does, and lets its roar end.</summary>
	static AnimationStates Play(GameScene scene, int no)
	{
		scene.States[no].Activate(no);
		Engine.Run(2.5f);
		return scene.States[no];
	}

	/// <summary>J13: each animal takes its own spawn; an AI walks to a spawn at least 10 away and
	/// the animator's Speed follows its real movement.</summary>
	[Fact]
	public void AiTakesAFreeSpawnAndWalksToAFarOne()
	{
		GameScene scene = Started();
		Vector3[] spawns = scene.SceneController.Spawns.Select(t => t.position).ToArray();
		int[] taken = scene.Animals.Select(a => System.Array.FindIndex(spawns, p => Vector3.Distance(p, a.transform.position) < 0.2f)).ToArray();
		Assert.DoesNotContain(-1, taken);
		Assert.Equal(taken.Length, taken.Distinct().Count());
		AnimalAI ai = scene.Animals[1];
		Vector3 start = spawns[taken[1]];
		Assert.Contains(ai.NavDestination, spawns);
		Assert.True(Vector3.Distance(ai.NavDestination, start) >= 10f);
		Engine.Run(2f);
		float speed = ai.AnimalNavMeshAgent.speed;
		Assert.True(Vector3.Distance(ai.transform.position, ai.NavDestination) < Vector3.Distance(start, ai.NavDestination) - speed);
		Assert.Equal(speed / ai.MaxSpeed, ai.AnimalAnimator.GetFloat("Speed"), 1);
	}

	/// <summary>The retries: with every spawn taken an animal still gets one; a new destination is
	/// never within 10 while a far one can be drawn, and when none can the last draw stands.</summary>
	[Fact]
	public void SpawnAndDestinationRetriesGiveUpInTheEnd()
	{
		GameScene scene = Scenes.Build(Scenes.Vitals);
		for (int i = 0; i < scene.SceneController.SpawnTaken.Length; i++) scene.SceneController.SpawnTaken[i] = true;
		Engine.Frame();
		Vector3[] spawns = scene.SceneController.Spawns.Select(t => t.position).ToArray();
		Assert.All(scene.Animals, a => Assert.Contains(spawns, p => Vector3.Distance(p, a.transform.position) < 0.2f));
		AnimalAI ai = scene.Animals[1];
		for (int i = 0; i < 50; i++)
		{
			ai.IdleDest();
			Assert.True(Vector3.Distance(ai.NavDestination, ai.transform.position) >= 10f);
		}
		foreach (Transform spawn in scene.SceneController.Spawns) spawn.position = ai.transform.position + Vector3.right;
		ai.IdleDest();
		Assert.Equal(ai.transform.position + Vector3.right, ai.NavDestination);
	}

	/// <summary>J14: the player has the joystick (agent off, camera on) and moves by it; backing up
	/// and running out of energy change the sensitivity; handing control on puts the rest on AI.</summary>
	[Fact]
	public void PlayerMovesByTheJoystickAndTheOthersReturnToAi()
	{
		GameScene scene = Started();
		AnimalAI me = scene.Animals[0];
		Assert.False(me.AnimalNavMeshAgent.enabled);
		Assert.True(me.CharacterCamerarObj.activeSelf);
		Vector3 from = me.transform.position;
		ETCInput.SetAxisValue("Vertical", 1f);
		Engine.Run(1f);
		Assert.InRange(Vector3.Distance(from, me.transform.position), 7f, 8.5f);
		ETCInput.SetAxisValue("Vertical", -0.5f);
		Engine.Frame();
		Assert.Equal(5f, ETCInput.GetAxisSensitivity("Vertical"));

		ETCInput.SetAxisValue("Vertical", 1f);
		scene.States[0].Energy = 1;
		Engine.Run(1.1f);
		Assert.True(me.EnergyLow);
		Assert.Equal(5f, me.MaxSpeed);
		Assert.Equal(8f, ETCInput.GetAxisSensitivity("Vertical"));
		Assert.Equal(0.2f, me.Speed, 3);
		scene.States[0].Energy = 45;
		Engine.Run(1.1f);
		Assert.False(me.EnergyLow);
		Assert.Equal(me.RunMaxSpeed, ETCInput.GetAxisSensitivity("Vertical"));

		Play(scene, 6);
		Assert.True(scene.Animals[6].AnimalControlable);
		Assert.False(me.AnimalControlable || me.CharacterCamerarObj.activeSelf);
		Assert.True(me.AnimalNavMeshAgent.enabled && me.AnimalRigidbody.isKinematic);
	}

	/// <summary>J15: water, energy and food fall at their rates, with bars, texts and sprites; at zero
	/// water health suffers, and below 2 health a non-kids animal lays down.</summary>
	[Fact]
	public void VitalsFallAndAtZeroHurtUntilTheAnimalLaysDown()
	{
		GameScene scene = Started();
		AnimationStates me = scene.States[0];
		ETCInput.SetAxisValue("Vertical", 1f);
		Engine.Run(10f);
		Assert.Equal(86, me.Water);
		Assert.Equal(91, me.Energy);
		Assert.InRange(me.Food, 93, 95);
		Assert.Equal("86%", me.WaterPercent.text);
		Assert.Equal("Status86", me.WaterImage.sprite.name);
		Assert.Equal("Status91", me.EnergyImage.sprite.name);

		me.Water = 0;
		me.WaterCountNo = 0;
		me.Health = 3;
		me.HealthDecreaseRate = 0;
		Engine.Run(1f);
		Assert.Equal(2, me.Health);
		Assert.False(me.LayDown);
		Engine.Run(1f);
		Assert.True(me.LayDown && scene.Animals[0].AnimalLaying && scene.SceneController.DinoLayDown);
		Assert.Equal("Status1", me.HealthImage.sprite.name);

		AnimationStates kids = scene.States[8];
		kids.Water = 0;
		kids.Health = 1;
		kids.HealthDecreaseRate = 0;
		Engine.Run(3f);
		Assert.Equal(0, kids.Health);
		Assert.False(kids.LayDown);
	}

	/// <summary>The thresholds: an AI in the water drinks only when below 75 water; food falls faster
	/// when tired, never faster than once in 51 frames; no food hurts health.</summary>
	[Fact]
	public void ThirstAndHungerThresholds()
	{
		GameScene scene = Started();
		AnimalAI ai = scene.Animals[1];
		AnimationStates its = scene.States[1];
		Hold(ai, Vector3.zero);
		its.Water = 80;
		Engine.Run(30f);
		Assert.True(ai.AnimalWaterSplashStanding.activeSelf);
		Assert.False(ai.AnimalDrinking || its.Drinking);
		its.Water = 74;
		for (int i = 0; i < 3000 && !ai.AnimalDrinking; i++) Engine.Frame();
		Engine.Frame();
		Assert.True(ai.AnimalDrinking && its.Drinking);

		AnimationStates me = scene.States[0];
		me.Energy = 30;
		Engine.Frame();
		Assert.Equal(50, me.FoodDecreaseRate);
		me.Energy = 80;
		Engine.Frame();
		Assert.Equal(80, me.FoodDecreaseRate);
		me.Food = 0;
		me.Water = 100;
		me.HealthDecreaseRate = 0;
		Engine.Run(3f);
		Assert.True(me.Health < 100);
	}

	/// <summary>J16: water under the player shows the splash at the surface; the drink button's
	/// handler refills water and energy until the drink ends; leaving the water hides the splash.</summary>
	[Fact]
	public void DrinkingInTheWaterRefillsWaterAndEnergy()
	{
		GameScene scene = Started();
		AnimalAI me = scene.Animals[0];
		AnimationStates st = scene.States[0];
		me.transform.position = new Vector3(5f, 0f, 5f);
		Engine.Run(0.5f);
		Assert.True(me.AnimalWaterSplashStanding.activeSelf);
		Assert.Equal(0.53f, me.AnimalWaterSplashStanding.transform.position.y, 3);
		Assert.True(st.DrinkButtonObj.activeSelf);
		st.Water = 40;
		st.Energy = 50;
		st.DrinkWaterClicked();
		Engine.Run(2f);
		Assert.InRange(st.Water, 65, 71);
		Assert.InRange(st.Energy, 78, 84);
		Engine.Run(2.5f);
		Assert.False(st.Drinking);
		int water = st.Water;
		Engine.Run(1f);
		Assert.True(st.Water <= water);
		me.transform.position = new Vector3(80f, 0f, 40f);
		Engine.Run(0.5f);
		Assert.False(me.AnimalWaterSplashStanding.activeSelf);
	}

	/// <summary>J17: a meat eater near a fish gets the eat button; eating it respawns the fish and
	/// food rises by 35; an AI meat eater in the water chases a fish down and eats it.</summary>
	[Fact]
	public void MeatEatersCatchFish()
	{
		GameScene scene = Started();
		AnimationStates st = Play(scene, 6);
		DunkleFish fish = scene.Fish[0];
		scene.Animals[6].transform.position = fish.transform.position + new Vector3(3f, 0f, 0f);
		Engine.Run(0.5f);
		Assert.True(st.NearFish && st.EatButtonObj.activeSelf);
		Vector3 at = scene.Fish[st.FishNearNo].transform.position;
		st.Food = 50;
		st.EatFoodClicked();
		Assert.NotEqual(at, scene.Fish[st.FishNearNo].transform.position);
		Engine.Run(3.5f);
		Assert.False(st.Eating);
		Assert.InRange(st.Food, 82, 85);

		AnimalAI ai = scene.Animals[3];
		AnimationStates its = scene.States[3];
		Hold(ai, new Vector3(-10f, 0f, -10f));
		its.Food = 50;
		for (int i = 0; i < 1200 && !ai.AnimalChasingFish; i++) Engine.Frame();
		Assert.True(ai.AnimalChasingFish);
		for (int i = 0; i < 1200 && its.Food < 80; i++) Engine.Frame();
		Assert.True(its.Food >= 80);
	}

	/// <summary>The fish button opens within 7 of a fish and closes only beyond 9.</summary>
	[Fact]
	public void FishButtonOpensWithinSevenAndClosesBeyondNine()
	{
		GameScene scene = Started();
		foreach (int other in new[] { 3, 7, 8 }) scene.Animals[other].gameObject.SetActive(false);
		AnimationStates st = Play(scene, 6);
		for (int i = 1; i < 5; i++) scene.Fish[i].transform.position = new Vector3(i < 3 ? -20f : 20f, 0f, i % 2 == 0 ? -20f : 20f);
		scene.Fish[0].transform.position = Vector3.zero;
		Transform me = scene.Animals[6].transform;
		bool ButtonAt(float x)
		{
			me.position = new Vector3(x, 0f, 0f);
			Engine.Run(1.2f);
			return st.EatButtonObj.activeSelf;
		}
		Assert.False(ButtonAt(8f));
		Assert.True(ButtonAt(6.5f));
		Assert.True(ButtonAt(8.5f));
		Assert.False(ButtonAt(9.5f));
	}

	/// <summary>J18: at a ready patch the player gets the eat button and eats the crop, food rising by
	/// its table value; the patch is bare and grows back; an AI herbivore walks to a ready patch and
	/// eats it too.</summary>
	[Fact]
	public void HerbivoresEatReadyCropsThatGrowBack()
	{
		GameScene scene = Started();
		AnimationStates st = scene.States[0];
		Transform patch = scene.Garden.Area0Patch[1];
		HarvestItem crop = scene.Garden.HavestItemArea0[1];
		scene.Animals[0].transform.position = patch.position + new Vector3(1f, 0f, 0f);
		Engine.Run(0.5f);
		Assert.True(st.EatButtonObj.activeSelf);
		int value = st.EnergyAmount[crop.HarvestItemNo];
		Assert.Equal(value, st.VegEnergyAmount);
		st.Food = 40;
		st.EatVegClicked();
		Assert.False(crop.ReadyToEat);
		Engine.Run(3.5f);
		Assert.InRange(st.Food, 40 + value - 3, 40 + value);

		AnimalAI ai = scene.Animals[1];
		AnimationStates its = scene.States[1];
		foreach (HarvestItem grown in scene.Garden.HavestItemArea4) grown.Growth = 0.99f;
		Engine.Run(1f);
		ai.EatVegStop();
		ai.transform.position = scene.Garden.Area[4].position + new Vector3(0f, 0f, -10f);
		its.Food = 20;
		for (int i = 0; i < 600 && !ai.AnimalMovingVeg; i++) Engine.Frame();
		Assert.True(ai.AnimalMovingVeg);
		int eaten = its.EnergyAmount[scene.Garden.HavestItemArea4[scene.Garden.PatchNearNo[1]].HarvestItemNo];
		for (int i = 0; i < 1200 && ai.AnimalMovingVeg; i++) Engine.Frame();
		Assert.InRange(its.Food, 20 + eaten - 5, 20 + eaten);

		Engine.Run(crop.GrowSeconds);
		Assert.True(crop.ReadyToEat);
	}

	/// <summary>The scan wraps: patches 0 to AreaPatchMax in turn, areas 0 to AreaMaxNo in turn.</summary>
	[Fact]
	public void CropScanWrapsOverPatchesAndAreas()
	{
		GameScene scene = Started();
		AnimationStates st = scene.States[0];
		scene.Animals[0].transform.position = scene.Garden.Area[0].position;
		Engine.Run(0.2f);
		var patches = new List<int>();
		for (int i = 0; i < 5; i++) { Engine.Frame(); patches.Add(scene.Garden.PatchAreaCheckNo[0]); }
		int first = patches[0];
		Assert.Equal(Enumerable.Range(1, 5).Select(k => (first + k - 1) % 4), patches);
		scene.Animals[0].transform.position = new Vector3(40f, 0f, 10f);
		var areas = new List<int>();
		for (int i = 0; i < 7; i++) { Engine.Frame(); areas.Add(st.AreaCheckNo); }
		Assert.Equal(Enumerable.Range(0, 7).Select(k => (areas[0] + k) % 6), areas);
	}

	/// <summary>J19: the kids character near a laid-down animal gets the inject button; injecting
	/// gets the animal up with full health.</summary>
	[Fact]
	public void KidsCharacterInjectsALaidDownAnimal()
	{
		GameScene scene = Started();
		AnimationStates kids = Play(scene, 8);
		scene.Animals[8].transform.position = scene.Garden.Area[1].position;
		Engine.Run(1.5f);
		AnimalAI down = scene.Animals[1];
		Hold(down, new Vector3(0f, 0f, -86f));
		scene.States[1].Health = 1;
		scene.States[1].LayDownAni();
		Engine.Run(1f);
		Assert.True(kids.InjectButtonObj.activeSelf);
		Assert.Equal(1, kids.DinoNearNo);
		kids.InjectClicked();
		Assert.True(kids.KidsBoyObj[1].activeSelf);
		Engine.Run(3.5f);
		Assert.Equal(100, scene.States[1].Health);
		Assert.False(scene.States[1].LayDown || down.AnimalLaying || scene.SceneController.DinoLayDown);
		Assert.False(kids.InjectButtonObj.activeSelf);
	}

	/// <summary>The controlled animal's checks are staggered over three frames: the kids character
	/// tests one other animal every third frame.</summary>
	[Fact]
	public void DistanceChecksAreStaggeredOverThreeFrames()
	{
		GameScene scene = Started();
		AnimationStates kids = Play(scene, 8);
		var stagger = new List<int>();
		int before = kids.CharacterNo;
		for (int i = 0; i < 9; i++) { stagger.Add(kids.DistanceCountNo); Engine.Frame(); }
		Assert.Equal(new[] { stagger[0], (stagger[0] + 1) % 3, (stagger[0] + 2) % 3 }, stagger.Take(3));
		Assert.Equal((before + 3) % 9, kids.CharacterNo);
	}

	/// <summary>J20: roar and happy play their sound and animator flag, hold the camera on the
	/// animal, and end when the roar state exits or the happy clip ends.</summary>
	[Fact]
	public void RoarAndHappyPlayAndFinish()
	{
		GameScene scene = Started();
		AnimationStates st = scene.States[0];
		AnimalAI me = scene.Animals[0];
		st.RoarClicked();
		Assert.True(st.Roaring && me.Roar.isPlaying && me.AnimalAnimator.GetBool("Roar"));
		Assert.True(st.CharacterCamera[0].CameraLookAt);
		Assert.False(ETCInput.GetAxisEnabled("Vertical"));
		Engine.Run(2.5f);
		Assert.False(st.Roaring || me.AnimalAnimator.GetBool("Roar") || st.CharacterCamera[0].CameraLookAt);
		Assert.True(ETCInput.GetAxisEnabled("Vertical"));
		st.HappClicked();
		Assert.True(st.Happy && me.AnimalAnimator.GetBool("Happy"));
		Engine.Run(2.5f);
		Assert.False(st.Happy || me.AnimalAnimator.GetBool("Happy"));
	}

	/// <summary>J24: eat goes over drink, and inject over the ad.</summary>
	[Fact]
	public void ActionButtonsGiveWayByPriority()
	{
		GameScene scene = Started();
		AnimationStates st = scene.States[0];
		scene.Animals[0].transform.position = new Vector3(5f, 0f, 5f);
		Engine.Run(0.5f);
		Assert.True(st.DrinkButtonObj.activeSelf);
		st.EatButtonOpen();
		Engine.Run(1.5f);
		Assert.True(st.EatButtonObj.activeSelf);
		Assert.False(st.DrinkButtonObj.activeSelf);

		scene.Animals[0].transform.position = new Vector3(40f, 0f, 10f);
		st.EatButtonClose();
		Engine.Run(1.5f);
		st.InjectButtonOpen();
		Engine.Run(1.5f);
		Assert.True(st.InjectButtonObj.activeSelf);
		st.AdButtonOpen();
		Assert.False(st.AdOpen || st.WatchAdButtonObj.activeSelf);
		st.InjectButtonClose();
		Engine.Run(1.5f);
		st.AdButtonOpen();
		Assert.True(st.AdOpen && st.WatchAdButtonObj.activeSelf);
	}
}
