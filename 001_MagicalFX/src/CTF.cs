/*
 * Runs a capture-the-flag round among 15 character slots: one slot, CharacterControlableNo, is
 * driven by the player, and the rest are steered by setting destinations on their AnimalAI nav
 * agents. Each Update tests one active character in turn. While the flag lies free, Update checks
 * for a pickup and sends nearby AI toward the flag; once the flag is carried, it handles delivery
 * at home base, speed boosters and tackles that steal the flag. NewSpawn places the flag and five
 * boosters on spawn points and resets per-character state, and RankingUpdate recomputes places
 * whenever a score changes. All per-character arrays share one character index and need at least
 * 15 entries.
 */
using UnityEngine;
using Rewired;
using UnityEngine.UI;

public class CTF : MonoBehaviour
{
    [Header("Spawn")]
    public int SpawnMin;
    public int SpawnMax;

    [Header("Speed Boosters")]
    public GameObject[] SpeedBoosterObj;
    public Transform[] SpeedBoosterTransform;
    public AudioSource SpeedBoosterAudio;

    [Header("Flag")]
    public GameObject FlagSpawnObj;
    public Transform FlagTransform;
    public Transform HomeBaseTransform;
    public FX_3DRadar_RID FX_3DRadar_RID_Flag_Stationery;

    [Header("Charcter Flags")]
    public GameObject[] CharacterHoldFlagObj;
    public GameObject[] CharacterHoldWeaponsObj;

    [Header("Charcters")]
    public int CharacterControlableNo;
    public Transform[] CharacterTransform;
    /// <summary>
    /// Restored into the radar entry's MainClass[0] when a character loses the flag or a new spawn
    /// starts; AI carriers get 0 there while holding the flag.
    /// </summary>
    public int[] Character_Original_RID;
    public FX_3DRadar_RID[] Character_FX_3DRadar_RID;
    public int[] CharacterScore;
    public int[] CharacterRanking;
    /// <summary>
    /// Counts down once each time the character is tested during the carrier phase, starting from
    /// 40 in CollectedSpeedBooster.
    /// </summary>
    public int[] SpeedBoostingCount;
    /// <summary>
    /// Index into the booster arrays of the booster an AI character is heading for.
    /// </summary>
    public int[] SpeedBoosterNo;
    public bool[] SpeedBoosting;
    public bool[] ChasingSpeedBooster;
    public float[] SpeedBoosterDistance;
    /// <summary>
    /// SpottedFlag marks an AI already sent to the loose flag, ChasingFlag one sent after the
    /// carrier, and TakingFlagHome an AI carrier heading to base.
    /// </summary>
    public bool[] SpottedFlag;
    public bool[] ChasingFlag;
    public bool[] GoingHome;
    public bool[] TakingFlagHome;
    public Text[] CharacterScoreText;

    [Header("Rankings in Pause")]
    public GameObject[] CharacterRankingObj;
    public Image[] CharactersImage;
    public Text[] CharacterRankingScoreText;
    /// <summary>
    /// The player's 1-based place, where ties share the better place.
    /// </summary>
    public int CharacterRankingNo;
    public Text CharacterRankingText;
    /// <summary>
    /// Indexed by the place, 1 to 15, so it needs at least 16 entries; entry 0 is not read here.
    /// </summary>
    public string[] RankingEnding;

    public RectTransform[] RankingRectTransform;
    public RectTransform[] OriginalRectTransform;


    /// <summary>
    /// Scratch slot index used while RankingUpdate builds the pause list.
    /// </summary>
    public int CurrentRanking;
    /// <summary>
    /// True marks a pause-list slot already filled during the current RankingUpdate pass.
    /// </summary>
    public bool[] RankingNotTaken;
    public Color RankSafeCol;
    public Color RankInTroubleCol;
    public Color RankCharacterOnCol;
    public Color RankCharacterOffCol;

    [Header("Globals")]
    public bool InHand;
    /// <summary>
    /// The carrier's index, meaningful only while InHand is true.
    /// </summary>
    public int InHandNo;
    /// <summary>
    /// Counts carrier-phase updates since the flag last changed hands and is capped at 200. Steals
    /// need a value above 75, which gives the new carrier a grace period.
    /// </summary>
    public int FlagTakenCountNo;
    public AudioSource HomeBaseAudioSource;

    private float Distance;
    private int RndNo;
    private int InfiniteLoopCount;
    private int CountNo;
    /// <summary>
    /// Round-robin cursor selecting the one character that Update examines this frame.
    /// </summary>
    private int CharacterTestNo;

    [Header("Outside Scripts")]
    public SceneController SceneController;
    public AnimalAI[] AnimalAI;

    /// <summary>
    /// Indexed by character number in RankingUpdate, so it needs an entry for each of the 15
    /// characters. The inspector can replace this default array.
    /// </summary>
    public Sprite[] CharactersSprite = new Sprite[16];

    void OnEnable()
    {
        if (SceneController != null)
        {
            SpawnMin = 0;
            // Widens the random range to every spawn point that SceneController holds.
            SpawnMax = SceneController.Spawns.Length;
        }
        // Reset zeroes all scores and places the flag. The ranking that follows therefore sees a
        // full tie, and the player shows 1st.
        Reset();
        NewSpawn();
        RankingUpdate();
    }

    void Reset()
    {
        CharacterRankingNo = 1;
        CharacterRankingText.text = "1st";

        InHand = false;
        // Clears 15 character slots and their score texts, but the pause ranking's score texts
        // only for slots 0 to 13, so that text array needs at least 14 entries and the others 15.
        for( int i = 0 ; i < 15 ; i++)
        {
            CharacterScore[i] = 0;
            CharacterScoreText[i].text = "0";
            if (i < 14)
            {
                CharacterRankingScoreText[i].text = "0";
            }
            ChasingFlag[i] = false;
            GoingHome[i] = false;
            TakingFlagHome[i] = false;
        }
        NewSpawn();
    }

    void Update()
    {
        // Paused frames leave every character, the flag and the boosters untouched.
        if (SceneController.Pause)
            return;

        // Advances the cursor one character per frame, wraps after 14 and skips inactive
        // characters. The loop ends only if at least one of the 15 is active. Example: with the
        // cursor at 14 and characters 0 and 1 inactive, the cursor moves 0, 1, 2 and stops at 2.
        CharacterTestNo++;
        if (CharacterTestNo > 14)
            CharacterTestNo = 0;
        while (!SceneController.CharacterObj[CharacterTestNo].activeSelf)
        {
            CharacterTestNo++;
            if (CharacterTestNo > 14)
                CharacterTestNo = 0;
        }
        if (CharacterTestNo > 14)
            CharacterTestNo = 0;

        // Carrier phase, where the flag is held by InHandNo.
        if (InHand)
        {
            SpeedBoosterUpdate();
            CharacterChase();
            // Delivery is measured from the carrier, not from the tested character, so it is
            // caught on any frame in which the carrier is within 8 units of home base.
            Distance = Vector3.Distance(HomeBaseTransform.position, CharacterTransform[InHandNo].position);
            if (Distance < 8f)
            {
                CharacterHoldFlagObj[InHandNo].SetActive(false);
                if (CharacterHoldWeaponsObj[InHandNo] != null)
                {
                    CharacterHoldWeaponsObj[InHandNo].SetActive(true);
                }
                InHand = false;
                // A delivery is worth 1 point and a pickup 5, so one pickup followed by a delivery
                // by the same character scores 6.
                CharacterScore[InHandNo] += 1;


                CharacterScoreText[InHandNo].text = CharacterScore[InHandNo].ToString();
                RankingUpdate();

                // NewSpawn clears InHand and moves the flag and boosters. Returning stops this
                // frame from also running steal logic against the old carrier.
                NewSpawn();
                HomeBaseAudioSource.Play();
                return;
            }
            else
            {
                // An AI chasing a booster keeps retargeting it and skips the steal and chase
                // checks for this test.
                if (ChasingSpeedBooster[CharacterTestNo] && CharacterTestNo != CharacterControlableNo)
                {
                    if (CharacterTestNo != CharacterControlableNo)
                    {
                        AnimalAI[CharacterTestNo].AnimalNavMeshAgent.destination = SpeedBoosterTransform[SpeedBoosterNo[CharacterTestNo]].position;
                    }
                    return;
                }
                // An AI carrier done with a booster heads home again.
                if (TakingFlagHome[CharacterTestNo])
                {
                    AnimalAI[CharacterTestNo].AnimalNavMeshAgent.destination = HomeBaseTransform.position;
                }

                // The cap keeps the counter bounded. Steals start on the 76th carrier-phase update
                // after the last change of hands.
                if (FlagTakenCountNo < 200)
                    FlagTakenCountNo++;

                if (FlagTakenCountNo > 75)
                {
                    // The carrier can't tackle itself.
                    if (CharacterTestNo != InHandNo)
                    {
                        Distance = Vector3.Distance(CharacterTransform[CharacterTestNo].position, CharacterTransform[InHandNo].position);
                        // A tested character within 3.25 units of the carrier takes the flag.
                        if (Distance < 3.25f)
                        {
                            FlagSpawnObj.SetActive(false);
                            CharacterHoldFlagObj[InHandNo].SetActive(false);
                            if (CharacterHoldWeaponsObj[InHandNo] != null)
                            {
                                CharacterHoldWeaponsObj[InHandNo].SetActive(true);
                            }
                            if (InHandNo == CharacterControlableNo)
                            {
                                // A player carrying the flag runs at 9, so losing it restores the
                                // base speed of 11.
                                AnimalAI[InHandNo].MaxSpeed = 11f;
                            }
                            // Everything up to the InHandNo assignment below still refers to the
                            // old carrier, so this order must be kept.
                            Character_FX_3DRadar_RID[InHandNo].MainClass[0] = Character_Original_RID[InHandNo];
                            TakingFlagHome[InHandNo] = false;
                            CharacterHoldFlagObj[CharacterTestNo].SetActive(true);
                            if (CharacterHoldWeaponsObj[CharacterTestNo] != null)
                            {
                                CharacterHoldWeaponsObj[CharacterTestNo].SetActive(false);
                            }
                            ChasingFlag[InHandNo] = false;
                            InHand = true;
                            InHandNo = CharacterTestNo;
                            // Restarts the grace period so the flag can't bounce straight back to
                            // the old carrier.
                            FlagTakenCountNo = 0;
                            if (CharacterTestNo != CharacterControlableNo)
                            {
                                TakingFlagHome[CharacterTestNo] = true;
                                AnimalAI[CharacterTestNo].AnimalIdle = false;
                                AnimalAI[CharacterTestNo].AnimalNavMeshAgent.velocity = Vector3.zero;
                                AnimalAI[CharacterTestNo].AnimalNavMeshAgent.enabled = true;
                                AnimalAI[CharacterTestNo].AnimalNavMeshAgent.SetDestination(HomeBaseTransform.position);
                                // Speed multipliers on MaxSpeed are 0.9 for a carrier heading
                                // home, 1.55 for a chaser, 1.4 for a flag seeker and 1 for
                                // wandering. Example: with MaxSpeed 10, a carrier moves at 9 and a
                                // chaser at 15.5.
                                AnimalAI[CharacterTestNo].AnimalNavMeshAgent.speed = 0.9f * AnimalAI[CharacterTestNo].MaxSpeed;
                                AnimalAI[CharacterTestNo].AnimalNavMeshAgent.Resume();
                                Character_FX_3DRadar_RID[CharacterTestNo].MainClass[0] = 0;
                            }
                            else
                            {
                                AnimalAI[CharacterTestNo].MaxSpeed = 9f;
                            }
                            // The new carrier neither rolls to chase itself nor wanders off this turn.
                            return;
                        }
                        // Distance still holds the gap from the tested character to the carrier,
                        // and the 75-unit check below reuses it.
                        if (ChasingFlag[CharacterTestNo])
                        {
                            AnimalAI[CharacterTestNo].AnimalNavMeshAgent.destination = CharacterTransform[InHandNo].position;
                        }
                        if (TakingFlagHome[CharacterTestNo])
                        {
                            AnimalAI[CharacterTestNo].AnimalNavMeshAgent.destination = HomeBaseTransform.position;
                        }
                        if (Distance < 75f)
                        {
                            if (CharacterTestNo != CharacterControlableNo)
                            {
                                if (!ChasingFlag[CharacterTestNo])
                                {
                                    // Random.Range(int, int) excludes its upper bound, so this
                                    // draws 0 to 19. An AI within 75 units of the carrier starts
                                    // chasing with a 1 in 20 chance per test.
                                    RndNo = Random.Range(0, 20);
                                    if (RndNo == 10)
                                    {
                                        ChasingFlag[CharacterTestNo] = true;
                                        AnimalAI[CharacterTestNo].AnimalIdle = false;
                                        AnimalAI[CharacterTestNo].AnimalNavMeshAgent.velocity = Vector3.zero;
                                        AnimalAI[CharacterTestNo].AnimalNavMeshAgent.enabled = true;
                                        AnimalAI[CharacterTestNo].AnimalNavMeshAgent.SetDestination(CharacterTransform[InHandNo].position);
                                        AnimalAI[CharacterTestNo].AnimalNavMeshAgent.speed = 1.55f * AnimalAI[CharacterTestNo].MaxSpeed;
                                        AnimalAI[CharacterTestNo].AnimalNavMeshAgent.Resume();
                                    }
                                }
                            }
                        }
                        // Once near its current destination, the tested character is given a new
                        // random spawn to run to.
                        RunToPosition();
                    }
                }
            }
        }
        else
        {
            // Free-flag phase: the flag waits at its spawn point.
            Distance = Vector3.Distance(FlagTransform.position, CharacterTransform[CharacterTestNo].position);
            // Any tested character, including the player, picks up the flag within 3.5 units.
            if (Distance < 3.5f)
            {
                FX_3DRadar_RID_Flag_Stationery.IsPlayer = true;
                FlagSpawnObj.SetActive(false);
                CharacterHoldFlagObj[CharacterTestNo].SetActive(true);
                if (CharacterHoldWeaponsObj[CharacterTestNo] != null)
                {
                    CharacterHoldWeaponsObj[CharacterTestNo].SetActive(false);
                }
                InHand = true;
                InHandNo = CharacterTestNo;
                FlagTakenCountNo = 0;
                CharacterScore[InHandNo] += 5;

                CharacterScoreText[InHandNo].text = CharacterScore[InHandNo].ToString();
                RankingUpdate();

                // Boosters appear only once the flag is taken, and NewSpawn hides them again.
                for (int i=0 ; i<5 ; i++)
                {
                    SpeedBoosterObj[i].SetActive(true);
                }
                if (CharacterTestNo != CharacterControlableNo)
                {
                    SpottedFlag[CharacterTestNo] = false;

                    TakingFlagHome[CharacterTestNo] = true;
                    AnimalAI[CharacterTestNo].AnimalIdle = false;
                    AnimalAI[CharacterTestNo].AnimalNavMeshAgent.velocity = Vector3.zero;
                    AnimalAI[CharacterTestNo].AnimalNavMeshAgent.enabled = true;
                    AnimalAI[CharacterTestNo].AnimalNavMeshAgent.SetDestination(HomeBaseTransform.position);
                    AnimalAI[CharacterTestNo].AnimalNavMeshAgent.speed = 0.9f * AnimalAI[CharacterTestNo].MaxSpeed;
                    AnimalAI[CharacterTestNo].AnimalNavMeshAgent.Resume();
                    Character_FX_3DRadar_RID[CharacterTestNo].MainClass[0] = 0;
                }
                else
                {
                    // The player runs at 9 while carrying the flag instead of the base 11.
                    AnimalAI[CharacterTestNo].MaxSpeed = 9f;
                }
            }
            else
            {
                // An AI already heading for the flag is left alone until it reaches the flag or
                // its state is reset.
                if (SpottedFlag[CharacterTestNo])
                    return;

                // An AI within 70 units of the loose flag turns toward it at 1.4 times its
                // MaxSpeed. The player falls through to RunToPosition.
                if (Distance < 70f)
                {
                    if (!SpottedFlag[CharacterTestNo])
                    {
                        if (CharacterTestNo != CharacterControlableNo)
                        {
                            SpottedFlag[CharacterTestNo] = true;
                            AnimalAI[CharacterTestNo].AnimalIdle = false;
                            AnimalAI[CharacterTestNo].AnimalNavMeshAgent.velocity = Vector3.zero;
                            AnimalAI[CharacterTestNo].AnimalNavMeshAgent.enabled = true;
                            AnimalAI[CharacterTestNo].AnimalNavMeshAgent.SetDestination(FlagTransform.position);
                            AnimalAI[CharacterTestNo].AnimalNavMeshAgent.speed = 1.4f * AnimalAI[CharacterTestNo].MaxSpeed;
                            AnimalAI[CharacterTestNo].AnimalNavMeshAgent.Resume();
                            return;
                        }
                    }
                }
                RunToPosition();
            }
        }
    }

    void RunToPosition()
    {
        // Measures the distance from the tested character to its agent's current destination.
        // Within 3 units, a random spawn from SpawnMin to SpawnMax minus 1 becomes the next
        // destination at base speed.
        Distance = Vector3.Distance(AnimalAI[CharacterTestNo].AnimalNavMeshAgent.destination, CharacterTransform[CharacterTestNo].position);
        if (Distance < 3f)
        {
            AnimalAI[CharacterTestNo].AnimalIdle = false;
            AnimalAI[CharacterTestNo].AnimalNavMeshAgent.velocity = Vector3.zero;
            AnimalAI[CharacterTestNo].NavDestination = SceneController.Spawns[Random.Range(SpawnMin, SpawnMax)].position;
            AnimalAI[CharacterTestNo].AnimalNavMeshAgent.enabled = true;
            AnimalAI[CharacterTestNo].AnimalNavMeshAgent.SetDestination(AnimalAI[CharacterTestNo].NavDestination);
            AnimalAI[CharacterTestNo].AnimalNavMeshAgent.speed = 1 * AnimalAI[CharacterTestNo].MaxSpeed;
            AnimalAI[CharacterTestNo].AnimalNavMeshAgent.Resume();
        }
    }

    void NewSpawn()
    {
        // Clearing InHand here returns Update to the free-flag phase.
        InHand = false;

        InfiniteLoopCount = 0;
        // The flag spawn is re-rolled while SceneController marks it taken. After 66 retries, the
        // last roll is used even if taken, and the chosen spawn is then marked taken.
        int Min = Random.Range(SpawnMin, SpawnMax);
        while (SceneController.SpawnTaken[Min])
        {
            Min = Random.Range(SpawnMin, SpawnMax);
            InfiniteLoopCount++;
            if (InfiniteLoopCount > 65)
                break;
        }
        FX_3DRadar_RID_Flag_Stationery.IsPlayer = false;
        SceneController.SpawnTaken[Min] = true;
        FlagTransform.position = SceneController.Spawns[Min].position;

        // The retry budget is shared by all five boosters. Booster spots are checked against
        // SpawnTaken but are not added to it.
        InfiniteLoopCount = 0;
        for (int i = 0; i < 5; i++)
        {
            int Min1 = Random.Range(SpawnMin, SpawnMax);
            while (SceneController.SpawnTaken[Min1])
            {
                Min1 = Random.Range(SpawnMin, SpawnMax);
                InfiniteLoopCount++;
                if (InfiniteLoopCount > 65)
                    break;
            }

            SpeedBoosterTransform[i].position = SceneController.Spawns[Min1].position;
            // Boosters stay hidden until someone picks up the flag.
            SpeedBoosterObj[i].SetActive(false);
            SpeedBoosting[i] = false;
        }

        // Per-character state is reset only for active characters, so inactive slots keep their
        // old flags.
        for (int i = 0; i < 15; i++)
        {
            if (SceneController.CharacterObj[i].activeSelf)
            {
                CharacterHoldFlagObj[i].SetActive(false);
                if (CharacterHoldWeaponsObj[i] != null)
                {
                    CharacterHoldWeaponsObj[i].SetActive(true);
                }
                SpeedBoosterDistance[i] = 0f;

                SpeedBoostingCount[i] = 0;
                SpeedBoosterNo[i] = 0;
                SpeedBoosting[i] = false;
                ChasingSpeedBooster[i] = false;

                SpottedFlag[i] = false;
                ChasingFlag[i] = false;
                GoingHome[i] = false;
                TakingFlagHome[i] = false;

                // Restores each character's radar entry, including an AI carrier's, which was set
                // to 0.
                Character_FX_3DRadar_RID[i].MainClass[0] = Character_Original_RID[i];

                if (i != CharacterControlableNo)
                {
                    AnimalAI[i].AnimalIdle = false;
                    AnimalAI[i].AnimalNavMeshAgent.velocity = Vector3.zero;
                    AnimalAI[i].NavDestination = SceneController.Spawns[Random.Range(SpawnMin, SpawnMax)].position;
                    AnimalAI[i].AnimalNavMeshAgent.enabled = true;
                    AnimalAI[i].AnimalNavMeshAgent.SetDestination(AnimalAI[i].NavDestination);
                    AnimalAI[i].AnimalNavMeshAgent.speed = 1 * AnimalAI[i].MaxSpeed;
                    AnimalAI[i].AnimalNavMeshAgent.Resume();
                }
                else
                {
                    // The player's base speed is 11; carrying the flag and boosting change it from
                    // this value.
                    AnimalAI[CharacterControlableNo].MaxSpeed = 11f;
                }
            }
        }
        // Ties the input's vertical-axis sensitivity to the player's current MaxSpeed, which is 11
        // when the player's character is active.
        ETCInput.SetAxisSensitivity("Vertical", AnimalAI[CharacterControlableNo].MaxSpeed);

        FlagSpawnObj.SetActive(true);
    }

    void CharacterChase()
    {

    }

    /// <summary>
    /// Runs only in the carrier phase and only for the character the cursor is testing this frame.
    /// </summary>
    void SpeedBoosterUpdate()
    {
        // A boost holds speed at 18 for 40 tests of this character, then drops it to 11. With all
        // 15 characters active, each is tested once every 15 frames, so a boost lasts about 600
        // frames.
        if (SpeedBoosting[CharacterTestNo])
        {
            if (CharacterTestNo == CharacterControlableNo)
            {
                AnimalAI[CharacterTestNo].MaxSpeed = 18f;
            }
            else
            {

                AnimalAI[CharacterTestNo].AnimalNavMeshAgent.speed = 18f;
            }
            SpeedBoostingCount[CharacterTestNo] -= 1;
            if (SpeedBoostingCount[CharacterTestNo] <= 0)
            {
                if (CharacterTestNo == CharacterControlableNo)
                {
                    AnimalAI[CharacterTestNo].MaxSpeed = 11f;
                }
                else
                {
                    AnimalAI[CharacterTestNo].AnimalNavMeshAgent.speed = 11f;
                }
                SpeedBoosting[CharacterTestNo] = false;
            }
        }
        else
        {
            // The player collects the first active booster, in index order, within 4 units of it,
            // and the booster is hidden before CollectedSpeedBooster runs.
            if (CharacterTestNo == CharacterControlableNo)
            {
                for (int Count = 0; Count < 5; Count++)
                {
                    if (SpeedBoosterObj[Count].activeSelf)
                    {
                        SpeedBoosterDistance[CharacterTestNo] = Vector3.Distance(CharacterTransform[CharacterTestNo].position, SpeedBoosterTransform[Count].position);
                        if (SpeedBoosterDistance[CharacterTestNo] < 4f)
                        {
                            SpeedBoosterObj[Count].SetActive(false);
                            CollectedSpeedBooster();
                            break;
                        }
                    }
                }
            }
            else
            {
                // An AI picks the first active booster within 18 units, in index order, and Update
                // then steers the AI toward it.
                if (!ChasingSpeedBooster[CharacterTestNo])
                {
                    for (int Count = 0; Count < 5; Count++)
                    {
                        if (SpeedBoosterObj[Count].activeSelf)
                        {
                            SpeedBoosterDistance[CharacterTestNo] = Vector3.Distance(CharacterTransform[CharacterTestNo].position, SpeedBoosterTransform[Count].position);
                            if (SpeedBoosterDistance[CharacterTestNo] < 18f)
                            {
                                ChasingSpeedBooster[CharacterTestNo] = true;
                                SpeedBoosterNo[CharacterTestNo] = Count;
                                break;
                            }
                        }
                    }
                }
                if (ChasingSpeedBooster[CharacterTestNo])
                {
                    // If another character collected the targeted booster first, the AI drops the
                    // chase.
                    if (!SpeedBoosterObj[SpeedBoosterNo[CharacterTestNo]].activeSelf)
                    {
                        ChasingSpeedBooster[CharacterTestNo] = false;
                        return;
                    }
                    SpeedBoosterDistance[CharacterTestNo] = Vector3.Distance(CharacterTransform[CharacterTestNo].position, SpeedBoosterTransform[SpeedBoosterNo[CharacterTestNo]].position);
                    if (SpeedBoosterDistance[CharacterTestNo] < 4f)
                    {
                        CollectedSpeedBooster();
                    }
                }
            }
        }
    }

    public void CollectedSpeedBooster()
    {
        // The player's booster was already hidden by the caller and its sound plays louder, 0.7
        // against 0.1 for AI pickups.
        if (CharacterTestNo == CharacterControlableNo)
        {
            SpeedBoosterAudio.volume = 0.7f;
        }
        else
        {
            // An AI hides its targeted booster here and drops its flag-seeking and chasing states,
            // so Update re-evaluates it after the boost.
            SpeedBoosterObj[SpeedBoosterNo[CharacterTestNo]].SetActive(false);
            SpeedBoosterAudio.volume = 0.1f;
            ChasingSpeedBooster[CharacterTestNo] = false;
            SpottedFlag[CharacterTestNo] = false;
            ChasingFlag[CharacterTestNo] = false;
        }
        SpeedBoosterAudio.Play();
        SpeedBoosting[CharacterTestNo] = true;
        SpeedBoostingCount[CharacterTestNo] = 40;
    }

    public void RankingUpdate()
    {
        // The player's place is 1 plus the number of characters with a strictly higher score,
        // counting all 15 slots, including inactive ones. Example: if the player has 6 and the
        // others have 10, 6 and 3, the place is 2.
        CharacterRankingNo = 1;
        for (int i = 0; i < 15; i++)
        {
            if (i != CharacterControlableNo)
            {
                if (CharacterScore[CharacterControlableNo] < CharacterScore[i])
                {
                    CharacterRankingNo++;
                }
            }
        }

        CharacterRankingText.text = CharacterRankingNo + RankingEnding[CharacterRankingNo];
        // The place is shown in the safe colour when it is at or better than
        // SceneController.RankingNeededNo.
        if (CharacterRankingNo <= SceneController.RankingNeededNo)
        {
            CharacterRankingText.color = RankSafeCol;
        }
        else
        {
            CharacterRankingText.color = RankInTroubleCol;
        }

        for (int i = 0; i < 15; i++)
        {
            RankingNotTaken[i] = false;
        }

        // Fills 14 pause-list slots with the non-player characters. A character's slot is the
        // number of other non-player characters with higher scores. Ties move to the next free
        // slot in index order; for example, two AI tied on top both compute 0 and take slots 0 and
        // 1.
        for (int i = 0; i < 15; i++)
        {
            CurrentRanking = 0;
            if (i != CharacterControlableNo)
            {
                for (int RankingNo = 0; RankingNo < 15; RankingNo++)
                {
                    if (i != RankingNo)
                    {
                        if (RankingNo != CharacterControlableNo)
                        {
                            if (CharacterScore[i] < CharacterScore[RankingNo])
                            {
                                CurrentRanking++;
                            }
                        }
                    }
                }
                while (RankingNotTaken[CurrentRanking])
                {
                    CurrentRanking++;
                }
                // The cap at 13 keeps the slot inside the 14 pause-list entries.
                if (CurrentRanking > 13)
                {
                    CurrentRanking = 13;
                }

                RankingNotTaken[CurrentRanking] = true;
                CharacterRanking[i] = CurrentRanking;

                CharactersImage[CurrentRanking].sprite = CharactersSprite[i];
                // From round 2 on, inactive characters are greyed out and active ones take the on
                // colour; in round 1 all take the on colour.
                if (SceneController.RoundNo > 1)
                {
                    if (!SceneController.CharacterObj[i].activeSelf)
                    {
                        CharactersImage[CurrentRanking].color = RankCharacterOffCol;
                    }
                    else
                    {
                        CharactersImage[CurrentRanking].color = RankCharacterOnCol;
                    }
                }
                else
                {
                    CharactersImage[CurrentRanking].color = RankCharacterOnCol;
                }
                CharacterRankingScoreText[CurrentRanking].text = CharacterScore[i].ToString();
            }
        }
    }
}
