/*
 * Runs one animal or player character in a Unity scene, either from joystick input or as a
 * self-running wanderer on a NavMeshAgent. Awake resolves the scene controller and the input
 * player. Restart, run from Start, uses Controllable to choose between the agent and the rigidbody
 * with its camera, then places the animal on a spawn point. Each frame Update does one of two
 * things: it turns ETCInput or Rewired axes into Speed, or it runs a frame-counting state machine
 * of drinking, fish chasing, vegetation walks and idling, which public methods such as ChaseFish
 * and MoveToVegEat also start. Spawn picks read and write the SceneController's Spawns and
 * SpawnTaken arrays, and a staggered downward raycast keeps a splash object on the water surface.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class AnimalAI : MonoBehaviour {

	public bool IsCharacter = false;
	public bool AnimalOn = true;
	public bool AnimalPause = false;

	public bool AnimalControlable = true;
	public bool AnimalRiding = false;
	public bool GameBegin = true;

	[Header("Rewired")]
	Rewired.Player player;
	public int playerId = 0;

	[Header("Animal Unique Identity")]
	public string AnimalID;
	public int AnimalNo;

	[Header("Animal Status")]
	public int Health;
	public int Food;
	public int Water;
	public int Enargy;
	public bool EnergyLow = false;

	[Header("Animal Setup")]
	public Transform AnimalTransform;
	public Animator AnimalAnimator;
	public Rigidbody AnimalRigidbody;
	public CharacterController AnimalController;
	public RaycastHit WaterRayHitSomething;
	public RaycastHit RayHitSomething;
	RaycastHit OurRayHit;
	public LayerMask AnimalWaterMask;
	public Transform AnimalMiddleTransform;
	public GameObject AnimalWaterSplashStanding;
	Transform AnimalSplashStandTransform;
	public GameObject AnimalLayColObj;

	[Header("Animal Values")]
	public float AnimalWalkSpeed;
	public float TmpFloat = 0.0f;
	public float Distance = 0.0f;
	public float DistancePatch = 0.0f;
	public Vector3 NavDestination;

	[Header("Animal Speed")]
	public float Speed;
	public float AnimalRunSpeed = 1.0f;
	public float AnimalSwimSpeed = 1.0f;

	[Header("Nav Agent Speed")]
	public float SpeedSet;
	public float curSpeed;

	[Header("Max Speed")]
	public float MaxSpeed;
	public float RunMaxSpeed;
	public float tmSpeed = 10.0f;

	[Header("GUI Speed")]
	public Text SpeedText;

	[Header("Hiden Globals")]
	int AnimalWaterNo;
	int WaterCheckCount;
	/// <summary>
	/// The int Random.Range excludes its max, so SpawnMin 0 and SpawnMax = Spawns.Length yield any
	/// valid spawn index.
	/// </summary>
	int SpawnMin;
	int SpawnMax;
	public int iLoop = 0;
	public int PatchAreaCheckNo;
	public int AreaCheckNo;
	Vector3 previousPosition;

	public Transform[] FishTransform;
	public Transform VegTransform;
	public Image JoystickImageObj;
	public Image JoystickImageButtonObj;

	[Header("Animal States")]
	public bool AnimalIdle;
	public bool AnimalStandIdle;
	public bool AnimalEating;
	public bool AnimalDrinking;
	public bool AnimalChasingFish;
	public bool AnimalMovingVeg;
	public bool AnimalLaying;
	public bool AnimalDying;
	public bool AnimalDead;
	public bool AnimalSwim;

	/// <summary>
	/// Frames spent in the current idle phase; reaching IdleCountMax flips between standing and
	/// walking.
	/// </summary>
	public int IdleCount;
	public int IdleCountMax;
	/// <summary>
	/// Caps the retry loops in NewSpawn and IdleDest at 16 extra draws, so a crowded spawn list
	/// cannot loop forever.
	/// </summary>
	int InfiniteLoopCount;

	public int DrinkRndNo;
	public int DrinkCount;
	public int DrinkCountMax;

	public int FishNearNo;
	public int CatchFishCount;
	public int CatchFishCountMax;

	//character
	public Vector3 LeftJoystick;
	private Vector3 tmLastMove;
	public float tmAdditionnalRotation = 0f;
	public AnimationCurve tmMoveCurve;

	public AudioSource Roar;
	public UnityEngine.AI.NavMeshAgent AnimalNavMeshAgent;

	[Header("User Controllable Scripts")]
	public SceneController OurSceneController;
	public AnimationStates AnimationStates;
	public GameObject CharacterCamerarObj;
	public CapsuleCollider CharacterCapsuleCollider;

	public Garden Garden;
	public CTF CTF;

	// Use this for initialization
	void Awake () {
		// Awake fills these references before Start runs, so Restart can rely on the scene
		// controller, the spawn range and the splash transform.
		OurSceneController = GameObject.FindWithTag("SceneController").GetComponent<SceneController>();
		player = Rewired.ReInput.players.GetPlayer(playerId);
		InitTurnMoveCurve();

		if(OurSceneController != null) {
			SpawnMin = 0;
			SpawnMax = OurSceneController.Spawns.Length;
		}

		AnimalSplashStandTransform = AnimalWaterSplashStanding.transform;
	}

	// Use this for initialization
	void Start () {
		Restart();
	}

	/// <summary>
	/// Freezes a resting animal: agent stopped at zero speed, rigidbody kinematic, lay collider
	/// shown; in the three scene modes checked in Update, AnimalLaying makes it return early and
	/// skip speed and water updates.
	/// </summary>
	public void LayDown() {
		AnimalLaying = true;
		AnimalDrinking = false;
		AnimalIdle = false;
		AnimalNavMeshAgent.speed = 0;
		// Unity rejects isStopped on a disabled agent, hence this guard here and at every later
		// write.
		if(AnimalNavMeshAgent.enabled) {
			AnimalNavMeshAgent.isStopped = true;
		}
		AnimalLayColObj.SetActive(true);
		if(AnimalRigidbody!=null) {
			AnimalRigidbody.isKinematic = true;
		}
	}

	/// <summary>
	/// Restores full Health and standing idle with IdleCount reset, keeping the previous
	/// IdleCountMax; the agent stays stopped until IdleDest starts the next walk.
	/// </summary>
	public void LayGetUp() {
		AnimalLaying = false;
		AnimalIdle = true;
		AnimalStandIdle = true;
		Health = 100;
		AnimalNavMeshAgent.speed = 0.0f;
		if(AnimalRigidbody!=null) {
			AnimalRigidbody.isKinematic = false;
		}
		AnimalLayColObj.SetActive(false);
		curSpeed = 0.0f;
		IdleCount = 0;
	}

	/// <summary>
	/// The parameter hides the component's own transform; Update then re-aims at VegTransform each
	/// frame and starts eating within 2.75 units.
	/// </summary>
	public void MoveToVegEat(Transform transform) {
		AnimalMovingVeg = true;
		VegTransform = transform;
		NavDestination = transform.position;
		// Speed is a random fraction between walk and run, scaled by MaxSpeed: 0.3 to 1.0 with
		// MaxSpeed 8 gives an agent speed of 2.4 to 8.
		SpeedSet = UnityEngine.Random.Range(AnimalWalkSpeed, AnimalRunSpeed);
		AnimalNavMeshAgent.enabled = true;
		AnimalNavMeshAgent.SetDestination(NavDestination);
		AnimalNavMeshAgent.speed = SpeedSet * MaxSpeed;
		AnimalNavMeshAgent.isStopped = false;
	}

	/// <summary>
	/// Ends eating with a standing pause of 90 to 599 frames; AnimalIdle is not set here.
	/// </summary>
	public void EatVegStop() {
		AnimalMovingVeg = false;
		AnimalEating = false;
		AnimalStandIdle = true;

		IdleCount = 0;
		IdleCountMax = UnityEngine.Random.Range(90,600);
		AnimalNavMeshAgent.velocity = Vector3.zero;
		if(AnimalNavMeshAgent.enabled) {
			AnimalNavMeshAgent.isStopped = true;
		}
	}

	/// <summary>
	/// FishNearNo is copied from AnimationStates and indexes FishTransform unchecked, so it must be
	/// in range; the chase gives up after 150 to 399 frames.
	/// </summary>
	public void ChaseFish() {
		AnimalChasingFish = true;
		FishNearNo = AnimationStates.FishNearNo;
		NavDestination = FishTransform[FishNearNo].position;
		CatchFishCount = 0;
		CatchFishCountMax = UnityEngine.Random.Range(150,400);
		SpeedSet = UnityEngine.Random.Range(AnimalWalkSpeed, AnimalRunSpeed);
		AnimalNavMeshAgent.enabled = true;
		AnimalNavMeshAgent.SetDestination(NavDestination);
		AnimalNavMeshAgent.speed = SpeedSet * MaxSpeed;
		AnimalNavMeshAgent.isStopped = false;
	}

	public void ChaseFishStop() {
		AnimalChasingFish = false;
		AnimalEating = false;
		AnimalStandIdle = true;
		IdleCount = 0;
		IdleCountMax = UnityEngine.Random.Range(90,600);
		AnimalNavMeshAgent.velocity = Vector3.zero;
		if(AnimalNavMeshAgent.enabled) {
			AnimalNavMeshAgent.isStopped = true;
		}
	}

	void Update() {
		if(AnimalPause) {
			MakePause();
			return;
		}

		if(!AnimalControlable) {

			// The full state machine runs only in these three scene modes; any other mode just
			// wanders between spawn points.
			if(OurSceneController.JurassicDinoKids
			   || OurSceneController.JurassicBlockWorld
			   || OurSceneController.LittleDragons
			) {
				if(AnimalLaying) {
					return;
				}

				// Drinking takes priority over every other state, halts the agent each frame and
				// ends through DrinkWaterEnd after DrinkCountMax frames.
				if(AnimalDrinking) {
					AnimalNavMeshAgent.speed = 0;
					AnimalNavMeshAgent.velocity = Vector3.zero;
					if(AnimalNavMeshAgent.enabled) {
						AnimalNavMeshAgent.isStopped = true;
					}
					DrinkCount++;
					AnimationStates.DrinkNonControllable();
					if(DrinkCount>=DrinkCountMax) {
						AnimalDrinking = false;
						AnimationStates.DrinkWaterEnd();
					}
				}
				else {
					if(AnimalChasingFish) {
						if(!AnimalEating) {
							// The destination is refreshed every frame because the fish keeps
							// moving.
							AnimalNavMeshAgent.destination = FishTransform[FishNearNo].position;
							CatchFishCount ++;
							if(CatchFishCount>CatchFishCountMax) {
								ChaseFishStop();
							}
							Distance = Vector3.Distance(AnimalTransform.position, FishTransform[FishNearNo].position);
							// Within 3.15 units, unless the chase just ended, the animal stops
							// and starts eating; AnimalEating then skips this block until
							// ChaseFishStop clears it.
							if(AnimalChasingFish && Distance<3.15f) {
								AnimalNavMeshAgent.speed = 0;
								AnimalNavMeshAgent.velocity = Vector3.zero;
								if(AnimalNavMeshAgent.enabled) {
									AnimalNavMeshAgent.isStopped = true;
								}
								AnimalEating = true;
								if(IsCharacter) {
									AnimationStates.NearFish = true;
								}
								AnimationStates.EatFood();
							}
						}
					}
					else if(AnimalMovingVeg) {
						if(!AnimalEating) {
							AnimalNavMeshAgent.destination = VegTransform.position;
							Distance = Vector3.Distance(AnimalTransform.position, VegTransform.position);
							if(Distance<2.75f) {
								AnimalNavMeshAgent.speed = 0;
								AnimalNavMeshAgent.velocity = Vector3.zero;
								if(AnimalNavMeshAgent.enabled) {
									AnimalNavMeshAgent.isStopped = true;
								}
								AnimalEating = true;
								AnimationStates.EatVeg();
							}
						}
					}
					else if(AnimalIdle) {
						// Standing counts up to IdleCountMax and then IdleDest starts a walk;
						// walking counts up to IdleDest's 300 to 2999 frames and then stands for
						// 90 to 599.
						if(AnimalStandIdle) {
							curSpeed = 0.0f;
							IdleCount ++;
							if(IdleCount>=IdleCountMax) {
								IdleDest();
							}
						}
						else {
							IdleCount ++;
							if(IdleCount>=IdleCountMax) {
								AnimalStandIdle = true;
								IdleCount = 0;
								IdleCountMax = UnityEngine.Random.Range(90,600);
								if(AnimalNavMeshAgent.enabled) {
									AnimalNavMeshAgent.isStopped = true;
								}
							}
						}
					}

					// An active splash means the animal stands in water; with the water stat below
					// 75 and no fish chase, matching 50 out of 0..249 gives a 1 in 250 chance per
					// frame of drinking for 90 to 199 frames, even during a vegetation walk.
					if(AnimalWaterSplashStanding.activeSelf) {
						if(AnimationStates.Water<75) {
							if(!AnimalChasingFish) {
								DrinkRndNo = UnityEngine.Random.Range(0,250);
								if(DrinkRndNo==50) {
									DrinkCount = 0;
									AnimalDrinking = true;
									DrinkCountMax = UnityEngine.Random.Range(90,200);
									AnimalNavMeshAgent.speed = 0;
									AnimalNavMeshAgent.velocity = Vector3.zero;
									if(AnimalNavMeshAgent.enabled) {
										AnimalNavMeshAgent.isStopped = true;
									}
								}
							}
						}
					}
				}
			}

			else {
				if(AnimalIdle) {
					if(AnimalStandIdle) {
						curSpeed = 0.0f;
						IdleCount ++;
						if(IdleCount>=IdleCountMax) {
							IdleDest();
						}
					}
					else {
						IdleCount ++;
						if(IdleCount>=IdleCountMax) {
							AnimalStandIdle = true;
							IdleCount = 0;
							// Outside the three scene modes the standing pause is shorter, 60 to
							// 249 frames.
							IdleCountMax = UnityEngine.Random.Range(60,250);
							if(AnimalNavMeshAgent.enabled) {
								AnimalNavMeshAgent.isStopped = true;
							}
						}
					}
				}
			}

			// Measured speed: 0.1 units moved in a 0.02 s frame gives 5 units per second, which
			// feeds the animator Speed below.
			Vector3 deltaPosition = (AnimalTransform.position - previousPosition);
			curSpeed = deltaPosition.magnitude / Time.deltaTime;
			previousPosition = AnimalTransform.position;
		}

		if(AnimalControlable) {
			LeftJoystick.x = ETCInput.GetAxis("Horizontal");
			LeftJoystick.y = ETCInput.GetAxis("Vertical");
			if((LeftJoystick.x==0 && LeftJoystick.y==0)) {
				LeftJoystick.x = Mathf.Clamp(player.GetAxis("Horizontal"), -1.0f, 1.0f);
				LeftJoystick.y = Mathf.Clamp(player.GetAxis("Vertical"), -1.0f, 1.0f);
				// On these desktop builds the on-screen joystick images are hidden whenever the
				// touch stick reads zero.
				if( OurSceneController.MacVersion ||
				    OurSceneController.Win10PCVersion ||
				    OurSceneController.FacebookVersion
				) {
					JoystickImageObj.enabled = false;
					JoystickImageButtonObj.enabled = false;
				}
			}

			//modify controll
			//Vertical
			Speed = LeftJoystick.y;
			// Backward input sets the Vertical sensitivity to 5; forward input with EnergyLow
			// divides Speed by 5 (0.8 becomes 0.16) and leaves the sensitivity unchanged.
			if(Speed<0.0f) {
				ETCInput.SetAxisSensitivity("Vertical", 5.0f);
			}
			else {
				if(EnergyLow) {
					Speed /= 5.0f;
				}
				else {
					ETCInput.SetAxisSensitivity("Vertical", MaxSpeed);
				}
			}


		}
		else {
			// Normalises the measured speed: curSpeed 4 with MaxSpeed 8 gives 0.5, and readings
			// under 5% of MaxSpeed count as standing still.
			Speed = curSpeed/MaxSpeed;
			if(Speed<0.05f) {
				Speed = 0.0f;
			}
		}
		AnimalAnimator.SetFloat("Speed", Speed, 0.1f, Time.deltaTime);

		//Water
		WaterCheckCount ++;
		if(WaterCheckCount>=(3+AnimalWaterNo)) {
			WaterCheckCount = 0;
			// A ray of up to 10 units goes down from the animal's middle; subtracting the hit
			// distance from the middle's height gives the surface height, and the splash sits 0.03
			// above it. A hit on anything else hides the splash, and a miss leaves it as it was.
			if (Physics.Raycast(AnimalMiddleTransform.position, -Vector3.up, out WaterRayHitSomething, 10.0f, AnimalWaterMask)) {
				if(WaterRayHitSomething.collider.tag=="Water") {
					if(!AnimalWaterSplashStanding.activeSelf) {
						AnimalWaterSplashStanding.SetActive(true);
					}
					AnimalSplashStandTransform.position = new Vector3(AnimalSplashStandTransform.position.x,
					                                                  AnimalMiddleTransform.position.y - WaterRayHitSomething.distance + 0.03f,
					                                                  AnimalSplashStandTransform.position.z);
				}
				else {
					if(AnimalWaterSplashStanding.activeSelf) {
						AnimalWaterSplashStanding.SetActive(false);
					}
				}
			}
		}

	}

	//pause
	public void MakePause() {
		// Update calls this every paused frame, which keeps damping the animator Speed toward
		// zero.
		AnimalPause = true;
		AnimalAnimator.SetFloat("Speed", 0.0f, 0.1f, Time.deltaTime);
		if(AnimalNavMeshAgent.enabled) {
			AnimalNavMeshAgent.isStopped = true;
		}
	}
	/// <summary>
	/// Only resumes the agent; its speed and destination are left as they were.
	/// </summary>
	public void UnPause() {
		if(AnimalNavMeshAgent.enabled) {
			AnimalNavMeshAgent.isStopped = false;
		}
		AnimalPause = false;
	}

	//Character
	private void DoTurnAndMove()
	{
		// Evaluate target angle with camera and joystick input
		float degrees = Mathf.Atan2(LeftJoystick.x, LeftJoystick.y) * Mathf.Rad2Deg;

		//Get curve speed
		float vSpeed =  tmMoveCurve.Evaluate(new Vector2(LeftJoystick.x,LeftJoystick.y).magnitude)*tmSpeed;

		// Apply new rotation to our target tm
		if(AnimalTransform!=null) {
			// Atan2(x, y) measures from forward, so x = 1, y = 0 gives 90 degrees, facing +X
			// before tmAdditionnalRotation is added.
			AnimalTransform.rotation = Quaternion.Euler(new Vector3(0.0f, degrees+tmAdditionnalRotation, 0.0f));
		}
	}

	/// <summary>
	/// The agent is disabled first so it does not override the direct position write below. After
	/// 16 retries the last index drawn is claimed, whether taken or not.
	/// </summary>
	void NewSpawn() {
		InfiniteLoopCount = 0;
		AnimalNavMeshAgent.enabled = false;
		int TmNumber = UnityEngine.Random.Range(SpawnMin, SpawnMax);
		while(OurSceneController.SpawnTaken[TmNumber]) {
			TmNumber = UnityEngine.Random.Range(SpawnMin, SpawnMax);
			InfiniteLoopCount ++;
			if(InfiniteLoopCount>15) {
				break;
			}
		}
		// Claiming the slot makes later NewSpawn calls on other instances redraw when they land on
		// it.
		OurSceneController.SpawnTaken[TmNumber] = true;

		AnimalTransform.position = OurSceneController.Spawns[TmNumber].position;
	}

	public void IdleDest() {
		//create next temp idle

		InfiniteLoopCount = 0;
		AnimalStandIdle = false;
		IdleCount = 0;
		IdleCountMax = UnityEngine.Random.Range(300,3000);
		NavDestination = OurSceneController.Spawns[UnityEngine.Random.Range(SpawnMin, SpawnMax)].position;

		// Prefers a spawn point at least 10 units away; after 16 retries a closer point is
		// accepted.
		while(Vector3.Distance(NavDestination, AnimalTransform.position)<10) {
			NavDestination = OurSceneController.Spawns[UnityEngine.Random.Range(SpawnMin, SpawnMax)].position;
			InfiniteLoopCount ++;
			if(InfiniteLoopCount>15) {
				break;
			}
		}

		SpeedSet = UnityEngine.Random.Range(AnimalWalkSpeed, AnimalRunSpeed);
		// Velocity is cleared before re-enabling so the new walk starts from rest.
		AnimalNavMeshAgent.velocity = Vector3.zero;
		AnimalNavMeshAgent.enabled = true;
		AnimalNavMeshAgent.SetDestination(NavDestination);
		AnimalNavMeshAgent.speed = SpeedSet * MaxSpeed;
		AnimalNavMeshAgent.isStopped = false;
	}

	/// <summary>
	/// Uncontrolled animals run on an enabled agent with a kinematic rigidbody; controlled ones get
	/// physics, the character camera and no agent.
	/// </summary>
	public void Controllable(bool State) {
		AnimalControlable = State;
		if(State) {
			if(OurSceneController.JurassicDinoKids
			   || OurSceneController.JurassicBlockWorld
			   || OurSceneController.LittleMonsters
			) {
				ETCInput.SetAxisDirecTransform("Horizontal", AnimalTransform);
				ETCInput.SetAxisDirecTransform("Vertical", AnimalTransform);
				ETCInput.SetAxisSensitivity("Vertical", MaxSpeed);
			}
			else {
				// Outside those modes only characters steer relative to their own transform; other
				// animals get a null direction transform.
				if(!IsCharacter) {
					ETCInput.SetAxisDirecTransform("Horizontal", null);
					ETCInput.SetAxisDirecTransform("Vertical", null);
				}
				else {
					ETCInput.SetAxisDirecTransform("Horizontal", AnimalTransform);
					ETCInput.SetAxisDirecTransform("Vertical", AnimalTransform);
					ETCInput.SetAxisSensitivity("Vertical", MaxSpeed);
				}
			}
		}

		if(AnimalRigidbody!=null) {
			AnimalRigidbody.isKinematic = !State;
		}
		AnimalNavMeshAgent.enabled = !State;
		CharacterCamerarObj.SetActive(State);
	}

	/// <summary>
	/// Eases 0 to 1; PingPong mirrors inputs outside that range, so a diagonal stick magnitude of
	/// 1.2 evaluates like 0.8.
	/// </summary>
	public void InitTurnMoveCurve()
	{
		tmMoveCurve = AnimationCurve.EaseInOut(0.0f, 0.0f, 1.0f, 1.0f);
		tmMoveCurve.postWrapMode = WrapMode.PingPong;
		tmMoveCurve.preWrapMode = WrapMode.PingPong;
	}

	void Restart() {
		AnimalIdle = true;
		WaterCheckCount = 0;
		AnimalWaterNo = UnityEngine.Random.Range(0,15);
		// Controllable runs before NewSpawn, which disables the agent for the teleport; for
		// uncontrolled animals IdleDest then re-enables it.
		Controllable(AnimalControlable);
		if(AnimalControlable) {
			if(CTF!=null) {
				CTF.CharacterControlableNo = AnimalNo;
			}
		}
		MaxSpeed = RunMaxSpeed;
		NewSpawn();
		//no not all have layzone
		if(!IsCharacter) {
			if(AnimalLayColObj!=null) {
				AnimalLayColObj.SetActive(false);
			}
		}
		if(AnimalControlable) {
			// The scene controller and CTF record which AnimalNo is under player control.
			OurSceneController.AnimalControlNo = AnimalNo;
			if(AnimalRigidbody!=null) {
				AnimalRigidbody.isKinematic = false;
			}
		}
		else {
			if(AnimalRigidbody!=null) {
				AnimalRigidbody.isKinematic = true;
			}
			AnimalStandIdle = true;
			AnimalIdle = true;
			IdleCountMax = UnityEngine.Random.Range(90,300);
			AnimalAnimator.SetFloat("Speed", 0.0f);
			// IdleDest clears AnimalStandIdle and replaces IdleCountMax at once, so uncontrolled
			// animals start walking straight after spawning.
			IdleDest();
		}
	}
}
