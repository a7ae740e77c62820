/*
 * Runs one animal character's actions and its four well-being meters. The button handlers (happy,
 * roar, drink, eat, inject) set animator flags and call AniStart, which locks movement and aims
 * the character camera; the matching Finished methods undo this through AniEnd. When this animal
 * is player-controlled, Update checks one distance per frame (a fish, a garden area or patch, a
 * lying animal) and slides action buttons in or out. When it is AI-controlled in the three scene
 * modes, Update instead steers it toward fish or ripe crops. In those modes Water, Energy and Food
 * drain on counters, and an empty Food or Water meter feeds AddHealthDamage. State is shared
 * through Garden's per-animal index arrays and SceneController flags such as DinoLayDown, BookIn
 * and Pause.
 */
using UnityEngine;
using UnityEngine.UI;

public class AnimationStates : MonoBehaviour
{
	/// <summary>
	/// Fetched from this GameObject in Start and used for the BookIn and BookOut cross-fades.
	/// </summary>
	public Animation Ani;

	/// <summary>
	/// Index of this animal in AnimalAI, CharacterCamera and Garden's per-animal arrays. It also
	/// picks which Dunkle eat clip EatFood plays.
	/// </summary>
	public int AnimalNo;
	public bool IsPlayable;
	public bool IsKidsCharacter;
	public bool IsKidsGirl;
	public bool IsMeatEater;
	public bool CinemaAdAvailable;
	public GameObject PadlockObj;
	public GameObject RadarManagersObj;
	public bool FishCheck = true;
	/// <summary>
	/// Radius within which a player-controlled meat eater gets the Eat button. The button only
	/// closes again beyond 9, so with the default 7 there is a gap where it stays as it is.
	/// </summary>
	public float FishCatchDistance = 7f;

	[Header("Loading")]
	public bool IsLoadingScene;

	[Header ("Well Being Status")]
	public int Health;
	public int Food;
	public int Water;
	public int Energy;
	/// <summary>
	/// These are tick counts between single-point decrements. A counter must exceed its rate, so a
	/// rate of N gives one step every N+1 calls. FoodDecreaseRate is overwritten from Energy on
	/// every FoodUpdate.
	/// </summary>
	public int HealthDecreaseRate;
	public int FoodDecreaseRate;
	public int WaterDecreaseRate;
	public int EnergyDecreaseRate;
	public Image HealthImage;
	public Image FoodImage;
	public Image WaterImage;
	public Image EnergyImage;
	public Text HealthPercent;
	public Text FoodPercent;
	public Text WaterPercent;
	public Text EnergyPercent;
	public GameObject EyesVitalEnergyObj;
	public GameObject EyesVitalHealthObj;
	public GameObject EyesVitalWaterObj;
	public GameObject EyesVitalFoodObj;

	[Header ("Crop Energy")]
	public int[] EnergyAmount;
	public int VegEnergyAmount;
	public int VegNo;
	/// <summary>
	/// Crop props indexed by VegNo. EatFoodFinished hides entries 0 to 14, so each array needs at
	/// least 15 items.
	/// </summary>
	public GameObject[] VegObj;
	public GameObject[] VegBoyObj;
	/// <summary>
	/// The garden area currently being tested. It cycles from 0 to Garden.AreaMaxNo, but only
	/// values 0 to 5 have matching HavestItemArea and AreaPatch branches.
	/// </summary>
	public int AreaCheckNo;
	public float DistancePatch;

	[Header ("Well Being Buttons")]
	public GameObject ButtonsObj;
	public GameObject DrinkButtonObj;
	public GameObject EatButtonObj;
	public GameObject InjectButtonObj;
	public GameObject WatchAdButtonObj;
	public Animation WatchAdAni;
	public Animation DrinkAni;
	public Animation EatAni;
	public Animation InjectAni;
	public GameObject EatDunkleObj;
	public Animation EatDunkleAni;
	public Text TextNo;
	public GameObject WaterSplashObj;
	public Transform CinemaTransform;
	public Transform ButtonsTransform;

	[Header ("Fish")]
	public bool CanEatFish;
	public float DistanceFish;
	public bool NearFish;
	/// <summary>
	/// FishCheckNo cycles from 0 to 4, so FishTransform needs at least five entries. FishNearNo is
	/// the fish locked for eating and indexes DunkleFish.
	/// </summary>
	public int FishCheckNo;
	public int FishNearNo;
	public int FishCount;
	public int FishCountMax;
	public Transform[] FishTransform;
	public DunkleFish[] DunkleFish;

	[Header ("Dino Inject")]
	public bool DinoNear;
	public int CharacterNo;
	/// <summary>
	/// CharacterNo cycles from 0 to CharacterNoMax inclusive while looking for a lying animal.
	/// DinoNearNo records the one found.
	/// </summary>
	public int CharacterNoMax;
	public int DinoNearNo;
	/// <summary>
	/// Cycles 0, 1, 2 once per Update. Phase 0 runs the inject scan and phase 2 runs the cinema
	/// distance check.
	/// </summary>
	public int DistanceCountNo;
	float Distance;

	[Header("Button States")]
	public bool AdOpen = false;
	public bool AdClose = false;
	public bool DrinkOpen = false;
	public bool DrinkClose = false;
	public bool EatOpen = false;
	public bool EatClose = false;
	public bool InjectOpen = false;
	public bool InjectClose = false;
	public bool Drinking;
	public bool Eating;
	public bool EatingVeg;
	public bool EatingMeat;
	public bool Roaring;
	public bool Happy;
	public bool LayDown;

	/// <summary>
	/// Frames spent drinking since the last water point. Each fourth processed frame adds one
	/// point.
	/// </summary>
	public int DrinkCount;
	public bool EnergyRunOut;
	public RectTransform EatingFood;
	public RectTransform DrinkingWater;
	public bool HealthAlertFlashing;
	public bool WaterAlertFlashing;
	public bool FoodAlertFlashing;
	public bool EnergyAlertFlashing;
	public int WaterHelathDamageRate;

	[Header ("Camera Controllers")]
	public CharacterCamera[] CharacterCamera;
	public bool BookIn;
	public bool BookOut;
	/// <summary>
	/// Per-meter tick counters that are compared against the decrease rates.
	/// </summary>
	public int HealthCountNo, FoodCountNo, WaterCountNo, EnergyCountNo;

	[Header ("Status Fades")]
	float HealthFadenNo;
	/// <summary>
	/// Fade direction for each flashing meter: 0 means alpha is falling, 1 means it is rising.
	/// </summary>
	int HealthFadeDir;
	float WaterFadenNo;
	int WaterFadeDir;
	float FoodFadenNo;
	int FoodFadeDir;
	float EnergyFadenNo;
	int EnergyFadeDir;

	int iLoop;
	AsyncOperation async;
	private GameObject[] GameObjs;
	public AudioSource BookPageFlip;

	[Header ("Kids Character - Objects")]
	public GameObject[] KidsGirlObj;
	public GameObject[] KidsBoyObj;
	public GameObject[] characters;

	public Animation BookAni;
	public Animation UIAnimation;

	public AnimalAI[] AnimalAI;
	/// <summary>
	/// Per-animal state components, indexed by DinoNearNo so this animal can revive another one.
	/// </summary>
	public AnimationStates[] OurAnimationStates; 
	[Header ("Outside Scripts")]
	public Book OurBook;
	public PlayPuzzle PlayPuzzle;
	public SceneController SceneController;
	public TryMe TryMe;
	public Garden Garden;
	public GameADCAdManager GameADCAdManager;
	public ChartboostManager ChartboostManager;

	void Start ()
	{
		// All meters are refilled whenever this component starts.
		Health = 100;
		Food = 100;
		Water = 100;
		Energy = 100;
		FishCount = 0;
		Ani = GetComponent<Animation> ();
	}

	public void HappClicked ()
	{
		// Ignored when the AI owns this animal, when the camera is already in look-at mode
		// (another action is running), or when it is lying down. The other Clicked handlers use
		// the same guard.
		if (!AnimalAI [AnimalNo].AnimalControlable || CharacterCamera [AnimalNo].CameraLookAt || LayDown)
			return;

		// AniStart runs first so that input and camera are locked before the animation begins.
		AniStart ();
		AnimalAI [AnimalNo].AnimalAnimator.SetBool ("Happy", true);
		Happy = true;
	}

	public void HappyFinished ()
	{
		AniEnd ();
		AnimalAI [AnimalNo].AnimalAnimator.SetBool ("Happy", false);
		Happy = false;
	}

	public void RoarClicked ()
	{
		if (!AnimalAI [AnimalNo].AnimalControlable || CharacterCamera [AnimalNo].CameraLookAt || LayDown)
			return;

		AniStart ();
		AnimalAI [AnimalNo].Roar.Play ();
		AnimalAI [AnimalNo].AnimalAnimator.SetBool ("Roar", true);
		Roaring = true;
	}

	public void RoarFinished ()
	{
		AniEnd ();
		AnimalAI [AnimalNo].AnimalAnimator.SetBool ("Roar", false);
		Roaring = false;
	}

	public void InjectClicked ()
	{
		// Unlike the other handlers, this has no controllability guard. It shows object 1 of the
		// kid character and plays Inject on AnimalAI entry 8, while the revived animal is
		// DinoNearNo.
		AniStart ();
		if (IsKidsGirl)
			KidsGirlObj [1].SetActive (true);
		else
			KidsBoyObj [1].SetActive (true);
		InjectButtonClose ();
		AnimalAI [DinoNearNo].AnimalAnimator.SetBool ("LayDown", false);
		AnimalAI [8].AnimalAnimator.Play ("Inject");
	}

	public void InjectFinished ()
	{
		// Restores the lying animal. Its own Health goes back to 100, its LayDown flag and the
		// global DinoLayDown are cleared (which returns AniStart to its normal camera mode), and
		// it plays GetUp.
		AniEnd ();
		KidsGirlObj [1].SetActive (false);
		KidsBoyObj [1].SetActive (false);
		DinoNear = false;
		OurAnimationStates [DinoNearNo].Health = 100;
		OurAnimationStates [DinoNearNo].LayDown = false;
		SceneController.DinoLayDown = false;
		AnimalAI [DinoNearNo].AnimalAnimator.Play ("GetUp");
		AnimalAI [DinoNearNo].LayGetUp ();
	}

	public void DrinkNonControllable ()
	{
		// AI drinking path: no guard, no camera lock and no bar resize. Update's AI branch adds
		// the water.
		Drinking = true;
		AnimalAI [AnimalNo].AnimalAnimator.SetBool ("EatDrink", true);
	}
	
	public void DrinkWaterClicked ()
	{
		if (!AnimalAI [AnimalNo].AnimalControlable || CharacterCamera [AnimalNo].CameraLookAt || LayDown)
			return;
	
		Drinking = true;
		AnimalAI [AnimalNo].AnimalAnimator.SetBool ("EatDrink", true);
		// The bar width equals the Water percentage. For example, Water 60 gives a 60 by 100 rect,
		// and Update widens it as water rises.
		DrinkingWater.sizeDelta = new Vector2 (Water, 100);
		if (IsKidsCharacter) {
			if (IsKidsGirl)
				KidsGirlObj [0].SetActive (true);
			else
				KidsBoyObj [0].SetActive (true);
		}
		AniStart ();
	}
	
	public void DrinkWaterEnd ()
	{
		// The Drinking check keeps repeated calls from touching the animator.
		if (Drinking) {
			AnimalAI [AnimalNo].AnimalAnimator.SetBool ("EatDrink", false);
			Drinking = false;
		}
	}
	
	public void DrinkWaterFinished ()
	{
		// Only a player-controlled animal unwinds the camera and kid props here. AI animals stop
		// through DrinkWaterEnd or AnimateDrinkFinished.
		if (!AnimalAI [AnimalNo].AnimalControlable)
			return;

		DrinkWaterEnd ();
		AniEnd ();
		if (IsKidsCharacter) {
			KidsGirlObj [0].SetActive (false);
			KidsBoyObj [0].SetActive (false);
		}
	}

	public void AnimateDrinkFinished ()
	{Drinking = false;}

	public void EatFoodClicked ()
	{
		if (!AnimalAI [AnimalNo].AnimalControlable || CharacterCamera [AnimalNo].CameraLookAt || LayDown)
			return;
		// EatFood may hand off to EatVegClicked, which already calls AniStart and EatButtonClose.
		// Both then run a second time here after it returns.
		EatFood ();
		AniStart ();
		EatingFood.sizeDelta = new Vector2 (Food, 100);
		EatButtonClose ();
	}
	
	public void EatFood ()
	{
		// A kid character eats crops unless it is standing by a fish.
		if (IsKidsCharacter && !NearFish) {
			EatVegClicked ();
			return;
		}
		// Stops a second meal from starting while one is playing.
		if (Eating)
			return;
		EatDunkleObj.SetActive (true);
		// Only animals 3, 6, 7 and 8 get a Dunkle clip. For any other number the object is shown
		// but this method plays no clip.
		if (AnimalNo == 3)
			EatDunkleAni.Play ("DunkleSpinoEat");
		if (AnimalNo == 6)
			EatDunkleAni.Play ("DunkleTrexEat");
		if (AnimalNo == 7)
			EatDunkleAni.Play ("DunkleEatZac");
		if (AnimalNo == 8)
			EatDunkleAni.Play ("DunkleEatCharacter");
		// The fish at FishNearNo is respawned because it counts as eaten. NearFish is cleared
		// later, in EatFoodFinished.
		DunkleFish [FishNearNo].NewSpawn ();
		Eating = true;
		EatingMeat = true;
		AnimalAI [AnimalNo].AnimalAnimator.Play ("Eat");
	}

	public void EatVeg ()
	{
		// The patch is Garden.PatchNearNo[AnimalNo] within area AreaCheckNo, and the six branches
		// differ only in which area array they read. If AreaCheckNo is outside 0 to 5, VegNo keeps
		// its previous value.
		EatingFood.sizeDelta = new Vector2 (Food, 100);
		if (AreaCheckNo == 0)
			VegNo = Garden.HavestItemArea0 [Garden.PatchNearNo [AnimalNo]].HarvestItemNo;
		if (AreaCheckNo == 1)
			VegNo = Garden.HavestItemArea1 [Garden.PatchNearNo [AnimalNo]].HarvestItemNo;
		if (AreaCheckNo == 2)
			VegNo = Garden.HavestItemArea2 [Garden.PatchNearNo [AnimalNo]].HarvestItemNo;
		if (AreaCheckNo == 3)
			VegNo = Garden.HavestItemArea3 [Garden.PatchNearNo [AnimalNo]].HarvestItemNo;
		if (AreaCheckNo == 4)
			VegNo = Garden.HavestItemArea4 [Garden.PatchNearNo [AnimalNo]].HarvestItemNo;
		if (AreaCheckNo == 5)
			VegNo = Garden.HavestItemArea5 [Garden.PatchNearNo [AnimalNo]].HarvestItemNo;
		// The energy value is read before the patch is unplanted below.
		VegEnergyAmount = EnergyAmount [VegNo];
		// Boy kid characters use VegBoyObj, and every other animal uses VegObj.
		if (IsKidsCharacter) {
			if (!IsKidsGirl)
				VegBoyObj [VegNo].SetActive (true);
			else
				VegObj [VegNo].SetActive (true);
		} else
			VegObj [VegNo].SetActive (true);

		if (AreaCheckNo == 0)
			Garden.HavestItemArea0 [Garden.PatchNearNo [AnimalNo]].UnplantAll ();
		if (AreaCheckNo == 1)
			Garden.HavestItemArea1 [Garden.PatchNearNo [AnimalNo]].UnplantAll ();
		if (AreaCheckNo == 2)
			Garden.HavestItemArea2 [Garden.PatchNearNo [AnimalNo]].UnplantAll ();
		if (AreaCheckNo == 3)
			Garden.HavestItemArea3 [Garden.PatchNearNo [AnimalNo]].UnplantAll ();
		if (AreaCheckNo == 4)
			Garden.HavestItemArea4 [Garden.PatchNearNo [AnimalNo]].UnplantAll ();
		if (AreaCheckNo == 5)
			Garden.HavestItemArea5 [Garden.PatchNearNo [AnimalNo]].UnplantAll ();

		// Kid characters also reset the patch's progress bar and hide the harvest bar of patch
		// PatchAreaCheckNo[8]. Index 8 is fixed here, as it is in Update.
		if (IsKidsCharacter) {
			if (AreaCheckNo == 0)
				Garden.HavestItemArea0 [Garden.PatchNearNo [AnimalNo]].ResetProgressBar ();
			if (AreaCheckNo == 1)
				Garden.HavestItemArea1 [Garden.PatchNearNo [AnimalNo]].ResetProgressBar ();
			if (AreaCheckNo == 2)
				Garden.HavestItemArea2 [Garden.PatchNearNo [AnimalNo]].ResetProgressBar ();
			if (AreaCheckNo == 3)
				Garden.HavestItemArea3 [Garden.PatchNearNo [AnimalNo]].ResetProgressBar ();
			if (AreaCheckNo == 4)
				Garden.HavestItemArea4 [Garden.PatchNearNo [AnimalNo]].ResetProgressBar ();
			if (AreaCheckNo == 5)
				Garden.HavestItemArea5 [Garden.PatchNearNo [AnimalNo]].ResetProgressBar ();

			if (AreaCheckNo == 0)
				Garden.HavestItemArea0 [Garden.PatchAreaCheckNo [8]].HarvestBarObj.SetActive (false);
			if (AreaCheckNo == 1)
				Garden.HavestItemArea1 [Garden.PatchAreaCheckNo [8]].HarvestBarObj.SetActive (false);
			if (AreaCheckNo == 2)
				Garden.HavestItemArea2 [Garden.PatchAreaCheckNo [8]].HarvestBarObj.SetActive (false);
			if (AreaCheckNo == 3)
				Garden.HavestItemArea3 [Garden.PatchAreaCheckNo [8]].HarvestBarObj.SetActive (false);
			if (AreaCheckNo == 4)
				Garden.HavestItemArea4 [Garden.PatchAreaCheckNo [8]].HarvestBarObj.SetActive (false);
			if (AreaCheckNo == 5)
				Garden.HavestItemArea5 [Garden.PatchAreaCheckNo [8]].HarvestBarObj.SetActive (false);
		}
		// Eating blocks new eat requests and makes Update hide every action button until
		// EatFoodFinished.
		Eating = true;
		EatingVeg = true;
		AnimalAI [AnimalNo].AnimalAnimator.Play ("Eat");
	}
	
	public void EatVegClicked ()
	{
		if (!AnimalAI [AnimalNo].AnimalControlable || CharacterCamera [AnimalNo].CameraLookAt || LayDown)
			return;

		// Second guard, because EatFood can route here while a meal is already playing.
		if (Eating)
			return;

		EatVeg ();
		EatButtonClose ();
		AniStart ();
	}

	public void EatFoodFinished ()
	{
		// The camera and input are released first. The branch then hides either the Dunkle prop
		// (meat) or all 15 crop props (veg).
		AniEnd ();
		if (EatingMeat) {
			EatDunkleObj.SetActive (false);
			NearFish = false;
		} else if (IsKidsCharacter) {
			if (!IsKidsGirl) {
				for (int i = 0; i < 15; i++) {
					VegBoyObj [i].SetActive (false);
				}
			} else {
				for (int i = 0; i < 15; i++) {
					VegObj [i].SetActive (false);
				}
			}
		} else
			for (int i = 0; i < 15; i++) {
				VegObj [i].SetActive (false);
			}

		if (IsKidsCharacter) {
			KidsGirlObj [0].SetActive (false);
			KidsBoyObj [0].SetActive (false);
		}
		// Food is added before the flags are cleared. The amount depends on IsMeatEater, not on
		// the meal type.
		EatBoostHungerLevel ();
		AnimalAI [AnimalNo].AnimalAnimator.SetBool ("Eat", false);
		// The meal type is captured because EatingMeat is cleared before the AI branch uses it to
		// choose which stop to call.
		bool wasEatingMeat = EatingMeat;
		Eating = false;
		EatingMeat = false;
		EatingVeg = false;
		// An AI animal is told to end its fish chase or crop walk so it can resume roaming.
		if (!AnimalAI [AnimalNo].AnimalControlable) {
				if (wasEatingMeat)
					AnimalAI [AnimalNo].ChaseFishStop ();
				else
					AnimalAI [AnimalNo].EatVegStop ();
		}
	}

	public void LayDownAni ()
	{
		// DinoLayDown is set before AniStart so the controlling animal's camera switches to its
		// lay or top mode.
		AnimalAI [AnimalNo].AnimalAnimator.SetBool ("LayDown", true);
		LayDown = true;
		SceneController.DinoLayDown = true;
		AniStart ();
		AnimalAI [AnimalNo].LayDown ();
	}

	void AllAnimalCamerasOff ()
	{
		// Loops to characters.Length but indexes AnimalAI, so AnimalAI must be at least as long.
		for (int i = 0; i < characters.Length; i++) {
			AnimalAI [i].CharacterCamerarObj.SetActive (false);
		}
	}

	public void AniStart ()
	{
		// Only a player-controlled animal gets the camera and input lock. Kids with a lying animal
		// get Top, others with a lying animal get Lay, and otherwise the normal look-at is used.
		// Only that last branch sets CameraLookAt, which is the flag the Clicked guards test.
		if (AnimalAI [AnimalNo].AnimalControlable) {
			if (IsKidsCharacter && SceneController.DinoLayDown)
				CharacterCamera [AnimalNo].CameraLookAtTop = true;
			else if (SceneController.DinoLayDown)
				CharacterCamera [AnimalNo].CameraLookAtLay = true;
			else
				CharacterCamera [AnimalNo].CameraLookAt = true;
			ResetJoy ();
			ResetButtons ();
			// Progress is saved at the start of every action.
			SceneController.SaveAllPrefs ();
			NoMovementControl ();
		}
	}

	public void AniEnd ()
	{
		if (AnimalAI [AnimalNo].AnimalControlable) {
			// YesMovementControl does nothing while the book is in, so input stays off.
			CharacterCamera [AnimalNo].LookAtsReset ();
			YesMovementControl ();
		}
	}

	public void EatBoostHungerLevel ()
	{
		Color tempFoodColor;
		tempFoodColor = FoodImage.color;
		// Alpha is reset to 1 so any low-food flashing stops immediately.
		tempFoodColor.a = 1f;
		FoodImage.color = tempFoodColor;
		// Meat eaters gain a fixed 35 and plant eaters gain the crop's amount, clamped to 100. For
		// example, Food 80 plus 35 gives 115, which is stored as 100.
		if (IsMeatEater)
			Food += 35;
		else
			Food += VegEnergyAmount;
		if (Food > 100)
			Food = 100;
		UpdateFoodStatus ();
		EatingFood.sizeDelta = new Vector2 (Food, 100);
	}

	// MAIN UPDATE
	void Update ()
	{	if (AnimalAI [AnimalNo].AnimalControlable) {
			// On phase-0 frames (every third frame), a kid character tests one candidate animal
			// for lying within 8 units. Once one is found, only that animal is re-checked until it
			// moves beyond 8.
			if (IsKidsCharacter && DistanceCountNo == 0) {
				if (!DinoNear) {
					if (AnimalAI [CharacterNo].AnimalLaying) {
						Distance = Vector3.Distance (AnimalAI [AnimalNo].AnimalTransform.position, AnimalAI [CharacterNo].AnimalTransform.position);
						if (Distance <= 8) {
							InjectButtonOpen ();
							DinoNearNo = CharacterNo;
							DinoNear = true;
						}
					}
					CharacterNo++;
					if (CharacterNo > CharacterNoMax)
						CharacterNo = 0;
				} else {
					Distance = Vector3.Distance (AnimalAI [AnimalNo].AnimalTransform.position, AnimalAI [DinoNearNo].AnimalTransform.position);
					if (Distance > 8) {
						DinoNear = false;
						if (InjectButtonObj.activeSelf)
							InjectButtonClose ();
					}
				}
			}

			// While busy or while the book is in, every action button is hidden instantly with
			// SetActive rather than by its slide clip.
			if (SceneController.BookIn || Eating || Roaring || Happy || LayDown) {
				EatButtonObj.SetActive (false);
				DrinkButtonObj.SetActive (false);
				InjectButtonObj.SetActive (false);
				WatchAdButtonObj.SetActive (false);
				// When paused, a kid character also hides the harvest bar of patch PatchNearNo[8].
				if (IsKidsCharacter && SceneController.Pause) {
					if (AreaCheckNo == 0)
						Garden.HavestItemArea0 [Garden.PatchNearNo [8]].HarvestBarObj.SetActive (false);
					if (AreaCheckNo == 1)
						Garden.HavestItemArea1 [Garden.PatchNearNo [8]].HarvestBarObj.SetActive (false);
					if (AreaCheckNo == 2)
						Garden.HavestItemArea2 [Garden.PatchNearNo [8]].HarvestBarObj.SetActive (false);
					if (AreaCheckNo == 3)
						Garden.HavestItemArea3 [Garden.PatchNearNo [8]].HarvestBarObj.SetActive (false);
					if (AreaCheckNo == 4)
						Garden.HavestItemArea4 [Garden.PatchNearNo [8]].HarvestBarObj.SetActive (false);
					if (AreaCheckNo == 5)
						Garden.HavestItemArea5 [Garden.PatchNearNo [8]].HarvestBarObj.SetActive (false);
				}

				if (Garden.InventoryOpen || Garden.InventoryFullOpen) {
					Garden.CropInventoryBookClose ();
				}
			} else {
				// Every fourth idle frame adds one water and one energy point. For example,
				// refilling from 60 to 100 takes 40 steps, which is 160 frames.
				if (Drinking) {
					DrinkCount++;
					if (DrinkCount > 3) {
						Color tempWaterColor;
						tempWaterColor = WaterImage.color;
						tempWaterColor.a = 1f;
						WaterImage.color = tempWaterColor;
						if (Water < 100)
							Water++;
						UpdateWaterStatus ();
						if (Energy < 100)
							Energy++;
						UpdateEnergyStatus ();
						DrinkingWater.sizeDelta = new Vector2 (Water, 100);
						DrinkCount = 0;
					}
				} else {
					// An active water splash means the animal is in water. One fish is tested per
					// frame; if it is out of range the index advances. A fish in range is locked
					// and the Eat button opens, and the lock is released beyond 9.
					if (WaterSplashObj.activeSelf) {
						if (IsMeatEater && !Eating) { // CHECK FOR FISH TO EAT
							DistanceFish = Vector3.Distance (AnimalAI [AnimalNo].AnimalTransform.position, FishTransform [FishCheckNo].position);
							if (!NearFish) {
								if (DistanceFish <= FishCatchDistance) {
									NearFish = true;
									FishNearNo = FishCheckNo;
									EatButtonOpen ();
								} else {
									FishCheckNo++;
									if (FishCheckNo > 4)
										FishCheckNo = 0;
								}
							} else {
								if (DistanceFish > 9) {
									EatButtonClose ();
									NearFish = false;
								}
							}
						}
						// The drink button is offered in water, but DrinkButtonOpen refuses while
						// the Eat button is visible.
						DrinkButtonOpen (); // FOR DRINKING IN WATER
					} else {
						// Plant eaters and kid characters test one garden area per frame. Within
						// 60 units of it, the area is recorded in AreaWithinNo and its patches are
						// tested.
						if (!IsMeatEater || IsKidsCharacter) {
							Distance = Vector3.Distance (AnimalAI [AnimalNo].AnimalTransform.position, Garden.Area [AreaCheckNo].position);
							if (Distance <= 60) {
								Garden.AreaWithinNo [AnimalNo] = AreaCheckNo;
								if (SceneController.BookIn)
									Garden.CropInventoryClose ();
								if (IsKidsCharacter) {
									// A kid character's crop inventory is open only inside the
									// area's patch radius.
									if (Distance <= Garden.AreaPatchSize [AreaCheckNo])
										Garden.CropInventoryOpen ();
									else
										Garden.CropInventoryClose ();
								}
								// Inside the patch radius, one patch per frame is tested. Within
								// 3.5 units the scan stays on that patch; otherwise it closes the
								// Eat button and moves to the next patch.
								if (Distance <= Garden.AreaPatchSize [AreaCheckNo]) {
									if (AreaCheckNo == 0)
										DistancePatch = Vector3.Distance (AnimalAI [AnimalNo].AnimalTransform.position, Garden.Area0Patch [Garden.PatchAreaCheckNo [AnimalNo]].position);
									if (AreaCheckNo == 1)
										DistancePatch = Vector3.Distance (AnimalAI [AnimalNo].AnimalTransform.position, Garden.Area1Patch [Garden.PatchAreaCheckNo [AnimalNo]].position);
									if (AreaCheckNo == 2)
										DistancePatch = Vector3.Distance (AnimalAI [AnimalNo].AnimalTransform.position, Garden.Area2Patch [Garden.PatchAreaCheckNo [AnimalNo]].position);
									if (AreaCheckNo == 3)
										DistancePatch = Vector3.Distance (AnimalAI [AnimalNo].AnimalTransform.position, Garden.Area3Patch [Garden.PatchAreaCheckNo [AnimalNo]].position);
									if (AreaCheckNo == 4)
										DistancePatch = Vector3.Distance (AnimalAI [AnimalNo].AnimalTransform.position, Garden.Area4Patch [Garden.PatchAreaCheckNo [AnimalNo]].position);
									if (AreaCheckNo == 5)
										DistancePatch = Vector3.Distance (AnimalAI [AnimalNo].AnimalTransform.position, Garden.Area5Patch [Garden.PatchAreaCheckNo [AnimalNo]].position);
									if (DistancePatch <= 3.5f) {
										Garden.PatchNearNo [AnimalNo] = Garden.PatchAreaCheckNo [AnimalNo];
										if (IsKidsCharacter && !SceneController.Pause)
											Garden.ProgressBarToggleOn ();
										// The Eat button opens only when the near patch is
										// ReadyToEat.
										if (!EatButtonObj.activeSelf) {
											if (AreaCheckNo == 0 && Garden.HavestItemArea0 [Garden.PatchNearNo [AnimalNo]].ReadyToEat)
												EatButtonOpen ();
											if (AreaCheckNo == 1 && Garden.HavestItemArea1 [Garden.PatchNearNo [AnimalNo]].ReadyToEat)
												EatButtonOpen ();
											if (AreaCheckNo == 2 && Garden.HavestItemArea2 [Garden.PatchNearNo [AnimalNo]].ReadyToEat)
												EatButtonOpen ();
											if (AreaCheckNo == 3 && Garden.HavestItemArea3 [Garden.PatchNearNo [AnimalNo]].ReadyToEat)
												EatButtonOpen ();
											if (AreaCheckNo == 4 && Garden.HavestItemArea4 [Garden.PatchNearNo [AnimalNo]].ReadyToEat)
												EatButtonOpen ();
											if (AreaCheckNo == 5 && Garden.HavestItemArea5 [Garden.PatchNearNo [AnimalNo]].ReadyToEat)
												EatButtonOpen ();
										}
										// The crop's food value is preloaded so
										// EatBoostHungerLevel has it even if EatVeg is never
										// reached.
										if (AreaCheckNo == 0)
											VegEnergyAmount = EnergyAmount [Garden.HavestItemArea0 [Garden.PatchNearNo [AnimalNo]].HarvestItemNo];
										if (AreaCheckNo == 1)
											VegEnergyAmount = EnergyAmount [Garden.HavestItemArea1 [Garden.PatchNearNo [AnimalNo]].HarvestItemNo];
										if (AreaCheckNo == 2)
											VegEnergyAmount = EnergyAmount [Garden.HavestItemArea2 [Garden.PatchNearNo [AnimalNo]].HarvestItemNo];
										if (AreaCheckNo == 3)
											VegEnergyAmount = EnergyAmount [Garden.HavestItemArea3 [Garden.PatchNearNo [AnimalNo]].HarvestItemNo];
										if (AreaCheckNo == 4)
											VegEnergyAmount = EnergyAmount [Garden.HavestItemArea4 [Garden.PatchNearNo [AnimalNo]].HarvestItemNo];
										if (AreaCheckNo == 5)
											VegEnergyAmount = EnergyAmount [Garden.HavestItemArea5 [Garden.PatchNearNo [AnimalNo]].HarvestItemNo];
									} else {
										EatButtonClose ();
										if (AreaCheckNo == 0)
											Garden.HavestItemArea0 [Garden.PatchAreaCheckNo [8]].HarvestBarObj.SetActive (false);
										if (AreaCheckNo == 1)
											Garden.HavestItemArea1 [Garden.PatchAreaCheckNo [8]].HarvestBarObj.SetActive (false);
										if (AreaCheckNo == 2)
											Garden.HavestItemArea2 [Garden.PatchAreaCheckNo [8]].HarvestBarObj.SetActive (false);
										if (AreaCheckNo == 3)
											Garden.HavestItemArea3 [Garden.PatchAreaCheckNo [8]].HarvestBarObj.SetActive (false);
										if (AreaCheckNo == 4)
											Garden.HavestItemArea4 [Garden.PatchAreaCheckNo [8]].HarvestBarObj.SetActive (false);
										if (AreaCheckNo == 5)
											Garden.HavestItemArea5 [Garden.PatchAreaCheckNo [8]].HarvestBarObj.SetActive (false);
										// The patch index wraps after AreaPatchMax, which is
										// inclusive.
										Garden.PatchAreaCheckNo [AnimalNo]++;
										if (Garden.PatchAreaCheckNo [AnimalNo] > Garden.AreaPatchMax [AreaCheckNo])
											Garden.PatchAreaCheckNo [AnimalNo] = 0;
									}
								}
							} else {
								// Away from this area, the patch scan restarts at 0 and the next
								// area is tried, wrapping after AreaMaxNo inclusive.
								Garden.PatchAreaCheckNo [AnimalNo] = 0;
								AreaCheckNo++;
								if (AreaCheckNo > Garden.AreaMaxNo)
									AreaCheckNo = 0;
							}
						}
						DrinkButtonClose ();
						// On phase-2 frames the ad button closes once the animal is more than 20
						// units from the cinema.
						if (DistanceCountNo == 2) {
							Distance = Vector3.Distance (AnimalAI [AnimalNo].AnimalTransform.position, CinemaTransform.position);
							if (Distance > 20)
								AdButtonClose ();
						}
					}
				}
			}
			DistanceCountNo++;
			if (DistanceCountNo > 2)
				DistanceCountNo = 0;
		}
		else if (SceneController.JurassicDinoKids || SceneController.JurassicBlockWorld || SceneController.LittleDragons) {
			if (Drinking) {
				DrinkCount++;
				if (DrinkCount > 3) {
					Color tempWaterColor;
					tempWaterColor = WaterImage.color;
					tempWaterColor.a = 1f;
					WaterImage.color = tempWaterColor;
					if (Water < 100)
						Water++;
					UpdateWaterStatus ();
					if (Energy < 100)
						Energy++;
					UpdateEnergyStatus ();
					DrinkingWater.sizeDelta = new Vector2 (Water, 100);
					DrinkCount = 0;
				}
			}
			// An AI meat eater in water tests one fish per frame and chases any fish within 50
			// units. The test is skipped while a chase is already running.
			if (WaterSplashObj.activeSelf && !AnimalAI [AnimalNo].AnimalChasingFish) {// CHECK FOR FISH TO EAT
				if (IsMeatEater && !Eating) {
					DistanceFish = Vector3.Distance (AnimalAI [AnimalNo].AnimalTransform.position, FishTransform [FishCheckNo].position);
					if (DistanceFish <= 50f) {
							FishNearNo = FishCheckNo;
							AnimalAI [AnimalNo].ChaseFish ();
					}
					FishCheckNo++;
					if (FishCheckNo > 4)
						FishCheckNo = 0;
				}
			}else if (!IsMeatEater || IsKidsCharacter) {
				// An AI plant eater scans only when it is not already walking to a crop. Unlike
				// the player path, each candidate patch becomes PatchNearNo without a distance
				// check, and the animal is sent to it if it is ripe.
				if (!AnimalAI [AnimalNo].AnimalMovingVeg) {
					Distance = Vector3.Distance (AnimalAI [AnimalNo].AnimalTransform.position, Garden.Area [AreaCheckNo].position);
					if (Distance <= 60) {
						Garden.AreaWithinNo [AnimalNo] = AreaCheckNo;
						Garden.PatchNearNo [AnimalNo] = Garden.PatchAreaCheckNo [AnimalNo];

						if (AreaCheckNo == 0 && Garden.HavestItemArea0 [Garden.PatchNearNo [AnimalNo]].ReadyToEat)
							AnimalAI [AnimalNo].MoveToVegEat (Garden.Area0Patch [Garden.PatchNearNo [AnimalNo]]);
						if (AreaCheckNo == 1 && Garden.HavestItemArea1 [Garden.PatchNearNo [AnimalNo]].ReadyToEat)
							AnimalAI [AnimalNo].MoveToVegEat (Garden.Area1Patch [Garden.PatchNearNo [AnimalNo]]);
						if (AreaCheckNo == 2 && Garden.HavestItemArea2 [Garden.PatchNearNo [AnimalNo]].ReadyToEat)
							AnimalAI [AnimalNo].MoveToVegEat (Garden.Area2Patch [Garden.PatchNearNo [AnimalNo]]);
						if (AreaCheckNo == 3 && Garden.HavestItemArea3 [Garden.PatchNearNo [AnimalNo]].ReadyToEat)
							AnimalAI [AnimalNo].MoveToVegEat (Garden.Area3Patch [Garden.PatchNearNo [AnimalNo]]);
						if (AreaCheckNo == 4 && Garden.HavestItemArea4 [Garden.PatchNearNo [AnimalNo]].ReadyToEat)
							AnimalAI [AnimalNo].MoveToVegEat (Garden.Area4Patch [Garden.PatchNearNo [AnimalNo]]);
						if (AreaCheckNo == 5 && Garden.HavestItemArea5 [Garden.PatchNearNo [AnimalNo]].ReadyToEat)
							AnimalAI [AnimalNo].MoveToVegEat (Garden.Area5Patch [Garden.PatchNearNo [AnimalNo]]);

						Garden.PatchAreaCheckNo [AnimalNo]++;
						if (Garden.PatchAreaCheckNo [AnimalNo] > Garden.AreaPatchMax [AreaCheckNo])
							Garden.PatchAreaCheckNo [AnimalNo] = 0;
					} else {
						Garden.PatchAreaCheckNo [AnimalNo] = 0;
						AreaCheckNo++;
						if (AreaCheckNo > Garden.AreaMaxNo)
							AreaCheckNo = 0;
					}
				}
			}
		}

		// The meters drain for both player and AI animals in these modes. Health is only reduced
		// through AddHealthDamage.
		if (SceneController.JurassicDinoKids || SceneController.JurassicBlockWorld || SceneController.LittleDragons) {
			WaterUpdate ();
			EnergyUpdate ();
			FoodUpdate ();
		}
	}

	void AddHealthDamage ()
	{ // ADD HEALTH DAMAGE FROM ALL STATUS'
		// Called only on Food or Water ticks where that meter is 0, so Health loses one point per
		// HealthDecreaseRate+1 such calls.
		HealthCountNo++;
		if (HealthCountNo > HealthDecreaseRate) {
			HealthCountNo = 0;
			Health--;
			if (Health < 0)
				Health = 0;
		#region Layers
			// A non-kid animal lies down at Health 1 or 0. The LayDown check keeps this from
			// retriggering.
			if (!IsKidsCharacter && Health < 2 && !LayDown)
				LayDownAni ();
		#endregion
			// The warning icon appears below 25 only when CinemaAdAvailable is set, but it is
			// hidden at 25 or more regardless.
			if (Health < 25) {
				if (CinemaAdAvailable)
					EyesVitalHealthObj.SetActive (true);
			} else
				EyesVitalHealthObj.SetActive (false);
			UpdateHeaththStatus ();
		}
	}

	void EnergyUpdate ()
	{ //  Energy
		EnergyCountNo++;
		if (EnergyCountNo > EnergyDecreaseRate) {
			EnergyCountNo = 0;
			// Energy refills while the animal is nearly still (speed 0.35 or less) and drains
			// while it moves.
			if (AnimalAI [AnimalNo].Speed <= 0.35) {
				Energy++;
				if (Energy > 100)
					Energy = 100;
			} else {
				Energy--;
			}
			// At 0, speed is capped at 5. For the player animal, joystick vertical sensitivity
			// also drops to 8 and EnergyLow is set.
			if (Energy < 1) {
				Energy = 0;
				EnergyRunOut = true;
				AnimalAI [AnimalNo].MaxSpeed = 5f;
				if (AnimalAI [AnimalNo].AnimalControlable) {
					ETCInput.SetAxisSensitivity ("Vertical", 8f);
					AnimalAI [AnimalNo].EnergyLow = true;
				}
			}
			if (Energy < 25) {
				if (CinemaAdAvailable)
					EyesVitalEnergyObj.SetActive (true);
			} else
				EyesVitalEnergyObj.SetActive (false);

			// Below 40, alpha moves by 0.05 per tick between 0.2 and 1. Going from 1.0 to 0.2
			// takes 16 ticks, so the flash speed follows EnergyDecreaseRate.
			if (Energy < 40) {
				Color tempStatusColor;
				tempStatusColor = EnergyImage.color;
				if (EnergyFadeDir == 0) {
					tempStatusColor.a -= .05f;
					if (tempStatusColor.a <= .2f)
						EnergyFadeDir = 1;
				} else {
					tempStatusColor.a += .05f;
					if (tempStatusColor.a >= 1f)
						EnergyFadeDir = 0;
				}
				EnergyImage.color = tempStatusColor;
				EnergyAlertFlashing = true;
			} else {
				// Full speed returns only once Energy is 40 or more and no look-at camera is
				// active.
				if (EnergyRunOut && !CharacterCamera [AnimalNo].CameraLookAt) {
					EnergyRunOut = false;
					AnimalAI [AnimalNo].MaxSpeed = AnimalAI [AnimalNo].RunMaxSpeed;
					if (AnimalAI [AnimalNo].AnimalControlable) {
						ETCInput.SetAxisSensitivity ("Vertical", AnimalAI [AnimalNo].MaxSpeed);
						AnimalAI [AnimalNo].EnergyLow = false;
					}
				}
				if (EnergyAlertFlashing) {
					Color tempStatusColor;
					tempStatusColor = EnergyImage.color;
					tempStatusColor.a = 1f;
					EnergyImage.color = tempStatusColor;
					EnergyAlertFlashing = false;
				}
			}
			UpdateEnergyStatus ();
		}
	}

	void FoodUpdate ()
	{ // FOOD
		// The food interval follows current Energy, with a floor of 50. Energy 80 gives one food
		// point per 81 calls, while Energy 20 gives one per 51 calls.
		FoodDecreaseRate = Energy;
		if (FoodDecreaseRate < 50)
			FoodDecreaseRate = 50;
		FoodCountNo++;
		if (FoodCountNo > FoodDecreaseRate) {
			FoodCountNo = 0;
			Food--;
			// Once empty, every food tick also advances the health damage counter.
			if (Food < 1) {
				Food = 0;
				AddHealthDamage ();
			}
			if (Food < 25) {
				if (CinemaAdAvailable)
					EyesVitalFoodObj.SetActive (true);
			} else
				EyesVitalFoodObj.SetActive (false);

			if (Food < 40) { // Food status flashing
				Color tempStatusColor;
				tempStatusColor = FoodImage.color;
				if (FoodFadeDir == 0) {
					tempStatusColor.a -= .05f;
					if (tempStatusColor.a <= .2f)
						FoodFadeDir = 1;
				} else {
					tempStatusColor.a += .05f;
					if (tempStatusColor.a >= 1f)
						FoodFadeDir = 0;
				}
				FoodImage.color = tempStatusColor;
				FoodAlertFlashing = true;
			} else {
				if (FoodAlertFlashing) {
					Color tempStatusColor;
					tempStatusColor = FoodImage.color;
					tempStatusColor.a = 1f;
					FoodImage.color = tempStatusColor;
					FoodAlertFlashing = false;
				}
			}
			UpdateFoodStatus ();
		}
	}

	void WaterUpdate ()
	{	// Water 
		WaterCountNo++;
		if (WaterCountNo > WaterDecreaseRate) {
			WaterCountNo = 0;
			Water--;
			// An empty Water meter advances the health damage counter on every water tick, just as
			// Food does.
			if (Water < 1) {
				Water = 0;
				AddHealthDamage ();
			}
			if (Water < 25) {
				if (CinemaAdAvailable)
					EyesVitalWaterObj.SetActive (true);
			} else
				EyesVitalWaterObj.SetActive (false);

			// Same pulse as Energy: 0.05 alpha per tick between 0.2 and 1 while Water is below 40.
			if (Water < 40) { // Water status flashing
				Color tempStatusColor;
				tempStatusColor = WaterImage.color;
				if (WaterFadeDir == 0) {
					tempStatusColor.a -= .05f;
					if (tempStatusColor.a <= .2f)
						WaterFadeDir = 1;
				} else {
					tempStatusColor.a += .05f;
					if (tempStatusColor.a >= 1f)
						WaterFadeDir = 0;
				}
				WaterImage.color = tempStatusColor;
				WaterAlertFlashing = true;
			} else {
				if (WaterAlertFlashing) {
					Color tempStatusColor;
					tempStatusColor = WaterImage.color;
					tempStatusColor.a = 1f;
					WaterImage.color = tempStatusColor;
					WaterAlertFlashing = false;
				}
			}

			UpdateWaterStatus ();
		}
	}

	public void UpdateHeaththStatus ()
	{
		// The value is used directly as a sprite index, so StatusSprite needs 101 entries to cover
		// 0 to 100.
		HealthImage.sprite = SceneController.StatusSprite [Health];
		HealthPercent.text = Health.ToString ("f0") + "%";
	}

	public void UpdateFoodStatus ()
	{
		FoodImage.sprite = SceneController.StatusSprite [Food];
		FoodPercent.text = Food.ToString ("f0") + "%";
	}

	public void UpdateWaterStatus ()
	{
		WaterImage.sprite = SceneController.StatusSprite [Water];
		WaterPercent.text = Water.ToString ("f0") + "%";
	}

	public void UpdateEnergyStatus ()
	{
		EnergyImage.sprite = SceneController.StatusSprite [Energy];
		EnergyPercent.text = Energy.ToString ("f0") + "%";
	}

	public void LittleMonstersYesMovementControl ()
	{
		// Unlike YesMovementControl, this ignores BookIn and leaves ButtonsObj and the crop
		// inventory animation alone.
		ETCInput.SetAxisEnabled ("Horizontal", true);
		ETCInput.SetAxisEnabled ("Vertical", true);
		if (!SceneController.TVVersion)
			ETCInput.SetControlVisible ("Joystick Left Movement", true);
	}

	void NoMovementControl ()
	{
		ETCInput.SetAxisEnabled ("Horizontal", false);
		ETCInput.SetAxisEnabled ("Vertical", false);
		if (!SceneController.TVVersion)
			ETCInput.SetControlVisible ("Joystick Left Movement", false);
		// The action button strip is hidden only in JurassicDinoKids mode.
		if (SceneController.JurassicDinoKids)
			ButtonsObj.SetActive (false);
	}

	public void YesMovementControl ()
	{
		// Skipped entirely while the book is in, which keeps the joystick off under the book.
		if (!SceneController.BookIn) {
			ETCInput.SetAxisEnabled ("Horizontal", true);
			ETCInput.SetAxisEnabled ("Vertical", true);
			if (!SceneController.TVVersion)
				ETCInput.SetControlVisible ("Joystick Left Movement", true);
			if (SceneController.JurassicDinoKids) {
				ButtonsObj.SetActive (true);
			}
			Garden.CropInventoryAni.Play ("ButtonsSlideIn");
		}
	}

	void ResetButtons ()
	{
		// Hides the Eat button instantly and clears DrinkOpen.
		DrinkOpen = false;
		EatButtonObj.SetActive (false);
	}

	public void ResetJoy ()
	{
		ETCInput.ResetAxis ("Horizontal");
		ETCInput.ResetAxis ("Vertical");
	}

	public void PlayAsMe ()
	{
		// Non-playable animals show the purchase prompt instead.
		if (IsPlayable) {
			SceneController.Pause = false;
			// Activate gives control to this animal first, so the RoarClicked inside it passes the
			// controllability guard and locks this animal's camera.
			Activate (AnimalNo);

			SceneController.SaveAllPrefs ();
			SceneController.AnimalControlNo = AnimalNo;
			SceneController.BookIn = false;
			CharacterCamera [AnimalNo].PlayAsMeSetup ();

			Garden.CropInventoryClose ();
			CloseBook ();
		} else {
			SceneController.BuyMeShow (AnimalNo);
		}
	}

	public void BackToMenu ()
	{
		BookIn = false;
	}

	public void Resume ()
	{
		SceneController.Pause = false;

		// In LittleMonsters mode, Resume re-enables the radar hidden by OperateBookIn.
		if (SceneController.LittleMonsters)
			RadarManagersObj.SetActive (true);
		// The roar runs before the book closes. If a look-at camera is already active, the guard
		// skips it.
		RoarClicked ();
		SceneController.SaveAllPrefs ();
		OperateBookOut ();
		SceneController.BookIn = false;
		CloseBook ();
	}

	public void Activate (int index)
	{	// Activates the selected character controls, all others set to AI
		// Exactly one animal is made controllable, and all others become AI. AnimalAI must be at
		// least as long as characters.
		for (int i = 0; i < characters.Length; i++) {
			AnimalAI [i].Controllable (i == index);
		}
		RoarClicked ();
		OperateBookOut ();
	}

	public void MemoryMenu ()
	{
		if (IsPlayable) {
			// Puzzle entries share the same UI and book clips and differ only in which PlayPuzzle
			// opener is called.
			UIAnimation.Play ("UIWhiskUp");
			BookAni.Play ("BookOpenPuzzle");
			PlayPuzzle.OpenMemory ();
		} else {
			SceneController.BuyMeShow (AnimalNo);
		}
	}

	public void SliderMenu ()
	{
		if (IsPlayable) {
			UIAnimation.Play ("UIWhiskUp");
			BookAni.Play ("BookOpenPuzzle");
			PlayPuzzle.OpenSlider ();
		} else {
			SceneController.BuyMeShow (AnimalNo);
		}
	}

	public void JigsawMenu ()
	{
		if (IsPlayable) {
			UIAnimation.Play ("UIWhiskUp");
			BookAni.Play ("BookOpenPuzzle");
			PlayPuzzle.OpenPuzzle ();
		} else {
			SceneController.BuyMeShow (AnimalNo);
		}
	}

	public void ExitJigsawPuzzle ()
	{
		if (!AnimalAI [AnimalNo].AnimalControlable)
			return;

		PuzzleBookClose ();
		// Destroys every object tagged JigsawScenePart, then re-enables this animal's camera.
		GameObjs = GameObject.FindGameObjectsWithTag ("JigsawScenePart");
		foreach (GameObject GameObj in GameObjs) {
			Destroy (GameObj);
		}
		AnimalAI [AnimalNo].CharacterCamerarObj.SetActive (true);
		PlayPuzzle.ClosePuzzle ();
		UIAnimation.Play ("UIWhiskDown");
	}

	public void OpenBook ()
	{
		NoMovementControl ();
		BookPageFlip.Play ();
		BookAni.CrossFade ("Open");
	}

	public void CloseBook ()
	{
		TryMe.TryMeSlideOut ();
		BookAni.Play ("Close");
	}

	public void PuzzleBook ()
	{
		BookAni.Play ("BookPuzzle");
	}

	public void PuzzleBookClose ()
	{
		BookAni.Play ("BookClosePuzzle");
	}

	public void OperateBookIn ()
	{
		// The BookIn check makes repeated calls do nothing while the book is already in.
		if (!BookIn) {
			SceneController.Pause = true;
			if (SceneController.LittleMonsters) {
				SceneController.Pause = true;
				// Only the first 15 CharacterObj entries are checked, and active ones are paused.
				for (int i = 0; i < 15; i++) {
					if (SceneController.CharacterObj [i].activeSelf)
						AnimalAI [i].MakePause ();
				}
				PadlockObj.SetActive (false);
				RadarManagersObj.SetActive (false);
			} else if (IsPlayable) {
				PadlockObj.SetActive (false);
			} else
				PadlockObj.SetActive (true);

			BookIn = true;
			SceneController.BookIn = true;
			Ani.CrossFade ("BookIn");
			TryMe.TryMeSlideIn ();

			OpenBook ();
			ResetJoy ();
			// The options screen opens once, the first time the book is ever shown.
			if (!SceneController.HavePlayedBefore) {
				SceneController.OptionsClicked ();
				SceneController.HavePlayedBefore = true;
			}
		}
		iLoop = 0;
		while (iLoop < OurAnimationStates.Length) {
			
			iLoop++;
		}
	}

	public void OperateBookOut () {
     // Clears only this component's BookIn. SceneController.BookIn is cleared by callers such as
     // Resume and PlayAsMe.
     if (BookIn) {
         if (SceneController.LittleMonsters) {
             SceneController.Pause = false;
             for (int i = 0; i < 15; i++)
                 if (SceneController.CharacterObj[i].activeSelf) AnimalAI[i].UnPause();
         }

         BookIn = false;
         Ani.CrossFade("BookOut");
         return;
     };
 }

	public void DrinkButtonOpen ()
	{
		// Slides up only if neither the drink nor the eat button is visible, so eating takes
		// priority.
		if (!DrinkButtonObj.activeSelf && !EatButtonObj.activeSelf)
			DrinkAni.Play ("ButtonDrinkSlideUp");
	}

	public void DrinkButtonClose ()
	{
		if (DrinkButtonObj.activeSelf)
			DrinkAni.Play ("ButtonDrinkSlideDown");
	}

	public void EatButtonOpen ()
	{
		// Clears the ad and drink buttons before sliding the Eat button up.
		if (!EatButtonObj.activeSelf) {
			if (WatchAdButtonObj.activeSelf)
				AdButtonClose ();
			DrinkButtonClose ();
			EatAni.Play ("ButtonEatSlideUp");
		}
	}

	public void EatButtonClose ()
	{
		if (EatButtonObj.activeSelf)
			EatAni.Play ("ButtonEatSlideDown");
	}

	public void InjectButtonOpen ()
	{
		// The inject button is held back while the Eat button is visible.
		if (!EatButtonObj.activeSelf) {
			DrinkButtonClose ();
			InjectAni.Play ("ButtonInjectSlideUp");
		}
	}

	public void InjectButtonClose ()
	{
		if (InjectButtonObj.activeSelf)
			InjectAni.Play ("ButtonInjectSlideDown");
	}

	public void AdButtonOpen ()
	{	
		// Blocked while the inject button is visible. A reward is chosen on each opening.
		if (!AdOpen && !InjectButtonObj.activeSelf) {
			WatchAdAni.Play ("ButtonSlideUp");
			AdOpen = true;
			AdClose = false;
			SceneController.RewardsChoose ();
			WatchAdButtonObj.SetActive (true);
		}
	}

	public void AdButtonClose ()
	{
		if (!AdClose) {
			WatchAdAni.Play ("ButtonSlideDown");
			AdClose = true;
			AdOpen = false;
		}
		// The object is deactivated only after the slide-down clip stops. Update calls this
		// repeatedly while the animal is far from the cinema, so a later call finishes hiding it.
		if (!WatchAdAni.IsPlaying ("ButtonSlideDown"))
			WatchAdButtonObj.SetActive (false);
	}
}
