// The start's scenes: what the missing engine scene would hold, built in code from the game's own
// classes and joined as the scene joins them. Every object is built inactive and its fields set;
// Build then activates them together and the host runs frames. Missing art is a blank Sprite, and a
// field that would point at a part of an object points at a blank object.
using System;
using System.Collections.Generic;
using System.Reflection;
using MagicalFX;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.Playables;
using UnityEngine.SceneManagement;
using UnityEngine.Timeline;
using UnityEngine.UI;

/// <summary>The parts of a built scene that the start prints and the tests drive.</summary>
public class GameScene
{
	/// <summary>
	/// The hub every other script is wired to; Build tags it "SceneController" and sets exactly one
	/// of its edition flags.
	/// </summary>
	public SceneController SceneController;
	public Menu Menu;
	public OurStoreKitEventListener Store;
	public GameADCAdManager Ads;
	public ChartboostManager Chartboost;
	public PlayFabLogin Login;
	public PlayFabControl Cloud;
	public ReloadLvl Reload;
	public W10Ads W10Ads;
	public VideoWatchLife VideoWatchLife;
	/// <summary>
	/// Nine animals in the vitals edition, fifteen characters in the round. Player indexes this
	/// array by AnimalControlNo.
	/// </summary>
	public AnimalAI[] Animals;
	/// <summary>
	/// A box collider 300 wide and 1 high whose centre sits half a unit down, so its top is at
	/// height zero under every spawn, area and pond.
	/// </summary>
	public GameObject Ground;

	/// <summary>
	/// Built by BuildEffects in both editions, so these are never null after Build.
	/// </summary>
	public FX_Camera FXCamera;
	public GameObject Spell, Missile;
	public RaisingWall Wall;
	/// <summary>
	/// Both are Orbit1: the firefly gets a point to circle and speed 90, and the drifter has orbit
	/// switched off with speed 2.
	/// </summary>
	public Orbit1 Orbit, Drifter;

	// The edition whose animals live by their vitals.
	public AnimationStates[] States;
	/// <summary>
	/// This and the fields down to Water are filled only by BuildVitals and stay null in the round.
	/// </summary>
	public Garden Garden;
	public DunkleFish[] Fish;
	public PlayPuzzle Puzzle;
	public TryMe TryMe;
	public Rain Rain;
	public GameObject Water;

	// The edition of the character menu and the capture-the-flag round.
	public CTF CTF;
	/// <summary>
	/// Timer and Music are filled only by BuildRound and stay null in the vitals edition.
	/// </summary>
	public TimeCountDown Timer;
	public MusicOnOff Music;

	/// <summary>
	/// Follows AnimalControlNo at each read, so it names whichever animal control was last handed
	/// to. In the vitals edition Animals[i] and States[i] sit on the same object, so this and
	/// States[AnimalControlNo] belong to one animal.
	/// </summary>
	public AnimalAI Player => Animals[SceneController.AnimalControlNo];
}

public static class Scenes
{
	/// <summary>
	/// Both values are names of SceneController edition flags, and the chosen one also becomes
	/// build scene 0.
	/// </summary>
	public const string Vitals = "JurassicDinoKids";
	public const string Round = "LittleMonsters";
	/// <summary>
	/// Unity's built-in Water layer. The pond is put on it, and each AnimalWaterMask is (1 &lt;&lt;
	/// 4) | 1 = 17, which covers this layer and the Default layer.
	/// </summary>
	public const int WaterLayer = 4;
	/// <summary>
	/// Nine names, one for each of the nine PuzzleCharacter image objects. With two kinds and three
	/// levels each, they add 54 scene names.
	/// </summary>
	static readonly string[] PuzzleCharacters = { "Blythe", "Angel", "Shinny", "Oscar", "Buttercup", "Hugo", "Rex", "Zac", "Character" };

	/// <summary>
	/// Holds every object made through Make during one Build, and only those. Build activates them
	/// all at once. Objects made by Blank or directly with new GameObject are not in it and stay
	/// inactive.
	/// </summary>
	static List<GameObject> built;

	/// <summary>A new run of the program with the scene of the given edition (a SceneController flag's
	/// name), activated and ready for frames; keepPrefs keeps what the last run saved.</summary>
	public static GameScene Build(string edition, int seed = 1, bool keepPrefs = false)
	{
		// The same two names Program accepts; any other edition throws before any state is reset.
		if (edition != Vitals && edition != Round) throw new ArgumentException("Editions: " + Vitals + ", " + Round);
		// Starts the host afresh; keepPrefs decides whether saved PlayerPrefs survive into this
		// run.
		Engine.Reset(keepPrefs);
		// A new process: the scripts' statics start empty too.
		CameraEffect.CameraFX = null;
		// The private static fields are found by name. If either is renamed, GetField returns null
		// and SetValue throws a NullReferenceException.
		foreach (string name in new[] { "controller", "extensions" })
			typeof(OurStoreKitEventListener).GetField(name, BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
		// With the same seed, every Random.Range pick (for example a fish's next spawn) repeats
		// from run to run.
		UnityEngine.Random.InitState(seed);
		// Matches the AndroidVersion flag set on the controller below.
		Application.platform = RuntimePlatform.Android;
		built = new List<GameObject>();

		// The scene list must be filled before LoadScene(0). Index 0 is the edition, then Memory 1
		// to 3, then 2 kinds × 9 characters × 3 levels: 58 names in all.
		SceneManager.buildScenes.Add(edition);
		for (int level = 1; level <= 3; level++) SceneManager.buildScenes.Add("Memory " + level);
		foreach (string kind in new[] { "Slider ", "Jigsaw " })
			foreach (string who in PuzzleCharacters)
				for (int level = 1; level <= 3; level++) SceneManager.buildScenes.Add(kind + who + " " + level);
		// Loads index 0, which is the edition's own scene.
		SceneManager.LoadScene(0);
		ETCInput.SetAxisSensitivity("Horizontal", 60f);

		var scene = new GameScene();
		bool vitals = edition == Vitals;
		// Other scripts find the controller by this tag.
		SceneController sc = scene.SceneController = Add<SceneController>("SceneController");
		sc.tag = "SceneController";
		sc.JurassicDinoKids = vitals;
		sc.LittleMonsters = !vitals;
		sc.AndroidVersion = true;
		sc.FreeVersion = true;
		// A 5 by 5 grid 40 apart from -80 to 80. For example, i = 7 gives column 2 and row 1, so
		// the spawn is at (0, 0, -40). SpawnTaken is the parallel array.
		sc.Spawns = new Transform[25];
		for (int i = 0; i < 25; i++) sc.Spawns[i] = Make("Spawn" + i, new Vector3(-80f + 40f * (i % 5), 0f, -80f + 40f * (i / 5))).transform;
		sc.SpawnTaken = new bool[25];
		// 101 entries, so any index from 0 to 100 is in range.
		sc.StatusSprite = Sprites("Status", 101);
		sc.MusicTheme = Add<AudioSource>("MusicTheme");
		sc.OptionsObj = Blank("Options");

		scene.Ground = Make("Ground", new Vector3(0f, -0.5f, 0f));
		scene.Ground.AddComponent<BoxCollider>().size = new Vector3(300f, 1f, 300f);
		// Services come first because the editions read what they build: BuildVitals hands
		// scene.Ads and scene.Chartboost to each animal, and BuildRound puts MusicOnOff on
		// sc.MenuObj and wires scene.Menu.
		BuildServices(scene, vitals);
		BuildEffects(scene);
		if (vitals) BuildVitals(scene);
		else BuildRound(scene);

		// Activation comes only after every field is set, so SceneController.Awake already finds
		// AnimationStates filled when it applies the saved unlocks.
		Engine.Activate(built.ToArray());
		return scene;
	}

	static void BuildServices(GameScene scene, bool vitals)
	{
		SceneController sc = scene.SceneController;
		scene.Store = Add<OurStoreKitEventListener>("Store");
		scene.Store.SceneController = sc;
		// Products gives 16 ids. Index 0 becomes "littlemonsters.witch", and the empty names at 2
		// and 9 give no id. Index 15 is "littlemonsters.all.unlock".
		scene.Store.LittleMonstersIAP = Products("littlemonsters.", "", new[] { "witch", "vampirette", "", "bones", "frankie", "clown", "grim", "mummy", "pumpkinhead", "", "teddy", "vampire", "wolfie", "zombie", "devil" });
		// The suffix goes at the end, for example "littlemonsters.witch.mac".
		scene.Store.LittleMonstersMacIAP = Products("littlemonsters.", ".mac", new[] { "witch", "vampirette", "", "bones", "frankie", "clown", "grim", "mummy", "pumpkinhead", "", "teddy", "vampire", "wolfie", "zombie", "devil" });
		// The empty names at 0, 6 and 8 are exactly the animals BuildVitals makes playable from
		// the start, so those have no store id.
		string[] kids = { "", "angel", "shinny", "oscar", "buttercup", "hugo", "", "zac", "", "", "", "", "", "", "" };
		scene.Store.JurassicDinoKidsIAP = Products("jurassickids.", "", kids);
		// Here the platform sits in the prefix instead, for example "mac.jurassickids.angel".
		scene.Store.JurassicDinoKidsMacIAP = Products("mac.jurassickids.", "", kids);
		scene.Store.JurassicDinoKidsTVIAP = Products("tv.jurassickids.", "", kids);

		scene.Ads = Add<GameADCAdManager>("GameADCAdManager");
		scene.Ads.SceneController = sc;
		scene.Ads.AdColText = Text("AdColText");
		scene.Chartboost = Add<ChartboostManager>("ChartboostManager");

		// Cloud and Login each point at the other and at the controller, so both must exist before
		// either is wired.
		scene.Cloud = Add<PlayFabControl>("PlayFabControl");
		scene.Login = Add<PlayFabLogin>("PlayFabLogin");
		scene.Cloud.PlayerIDText = Text("PlayerID");
		scene.Cloud.FabPlayText = Text("FabPlay");
		scene.Cloud.LevelNo = new int[10];
		scene.Cloud.BestScore = new int[10];
		// LevelNo runs 1 to 10, and BestScore starts at zeros.
		for (int i = 0; i < 10; i++) scene.Cloud.LevelNo[i] = i + 1;
		scene.Cloud.PlayFabLogin = scene.Login;
		scene.Cloud.SceneController = sc;
		scene.Login.GameObj = Blank("Game");
		scene.Login.FBLoginObj = Blank("FBLogin");
		scene.Login.WebGLFullScreenObj = Blank("WebGLFullScreen");
		scene.Login.FBText = Text("FBText");
		scene.Login.PlayFabControl = scene.Cloud;
		scene.Login.SceneController = sc;

		scene.Reload = Add<ReloadLvl>("ReloadLvl");
		scene.W10Ads = Add<W10Ads>("W10Ads");
		scene.W10Ads.Script = sc;
		VideoWatchLife watch = scene.VideoWatchLife = Add<VideoWatchLife>("VideoWatchLife");
		watch.VideoButtonObj = Make("VideoButton", Vector3.zero);
		watch.LifesNo = Text("LifesNo");
		watch.SceneController = sc;

		// The menu belongs to the round's edition; the other keeps it hidden for the store's status
		// text and its buy screen.
		var menuObj = new GameObject("Menu");
		// Menu is created directly rather than through Make, so only the round adds it to built.
		// In the vitals edition it stays inactive but still serves FailedPurchaseItem and
		// BuyMeShow.
		if (!vitals) built.Add(menuObj);
		Menu menu = scene.Menu = menuObj.AddComponent<Menu>();
		sc.Menu = menu;
		sc.MenuObj = menuObj;
		menu.ChooseCharacterObj = Blank("ChooseCharacter");
		menu.BuyCharacterObj = Blank("BuyCharacter");
		menu.WatchVideoObj = Blank("WatchVideo");
		// Fifteen per-character entries, matching the store's fifteen character ids.
		menu.CharacterUnlocked = new bool[15];
		menu.CharacterPlayMeButtonObj = Blanks("PlayMe", 15);
		menu.CharacterBuyMeButtonObj = Blanks("BuyMe", 15);
		menu.CharacterImageBackButtonObj = Blanks("ImageBack", 15);
		// The camera and the three directors sit on the menu object itself, so they activate along
		// with it.
		menu.MenuCamera = menuObj.AddComponent<Camera>();
		menu.ChooseCharacterDir = menuObj.AddComponent<PlayableDirector>();
		menu.BuyCharacterDir = menuObj.AddComponent<PlayableDirector>();
		menu.WatchVideoDir = menuObj.AddComponent<PlayableDirector>();
		// Empty timelines named after what they would play.
		menu.BeginChooseCharacterTA = new TimelineAsset { name = "BeginChooseCharacter" };
		menu.EndChooseCharacterTA = new TimelineAsset { name = "EndChooseCharacter" };
		menu.BeginBuyCharacterTA = new TimelineAsset { name = "BeginBuyCharacter" };
		menu.EndBuyCharacterTA = new TimelineAsset { name = "EndBuyCharacter" };
		menu.BeginWatchVideoTA = new TimelineAsset { name = "BeginWatchVideo" };
		menu.VideoCharactersImage = Image("VideoCharacter");
		menu.CauldrenTextObj = Blank("CauldrenText");
		menu.EyesAdvertObj = Blank("EyesAdvert");
		menu.VideoEyesObj = Blanks("VideoEyes", 15);
		menu.FacebookShareObj = Blank("FacebookShare");
		menu.DesktopExitObj = Blank("DesktopExit");
		menu.GameTimetext = Text("GameTime");
		menu.GameTime5MinsImage = Image("Time5");
		menu.GameTime8MinsImage = Image("Time8");
		menu.GameTime15MinsImage = Image("Time15");
		menu.GameTime20MinsImage = Image("Time20");
		menu.GameTimeOnCol = Color.white;
		menu.GameTimeOffCol = Color.grey;
		menu.FBStatusText = Text("FBStatus");
		menu.IAPStatusText = Text("IAPStatus");
		menu.GameCharactersImage = Image("GameCharacter");
		menu.CharactersImage = Image("BuyCharacterImage");
		menu.CharactersSprite = Sprites("Character", 16);
		menu.OurStoreKitEventListener = scene.Store;
		menu.SceneController = sc;
		menu.GameADCAdManager = scene.Ads;
		menu.ChartboostManager = scene.Chartboost;
	}

	/// <summary>The effects package and the two helpers, standing on the ground.</summary>
	static void BuildEffects(GameScene scene)
	{
		// Camera placed at (0, 30, -60), above and behind the centre of the ground.
		GameObject cam = Make("MainCamera", new Vector3(0f, 30f, -60f));
		cam.AddComponent<Camera>();
		scene.FXCamera = cam.AddComponent<FX_Camera>();
		Make("GravitySlopeHelper", Vector3.zero).AddComponent<GravitySlopeHelper>();
		scene.Orbit = Make("Firefly", new Vector3(5f, 3f, 0f)).AddComponent<Orbit1>();
		scene.Orbit.point = new Vector3(0f, 3f, 0f);
		scene.Orbit.speed = 90f;

		scene.Drifter = Make("Drifter", new Vector3(-60f, 20f, 0f)).AddComponent<Orbit1>();
		scene.Drifter.orbit = false;
		scene.Drifter.speed = 2f;

		// A template made outside Make, so it stays inactive; spellLife spawns it through
		// SpawnAfterDead.
		var sparks = new GameObject("Sparks") { tag = "Sparks" };
		sparks.AddComponent<FX_LifeTime>().LifeTime = 1f;
		FX_MoverRandom jitter = sparks.AddComponent<FX_MoverRandom>();
		jitter.Noise = new Vector3(2f, 2f, 2f);

		scene.Spell = Make("Spell", new Vector3(-30f, 5f, 30f));
		scene.Spell.AddComponent<FX_Position>().Normal = true;
		FX_RandomScale scale = scene.Spell.AddComponent<FX_RandomScale>();
		scale.ScaleMin = 0.5f;
		scale.ScaleMax = 1.5f;
		scene.Spell.AddComponent<FX_ShakeCamera>().Power = new Vector3(0f, 0.5f, 0f);
		// Lifetime 3 for the spell, against 1 for its sparks.
		FX_LifeTime spellLife = scene.Spell.AddComponent<FX_LifeTime>();
		spellLife.LifeTime = 3f;
		spellLife.SpawnAfterDead = sparks;

		GameObject crystal = Make("Crystal", new Vector3(-30f, 2f, 0f));
		crystal.AddComponent<FX_RandomRotation>().Rotation = new Vector3(0f, 180f, 0f);
		crystal.AddComponent<FX_Rotation>();

		// Lifetime 5; the Rigidbody is added beside the force and mover scripts on the same
		// object.
		scene.Missile = Make("Missile", new Vector3(30f, 1f, -30f));
		scene.Missile.AddComponent<Rigidbody>();
		scene.Missile.AddComponent<FX_AddForceForward>();
		FX_Mover mover = scene.Missile.AddComponent<FX_Mover>();
		mover.Speed = 4f;
		mover.Noise = new Vector3(10f, 10f, 0f);
		scene.Missile.AddComponent<FX_LifeTime>().LifeTime = 5f;

		// Both the piece and the skill are made outside Make, so they stay inactive as templates
		// for the wall.
		var piece = new GameObject("WallPiece") { tag = "WallPiece" };
		piece.AddComponent<FX_Position>().Normal = true;
		piece.AddComponent<FX_LifeTime>().LifeTime = 6f;
		var skill = new GameObject("WallSkill");
		// FX_SpawnDirection's Start places Number copies of FXSpawn one unit apart along its
		// forward. A started copy of this skill would put five pieces at offsets 0 to 4.
		FX_SpawnDirection row = skill.AddComponent<FX_SpawnDirection>();
		row.FXSpawn = piece;
		row.Number = 5;
		scene.Wall = Make("Wall", new Vector3(30f, 0f, 30f)).AddComponent<RaisingWall>();
		scene.Wall.Skill = skill;
	}

	/// <summary>Nine animals that live by their vitals (animal 8 the kids character), the garden's
	/// six areas, the pond with its fish, the book with its puzzles and promotions, and the rain.</summary>
	static void BuildVitals(GameScene scene)
	{
		SceneController sc = scene.SceneController;
		// Animal 8 is the kids character. Garden.ProgressBarToggleOn reads index 8 of the
		// per-animal arrays, so count must stay at least 9.
		const int count = 9;

		// A pond half a unit deep over the ground in the middle, a trigger the animals wade through.
		scene.Water = Make("Water", new Vector3(0f, 0.25f, 0f));
		// The tag and the layer are both set, so a check by tag and a raycast with the water mask
		// both find the pond.
		scene.Water.tag = "Water";
		scene.Water.layer = WaterLayer;
		BoxCollider pond = scene.Water.AddComponent<BoxCollider>();
		// Spans -25 to 25 in x and z and 0 to 0.5 in height. As a trigger it lets animals through.
		pond.size = new Vector3(50f, 0.5f, 50f);
		pond.isTrigger = true;

		var fishSpawns = new Transform[8];
		// Eight spawns on a diagonal from (-18, 0, 12) to (17, 0, -16); i = 3 gives (-3, 0, 0).
		// All of them lie inside the pond.
		for (int i = 0; i < 8; i++) fishSpawns[i] = Make("FishSpawn" + i, new Vector3(-18f + 5f * i, 0f, 12f - 4f * i)).transform;
		scene.Fish = new DunkleFish[5];
		// Five fish start on spawns 0 to 4 and share all eight spawns, so NewSpawn can move any
		// fish to any of them.
		for (int i = 0; i < 5; i++)
		{
			scene.Fish[i] = Make("Fish" + i, fishSpawns[i].position).AddComponent<DunkleFish>();
			scene.Fish[i].FishSpawns = fishSpawns;
		}
		// One array shared by every AnimalAI and every AnimationStates.
		Transform[] fishTransforms = Array.ConvertAll(scene.Fish, f => f.transform);

		Garden garden = scene.Garden = Add<Garden>("Garden");
		garden.CropInventoryAni = garden.gameObject.AddComponent<Animation>();
		garden.Area = new Transform[6];
		garden.AreaPatchSize = new float[6];
		garden.AreaPatchMax = new int[6];
		var patches = new Transform[6][];
		var crops = new HarvestItem[6][];
		for (int a = 0; a < 6; a++)
		{
			// a % 3 picks x = -80, 0 or 80, and areas 0 to 2 sit at z = -80, 3 to 5 at z = 80. For
			// example, area 4 is at (0, 0, 80).
			Vector3 centre = new Vector3(-80f + 80f * (a % 3), 0f, a < 3 ? -80f : 80f);
			garden.Area[a] = Make("Area" + a, centre).transform;
			garden.AreaPatchSize[a] = 15f;
			// Each area has four patches, indices 0 to 3, with AreaPatchMax set to 3.
			garden.AreaPatchMax[a] = 3;
			patches[a] = new Transform[4];
			crops[a] = new HarvestItem[4];
			for (int p = 0; p < 4; p++)
			{
				// The four patches sit at the corners of a 6 by 6 square around the centre, well
				// within the patch radius of 15.
				GameObject patch = Make("Area" + a + "Patch" + p, centre + new Vector3(p % 2 == 0 ? -3f : 3f, 0f, p < 2 ? -3f : 3f));
				patches[a][p] = patch.transform;
				HarvestItem crop = crops[a][p] = patch.AddComponent<HarvestItem>();
				// Wraps into 0 to 14, the range of EnergyAmount and of the 15 Veg objects. For
				// example, a = 3, p = 2 gives 14, and p = 3 gives 15 % 15 = 0.
				crop.HarvestItemNo = (a * 4 + p) % 15;
				crop.HarvestBarObj = Blank("HarvestBar");
				// HarvestItem.Update writes Growth × 100 into this RectTransform's width every
				// frame.
				crop.HarvestBarFill = patch.AddComponent<RectTransform>();
			}
		}
		// ProgressBarToggleOn indexes these six crop arrays by AreaWithinNo[8] and PatchNearNo[8].
		// Both start at zero, so it reads area 0, patch 0 until the scan moves on.
		garden.Area0Patch = patches[0]; garden.Area1Patch = patches[1]; garden.Area2Patch = patches[2];
		garden.Area3Patch = patches[3]; garden.Area4Patch = patches[4]; garden.Area5Patch = patches[5];
		garden.HavestItemArea0 = crops[0]; garden.HavestItemArea1 = crops[1]; garden.HavestItemArea2 = crops[2];
		garden.HavestItemArea3 = crops[3]; garden.HavestItemArea4 = crops[4]; garden.HavestItemArea5 = crops[5];
		// Indexed by AnimalNo, so each array has one slot per animal.
		garden.PatchNearNo = new int[count];
		garden.PatchAreaCheckNo = new int[count];
		garden.AreaWithinNo = new int[count];

		GameObject ui = Make("UI", Vector3.zero);
		// Each clip object goes through Make, so it is active from the start, while the buttons
		// below are Blanks and start hidden.
		Animation Clip(string name) => Make(name, Vector3.zero).AddComponent<Animation>();
		GameObject drinkButton = Blank("DrinkButton"), eatButton = Blank("EatButton"), injectButton = Blank("InjectButton");
		Animation drinkAni = Clip("DrinkAni"), eatAni = Clip("EatAni"), injectAni = Clip("InjectAni"), adAni = Clip("WatchAdAni");
		// The buttons' clips show the button as they slide up and hide it once slid down.
		Slides(drinkAni, drinkButton, "ButtonDrinkSlideUp", "ButtonDrinkSlideDown");
		Slides(eatAni, eatButton, "ButtonEatSlideUp", "ButtonEatSlideDown");
		Slides(injectAni, injectButton, "ButtonInjectSlideUp", "ButtonInjectSlideDown");
		GameObject adButton = Blank("WatchAdButton"), buttons = Make("Buttons", Vector3.zero);
		RectTransform eatingFood = ui.AddComponent<RectTransform>(), drinkingWater = ui.AddComponent<RectTransform>();
		Animation bookAni = Clip("BookAni"), uiAnimation = Clip("UIAnimation");
		AudioSource pageFlip = ui.AddComponent<AudioSource>();
		// One Book shared by the puzzle and every animal's states.
		Book book = ui.AddComponent<Book>();
		GameObject padlock = Blank("Padlock"), radars = Blank("RadarManagers"), eatDunkle = Blank("EatDunkle");
		Animation eatDunkleAni = Clip("EatDunkleAni");
		Transform cinema = Make("Cinema", new Vector3(40f, 0f, 0f)).transform;

		var characterAI = Add<CharacterAI>("CharacterAI");
		// Two sprites for the kids character's two looks.
		characterAI.CharactersImage = Sprites("Character", 2);
		PlayPuzzle puzzle = scene.Puzzle = Add<PlayPuzzle>("PlayPuzzle");
		puzzle.PuzzleCanvasObj = Blank("PuzzleCanvas");
		puzzle.PuzzleCamera = puzzle.gameObject.AddComponent<Camera>();
		puzzle.PuzzleSceneCameraObj = Blank("PuzzleSceneCamera");
		// One image object for each of the nine PuzzleCharacters names.
		puzzle.CharacterImageObj = Blanks("PuzzleCharacter", 9);
		puzzle.UIAnimation = uiAnimation;
		puzzle.MemoryLevelsObj = Blank("MemoryLevels");
		puzzle.SliderLevelsObj = Blank("SliderLevels");
		puzzle.PuzzleLevelsObj = Blank("PuzzleLevels");
		puzzle.PuzzleResetObj = Blank("PuzzleReset");
		puzzle.OurBook = book;
		puzzle.SceneController = sc;
		puzzle.CharacterImage = Image("PuzzleCharacterImage");
		puzzle.CharacterAI = characterAI;

		TryMe tryMe = scene.TryMe = Add<TryMe>("TryMe");
		tryMe.TryMeObj = Blank("TryMeObj");
		tryMe.TryMeAnimation = tryMe.gameObject.AddComponent<Animation>();
		tryMe.TryMeSprite = Image("TryMeSprite");
		tryMe.TryMeMax = 18;
		tryMe.IsMeTryMe = 4;
		tryMe.TryMeReplaceSprite = Sprites("TryMe", 30);
		tryMe.SceneController = sc;

		scene.Rain = Add<Rain>("Rain");
		scene.Rain.RainAvailable = true;
		// Program prints this RainScript's RainIntensity every second.
		scene.Rain.RainScript = scene.Rain.gameObject.AddComponent<DigitalRuby.RainMaker.RainScript>();

		scene.Animals = new AnimalAI[count];
		scene.States = new AnimationStates[count];
		var cameras = new CharacterCamera[count];
		var animalObjs = new GameObject[count];
		// The first pass makes every animal and camera, so the second pass can hand each animal
		// complete shared arrays and a finished camera.
		for (int i = 0; i < count; i++)
		{
			GameObject animal = animalObjs[i] = Make("Animal" + i, Vector3.zero);
			scene.Animals[i] = animal.AddComponent<AnimalAI>();
			scene.States[i] = animal.AddComponent<AnimationStates>();
			animal.AddComponent<Animation>();
			// Links the animal's object to its own AnimationStates.
			animal.AddComponent<Linker>().AnimationStates = scene.States[i];
			// Camera objects are Blanks, so they stay inactive until the game shows one. Each
			// camera's Target is its own animal.
			GameObject cameraObj = Blank("Camera" + i);
			cameraObj.AddComponent<Camera>();
			cameras[i] = cameraObj.AddComponent<CharacterCamera>();
			cameras[i].Target = animal.transform;
		}
		for (int i = 0; i < count; i++)
		{
			GameObject animal = animalObjs[i];
			bool kids = i == 8;
			// Body runs before the states are filled, because WaterSplashObj below reuses the
			// splash that Body creates.
			AnimalAI ai = Body(scene.Animals[i], i, AnimatorFor(animal, scene.States[i]), cameras[i].gameObject);
			ai.IsCharacter = kids;
			// Only animal 0 starts controllable, which matches AnimalControlNo's default of 0.
			ai.AnimalControlable = i == 0;
			ai.FishTransform = fishTransforms;
			ai.AnimationStates = scene.States[i];
			ai.Garden = garden;

			AnimationStates st = scene.States[i];
			st.AnimalNo = i;
			// Animals 0, 6 and 8 are playable without a purchase, the same indices that have no
			// store id.
			st.IsPlayable = i == 0 || i == 6 || kids;
			st.IsKidsCharacter = kids;
			// Animals 3, 6, 7 and 8 eat meat. Program follows animal 3, which can go after a fish.
			st.IsMeatEater = i == 3 || i == 6 || i == 7 || kids;
			st.CinemaAdAvailable = true;
			st.PadlockObj = padlock;
			st.RadarManagersObj = radars;
			st.HealthDecreaseRate = 20;
			// Differs per animal: 40 for animal 0, 55 for animal 3, 80 for animal 8.
			st.WaterDecreaseRate = 40 + 5 * i;
			st.EnergyDecreaseRate = 60;
			st.HealthImage = Image("Health" + i);
			st.FoodImage = Image("Food" + i);
			st.WaterImage = Image("Water" + i);
			st.EnergyImage = Image("Energy" + i);
			st.HealthPercent = Text("HealthPercent" + i);
			st.FoodPercent = Text("FoodPercent" + i);
			st.WaterPercent = Text("WaterPercent" + i);
			st.EnergyPercent = Text("EnergyPercent" + i);
			st.EyesVitalEnergyObj = Blank("EyesEnergy" + i);
			st.EyesVitalHealthObj = Blank("EyesHealth" + i);
			st.EyesVitalWaterObj = Blank("EyesWater" + i);
			st.EyesVitalFoodObj = Blank("EyesFood" + i);
			st.EnergyAmount = new int[15];
			// Energy for crop number c, so it indexes by HarvestItemNo: crop 0 gives 10 and crop
			// 14 gives 38.
			for (int c = 0; c < 15; c++) st.EnergyAmount[c] = 10 + 2 * c;
			st.VegObj = Blanks("Veg" + i + "_", 15);
			st.VegBoyObj = Blanks("VegBoy" + i + "_", 15);
			st.ButtonsObj = buttons;
			st.DrinkButtonObj = drinkButton;
			st.EatButtonObj = eatButton;
			st.InjectButtonObj = injectButton;
			st.WatchAdButtonObj = adButton;
			st.WatchAdAni = adAni;
			st.DrinkAni = drinkAni;
			st.EatAni = eatAni;
			st.InjectAni = injectAni;
			st.EatDunkleObj = eatDunkle;
			st.EatDunkleAni = eatDunkleAni;
			st.TextNo = Text("TextNo" + i);
			st.WaterSplashObj = ai.AnimalWaterSplashStanding;
			st.CinemaTransform = cinema;
			st.ButtonsTransform = buttons.transform;
			st.FishTransform = fishTransforms;
			st.DunkleFish = scene.Fish;
			// 8, the last AnimalNo.
			st.CharacterNoMax = count - 1;
			st.EatingFood = eatingFood;
			st.DrinkingWater = drinkingWater;
			// Every animal's states get the same shared arrays, so each one can reach every other
			// animal and camera.
			st.CharacterCamera = cameras;
			st.BookPageFlip = pageFlip;
			st.KidsGirlObj = Blanks("KidsGirl", 2);
			st.KidsBoyObj = Blanks("KidsBoy", 2);
			st.characters = animalObjs;
			st.BookAni = bookAni;
			st.UIAnimation = uiAnimation;
			st.AnimalAI = scene.Animals;
			st.OurAnimationStates = scene.States;
			st.OurBook = book;
			st.PlayPuzzle = puzzle;
			st.SceneController = sc;
			st.TryMe = tryMe;
			st.Garden = garden;
			st.GameADCAdManager = scene.Ads;
			st.ChartboostManager = scene.Chartboost;
		}
		// Both are set before Build activates, so SceneController.Awake sees all nine states.
		sc.CharacterObj = animalObjs;
		sc.AnimationStates = scene.States;
	}

	/// <summary>What every animal's AnimalAI holds: its own body, agent and sound, its middle two units
	/// up and its splash, both moving with it, and a water ray that sees the water and the ground.</summary>
	static AnimalAI Body(AnimalAI ai, int no, Animator animator, GameObject cameraObj)
	{
		GameObject animal = ai.gameObject;
		ai.AnimalNo = no;
		ai.AnimalID = animal.name;
		ai.AnimalTransform = animal.transform;
		ai.AnimalAnimator = animator;
		ai.AnimalRigidbody = animal.AddComponent<Rigidbody>();
		// 17: bit 4 is the water layer and bit 0 is Default, so the ray sees both the pond and the
		// ground.
		ai.AnimalWaterMask = (1 << WaterLayer) | 1;
		ai.AnimalMiddleTransform = Blank("Middle" + no).transform;
		// Parented to the animal and placed two units up, so it moves with the body.
		ai.AnimalMiddleTransform.parent = animal.transform;
		ai.AnimalMiddleTransform.localPosition = new Vector3(0f, 2f, 0f);
		ai.AnimalWaterSplashStanding = Blank("Splash" + no);
		ai.AnimalWaterSplashStanding.transform.parent = animal.transform;
		ai.AnimalLayColObj = Blank("LayCol" + no);
		ai.AnimalWalkSpeed = 0.5f;
		ai.AnimalRunSpeed = 1f;
		ai.RunMaxSpeed = 8f;
		// Each animal gets its own joystick image objects, made under the same two names.
		ai.JoystickImageObj = Image("Joystick");
		ai.JoystickImageButtonObj = Image("JoystickButton");
		ai.Roar = animal.AddComponent<AudioSource>();
		ai.AnimalNavMeshAgent = animal.AddComponent<NavMeshAgent>();
		ai.CharacterCamerarObj = cameraObj;
		ai.CharacterCapsuleCollider = animal.AddComponent<CapsuleCollider>();
		return ai;
	}

	/// <summary>An animal's animator controller: its action states and the clip events that end
	/// them (the roar through its state's behaviour).</summary>
	static Animator AnimatorFor(GameObject animal, AnimationStates states)
	{
		Animator animator = animal.AddComponent<Animator>();
		animator.AddState("Roar", 2f, new Roaring());
		animator.AddState("Happy", 2f);
		animator.AddState("Eat", 3f);
		animator.AddState("EatDrink", 4f);
		animator.AddState("Inject", 3f);
		// The handler captures this animal's own states, so each animator reports only to its own
		// AnimationStates. Roar has no case here because its Roaring behaviour reports instead.
		animator.StateEnded += state =>
		{
			if (state == "Happy") states.HappyFinished();
			if (state == "Eat") states.EatFoodFinished();
			if (state == "EatDrink") states.DrinkWaterFinished();
			if (state == "Inject") states.InjectFinished();
		};
		return animator;
	}

	/// <summary>The menu's fifteen characters in the capture-the-flag round, with its flag, home base
	/// and five boosters, the countdown and the music switch.</summary>
	static void BuildRound(GameScene scene)
	{
		SceneController sc = scene.SceneController;
		const int count = 15;
		// Made outside Make, so the round's CTF and countdown stay inactive until the game shows
		// GameObj.
		GameObject game = sc.GameObj = new GameObject("Game");
		CTF ctf = scene.CTF = game.AddComponent<CTF>();
		sc.CTF = ctf;
		// An empty array rather than null, so Awake's unlock loop finds nothing to do.
		sc.AnimationStates = new AnimationStates[0];
		scene.Timer = game.AddComponent<TimeCountDown>();
		scene.Timer.timerText = Text("Timer");
		scene.Timer.TimerAudio = game.AddComponent<AudioSource>();

		// Put on the menu object, which the round adds to built.
		scene.Music = sc.MenuObj.AddComponent<MusicOnOff>();
		scene.Music.MusicOnObj = Blank("MusicOn");
		scene.Music.MusicOffObj = Blank("MusicOff");
		scene.Music.SceneController = sc;

		ctf.SpeedBoosterObj = Blanks("SpeedBooster", 5);
		// The booster transforms are taken from the same five booster objects.
		ctf.SpeedBoosterTransform = Array.ConvertAll(ctf.SpeedBoosterObj, b => b.transform);
		ctf.SpeedBoosterAudio = game.AddComponent<AudioSource>();
		ctf.FlagSpawnObj = Blank("Flag");
		ctf.FlagTransform = ctf.FlagSpawnObj.transform;
		ctf.HomeBaseTransform = Make("HomeBase", new Vector3(0f, 0f, -50f)).transform;
		ctf.FX_3DRadar_RID_Flag_Stationery = ctf.FlagSpawnObj.AddComponent<FX_3DRadar_RID>();
		ctf.CharacterHoldFlagObj = Blanks("HoldFlag", count);
		ctf.CharacterHoldWeaponsObj = Blanks("HoldWeapons", count);
		// Every per-character array has 15 entries, one per character index.
		ctf.Character_Original_RID = new int[count];
		ctf.Character_FX_3DRadar_RID = new FX_3DRadar_RID[count];
		ctf.CharacterScore = new int[count];
		ctf.CharacterRanking = new int[count];
		ctf.SpeedBoostingCount = new int[count];
		ctf.SpeedBoosterNo = new int[count];
		ctf.SpeedBoosting = new bool[count];
		ctf.ChasingSpeedBooster = new bool[count];
		ctf.SpeedBoosterDistance = new float[count];
		ctf.SpottedFlag = new bool[count];
		ctf.ChasingFlag = new bool[count];
		ctf.GoingHome = new bool[count];
		ctf.TakingFlagHome = new bool[count];
		ctf.CharacterScoreText = Texts("Score", count);
		// Fourteen ranking rows, one fewer than the characters.
		ctf.CharacterRankingObj = Blanks("Ranking", count - 1);
		ctf.CharactersImage = Images("RankingImage", count - 1);
		ctf.CharacterRankingScoreText = Texts("RankingScore", count - 1);
		ctf.CharacterRankingText = Text("Ranking");
		ctf.RankingEnding = new string[16];
		// Indices 0 to 15: 1 gives "st", 2 "nd", 3 "rd", and every other index "th", so 11 reads
		// "11th".
		for (int r = 0; r < 16; r++) ctf.RankingEnding[r] = r == 1 ? "st" : r == 2 ? "nd" : r == 3 ? "rd" : "th";
		ctf.RankingNotTaken = new bool[count];
		ctf.RankSafeCol = Color.green;
		ctf.RankInTroubleCol = Color.red;
		ctf.RankCharacterOnCol = Color.white;
		ctf.RankCharacterOffCol = Color.grey;
		ctf.HomeBaseAudioSource = game.AddComponent<AudioSource>();
		ctf.SceneController = sc;
		ctf.CharactersSprite = Sprites("Character", 16);

		scene.Animals = new AnimalAI[count];
		ctf.CharacterTransform = new Transform[count];
		var animalObjs = new GameObject[count];
		for (int i = 0; i < count; i++)
		{
			GameObject animal = animalObjs[i] = Make("Character" + i, Vector3.zero);
			GameObject cameraObj = Blank("Camera" + i);
			cameraObj.AddComponent<Camera>();
			// A plain Animator with no states added, unlike the vitals animals.
			AnimalAI ai = scene.Animals[i] = Body(animal.AddComponent<AnimalAI>(), i, animal.AddComponent<Animator>(), cameraObj);
			// No character is controllable at build time.
			ai.AnimalControlable = false;
			ai.CTF = ctf;
			ctf.CharacterTransform[i] = animal.transform;
			// Cycles 1, 2, 3 by index: character 0 gets 1, 4 gets 2, and 14 gets 3. The radar's
			// first class starts with the same value.
			ctf.Character_Original_RID[i] = 1 + i % 3;
			ctf.Character_FX_3DRadar_RID[i] = animal.AddComponent<FX_3DRadar_RID>();
			ctf.Character_FX_3DRadar_RID[i].MainClass[0] = ctf.Character_Original_RID[i];
		}
		ctf.AnimalAI = scene.Animals;
		sc.CharacterObj = animalObjs;

		Menu menu = scene.Menu;
		// The menu gets the same character array, countdown and CTF the round uses.
		menu.AnimalAI = scene.Animals;
		menu.TimeCountDown = scene.Timer;
		menu.CTF = ctf;
	}

	static GameObject Make(string name, Vector3 position)
	{
		var go = new GameObject(name);
		go.transform.position = position;
		// This is the only place objects join built, so everything made here is activated by
		// Build.
		built.Add(go);
		return go;
	}

	/// <summary>
	/// A Make object at the origin with one new component. Text and Image go through this helper,
	/// so unlike Blanks they start active.
	/// </summary>
	static T Add<T>(string name) where T : Component, new() => Make(name, Vector3.zero).AddComponent<T>();

	/// <summary>An object the scene leaves hidden until the game shows it.</summary>
	static GameObject Blank(string name) => new GameObject(name);

	/// <summary>n parts made one by one, named name0, name1 and so on.</summary>
	static T[] Many<T>(string name, int n, Func<string, T> make)
	{
		var parts = new T[n];
		// Names get the index appended, for example Blanks("Ranking", 14) gives Ranking0 to
		// Ranking13.
		for (int i = 0; i < n; i++) parts[i] = make(name + i);
		return parts;
	}

	/// <summary>
	/// Blanks stay inactive; Texts and Images start active because they go through Add.
	/// </summary>
	static GameObject[] Blanks(string name, int n) => Many(name, n, Blank);
	static Text Text(string name) => Add<Text>(name);
	static Image Image(string name) => Add<Image>(name);
	static Text[] Texts(string name, int n) => Many(name, n, Text);
	static Image[] Images(string name, int n) => Many(name, n, Image);

	/// <summary>Blank placeholders for missing art, each named for what it would show.</summary>
	static Sprite[] Sprites(string name, int n) => Many(name, n, s => new Sprite { name = s });

	static void Slides(Animation ani, GameObject button, string up, string down)
	{
		// Each handler compares the clip name, so only the named slide-up shows the button and
		// only the named slide-down hides it.
		ani.ClipStarted += clip => { if (clip == up) button.SetActive(true); };
		ani.ClipEnded += clip => { if (clip == down) button.SetActive(false); };
	}

	/// <summary>Sixteen store ids: the characters' (none where a character is free) and, last, the
	/// one that unlocks all.</summary>
	static string[] Products(string prefix, string suffix, string[] names)
	{
		// Names must hold at least 15 entries; only the first 15 are read.
		var ids = new string[16];
		// An empty name gives an empty id, marking a character that is free.
		for (int i = 0; i < 15; i++) ids[i] = names[i] == "" ? "" : prefix + names[i] + suffix;
		// For example, the prefix "tv.jurassickids." gives "tv.jurassickids.all.unlock".
		ids[15] = prefix + "all.unlock" + suffix;
		return ids;
	}
}
