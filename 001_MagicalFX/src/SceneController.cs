using UnityEngine;

/// <summary>
/// The scene's hub, tagged "SceneController": which edition and platform this build is, the shared
/// game state the other scripts read (pause, book, spawns, characters), saved prefs, music, and
/// the answers of the store and the video ads.
/// </summary>
public class SceneController : MonoBehaviour {

	[Header("Edition")]
	public bool LittleMonsters;
	public bool LittleDragons;
	public bool JurassicDinoKids;
	public bool JurassicBlockWorld;
	public bool FreeVersion;
	public bool AllUnlockedVersion;

	[Header("Platform")]
	public bool AndroidVersion;
	public bool KindleVersion;
	public bool AmazonUnderVersion;
	public bool UniversalVersion;
	public bool MacVersion;
	public bool FacebookVersion;
	public bool FacebookWebGLVersion;
	public bool Win10PCVersion;
	public bool Win10MobileVersion;
	public bool Win10TabletVersion;
	public bool TVVersion;
	public bool AmazonTVVersion;
	public bool AndroidTVVersion;
	public bool IOSTVVersion;

	[Header("Game State")]
	public bool Pause;
	public bool BookIn;
	public bool DinoLayDown;
	public bool HavePlayedBefore;
	public bool MusicOn = true;
	public bool VideoIsAvailable;
	public int AnimalControlNo;
	public int LittleMonsterPlayableNo = -1;
	public int RankingNeededNo = 3;
	public int RoundNo;
	public int RewardNo;
	bool PausedBeforeVideo;

	[Header("Spawns")]
	public Transform[] Spawns;
	public bool[] SpawnTaken;

	[Header("Scene Objects")]
	public GameObject[] CharacterObj;
	public Sprite[] StatusSprite;
	public AudioSource MusicTheme;
	public GameObject OptionsObj;
	public GameObject GameObj;
	public GameObject MenuObj;

	[Header("Outside Scripts")]
	public Menu Menu;
	public CTF CTF;
	public AnimationStates[] AnimationStates;

	/// <summary>
	/// Restores what SaveAllPrefs saved, and the unlocks the store saved: "AllUnlockedVersion" makes
	/// every animal playable, "UnlockedItem"+N only animal N.
	/// </summary>
	void Awake () {
		MusicOn = PlayerPrefs.GetInt("MusicOn", MusicOn ? 1 : 0) > 0;
		HavePlayedBefore = PlayerPrefs.GetInt("HavePlayedBefore", HavePlayedBefore ? 1 : 0) > 0;
		if(PlayerPrefs.GetInt("AllUnlockedVersion") > 0) {
			AllUnlockedVersion = true;
		}
		for(int i = 0; i < AnimationStates.Length; i++) {
			if(AllUnlockedVersion || PlayerPrefs.GetInt("UnlockedItem" + i.ToString("f0")) > 0) {
				AnimationStates[i].IsPlayable = true;
			}
		}
	}

	void Start () {
		if(MusicOn) {
			MusicTheme.Play();
		}
	}

	public void SaveAllPrefs () {
		PlayerPrefs.SetInt("MusicOn", MusicOn ? 1 : 0);
		PlayerPrefs.SetInt("HavePlayedBefore", HavePlayedBefore ? 1 : 0);
		PlayerPrefs.Save();
	}

	public void MusicPlay () {
		MusicOn = true;
		MusicTheme.volume = 1f;
		MusicTheme.Play();
	}

	public void MusicStop () {
		MusicOn = false;
		MusicTheme.Stop();
	}

	public void OptionsClicked () {
		OptionsObj.SetActive(true);
	}

	public void BuyMeShow (int No) {
		Menu.BuyCharacter(No);
	}

	/// <summary>
	/// Picks the reward a watched video gives the controlled animal: its lowest vital (0 health,
	/// 1 food, 2 water, 3 energy).
	/// </summary>
	public void RewardsChoose () {
		AnimationStates Animal = AnimationStates[AnimalControlNo];
		int[] Vitals = { Animal.Health, Animal.Food, Animal.Water, Animal.Energy };
		RewardNo = 0;
		for(int i = 1; i < 4; i++) {
			if(Vitals[i] < Vitals[RewardNo]) {
				RewardNo = i;
			}
		}
	}

	/// <summary>
	/// An ad is playing: the game pauses and stays silent until VideoSucuess or VideoFailed.
	/// </summary>
	public void PauseVideoListener () {
		PausedBeforeVideo = Pause;
		Pause = true;
	}

	public void VideoFailed () {
		ResumeAfterVideo();
	}

	void ResumeAfterVideo () {
		Pause = PausedBeforeVideo;
		if(MusicOn) {
			MusicPlay();
		}
	}

	/// <summary>
	/// Resumes the game and grants the reward: the character the menu's video screen chose is saved
	/// unlocked, otherwise the controlled animal's chosen vital is refilled to 100.
	/// </summary>
	public void VideoSucuess () {
		ResumeAfterVideo();
		if(LittleMonsterPlayableNo >= 0) {
			PlayerPrefs.SetInt("UnlockedItem" + LittleMonsterPlayableNo.ToString("f0"), 1);
			PlayerPrefs.Save();
			LittleMonsterPlayableNo = -1;
			Menu.UnlockCharacters();
			return;
		}
		AnimationStates Animal = AnimationStates[AnimalControlNo];
		if(RewardNo == 0) { Animal.Health = 100; Animal.UpdateHeaththStatus(); }
		if(RewardNo == 1) { Animal.Food = 100; Animal.UpdateFoodStatus(); }
		if(RewardNo == 2) { Animal.Water = 100; Animal.UpdateWaterStatus(); }
		if(RewardNo == 3) { Animal.Energy = 100; Animal.UpdateEnergyStatus(); }
	}

	public void SuccessfullPurchaseItem (int No) {
		if(No < AnimationStates.Length) {
			AnimationStates[No].IsPlayable = true;
		}
		if(LittleMonsters) {
			Menu.UnlockCharacters();
		}
	}

	public void AllUnlockedPurchaseItem () {
		AllUnlockedVersion = true;
		for(int i = 0; i < AnimationStates.Length; i++) {
			AnimationStates[i].IsPlayable = true;
		}
		if(LittleMonsters) {
			Menu.UnlockCharacters();
		}
	}

	public void FailedPurchaseItem () {
		Menu.IAPStatusText.text = "IAP Failed";
	}

	/// <summary>
	/// Marks character No as the player on the round's radar, every other character as not.
	/// </summary>
	public void LittleMonsterRadar (int No) {
		for(int i = 0; i < CTF.Character_FX_3DRadar_RID.Length; i++) {
			CTF.Character_FX_3DRadar_RID[i].IsPlayer = i == No;
		}
	}

	public void LittleMonsterBegin () {
		RoundNo++;
		Pause = false;
	}
}
