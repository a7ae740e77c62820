/*
 * Drives the character-select menu. On enable it shows the video-advert markers if either ad
 * network reports a video, reads each character's unlock flag and the saved match length from
 * PlayerPrefs, and lays out play or buy buttons for slots 0 to 14. Button callbacks open the buy
 * or watch-video panels by playing Timeline assets on their PlayableDirectors, and pass purchases
 * to OurStoreKitEventListener. PlayMe starts a match by giving control of one AnimalAI to the
 * player and switching SceneController from menu to game. ChangeTime stores the chosen length in
 * TimeCountDown and PlayerPrefs, and Update keeps polling for an ad to become available.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Playables;
using UnityEngine.Timeline;

public class Menu : MonoBehaviour {

    public GameObject ChooseCharacterObj;
    public GameObject BuyCharacterObj;                                      // For this Screen
    public GameObject WatchVideoObj;                                        // For this Screen
    /// <summary>
    /// Entries are only ever set to true in this class, so a slot unlocked earlier in the session
    /// stays unlocked even if its saved flag later reads zero.
    /// </summary>
    public bool[] CharacterUnlocked;                                 // Which Characters
    public GameObject[] CharacterPlayMeButtonObj;
    public GameObject[] CharacterBuyMeButtonObj;
    public GameObject[] CharacterImageBackButtonObj;
    public Camera MenuCamera;

    public PlayableDirector ChooseCharacterDir;
    public TimelineAsset BeginChooseCharacterTA;
    public TimelineAsset EndChooseCharacterTA;

    public PlayableDirector BuyCharacterDir;
    public TimelineAsset BeginBuyCharacterTA;
    public TimelineAsset EndBuyCharacterTA;

    public PlayableDirector WatchVideoDir;
    public TimelineAsset BeginWatchVideoTA;
    public Image VideoCharactersImage;
    public GameObject CauldrenTextObj;
    public GameObject EyesAdvertObj;
    public GameObject[] VideoEyesObj;
    public GameObject FacebookShareObj;
    public GameObject DesktopExitObj;



    public int GameTime;                                             // Which Time 5, 8, 15, 20
    public Text GameTimetext;
    public Image GameTime5MinsImage;
    public Image GameTime8MinsImage;
    public Image GameTime15MinsImage;
    public Image GameTime20MinsImage;
    public Color GameTimeOnCol;
    public Color GameTimeOffCol;
    public Text FBStatusText;
    public Text IAPStatusText;


    /// <summary>
    /// Frame counter for Update's ad poll; OnEnable seeds it at 20, so the first check comes after
    /// 56 frames instead of 76.
    /// </summary>
    public int Count;
    /// <summary>
    /// Slot chosen in BuyCharacter and read by PurchaseOneCharacter, so BuyCharacter must run
    /// first.
    /// </summary>
    public int BuyNo;
    public int VideoCharacterNo;                                              // Which Character 

    public Image GameCharactersImage;
    public Image CharactersImage;
    /// <summary>
    /// Indexed by the character number No in BuyCharacter, WatchVideoCharacter and PlayMe.
    /// </summary>
    public Sprite[] CharactersSprite = new Sprite[16];

    public AnimalAI[] AnimalAI;
    public OurStoreKitEventListener OurStoreKitEventListener;
    public SceneController SceneController;
    public TimeCountDown TimeCountDown;
    public CTF CTF;
    public GameADCAdManager GameADCAdManager;

    public ChartboostManager ChartboostManager;

    private void Update()
    {
        // Checks only GameADCAdManager, every 76th frame; it can switch the ad markers on but
        // never off, so they stay shown until the next OnEnable hides them.
        Count++;
        if (Count > 75)
        {
            Count = 0;
            if (GameADCAdManager.VideoAvailable == true)
            {
                for (int i = 0; i < 15; i++)
                {
                    VideoEyesObj[i].SetActive(true);
                }
                EyesAdvertObj.SetActive(true);
                CauldrenTextObj.SetActive(true);
            }
        }
    }

    void OnEnable()
    {
        Count = 20;

        // VideoAvailableCheck runs before RewardedVideoAvailable is read below.
        ChartboostManager.VideoAvailableCheck();

        // Markers are hidden first and reshown only if either network has a video, so a visible
        // state left from the last enable is cleared.
        for (int i = 0; i < 15; i++)
        {
            VideoEyesObj[i].SetActive(false);
        }
        EyesAdvertObj.SetActive(false);
        CauldrenTextObj.SetActive(false);
        if (ChartboostManager.RewardedVideoAvailable == true || GameADCAdManager.VideoAvailable == true)
        {
            for (int i = 0; i < 15; i++)
            {
                VideoEyesObj[i].SetActive(true);
            }
            EyesAdvertObj.SetActive(true);
            CauldrenTextObj.SetActive(true);
        }

        // Each slot is reset to the locked look (back image on, both buttons off) before deciding;
        // slot 3, for example, reads key "UnlockedItem3" and counts as unlocked if that is
        // positive or the all-unlocked version is set.
        for (int i = 0; i < 15; i++)
        {
            CharacterPlayMeButtonObj[i].SetActive(false);
            CharacterBuyMeButtonObj[i].SetActive(false);
            CharacterImageBackButtonObj[i].SetActive(true);

            string VariableName = "UnlockedItem" + i.ToString("f0");
            int VariValu = PlayerPrefs.GetInt(VariableName);
            if (VariValu > 0 || SceneController.AllUnlockedVersion == true)
            {
                CharacterUnlocked[i] = true;
            }
        }
        // GetInt returns 0 for a missing key, so a first run falls back to 5 minutes.
        int VariGameTime = PlayerPrefs.GetInt("GameTime");
        if (VariGameTime == 0)
        {
            VariGameTime = 5;
        }
        ChangeTime(VariGameTime);

        // Slots 2 and 9 are playable regardless of saved flags.
        CharacterUnlocked[2] = true;
        CharacterUnlocked[9] = true;


        // Unlocked slots show Play and hide the back image; locked ones show Buy, keeping the back
        // image from the reset above.
        for (int i = 0; i < 15; i++)
        {
            if (CharacterUnlocked[i] == true)
            {
                CharacterPlayMeButtonObj[i].SetActive(true);
                CharacterImageBackButtonObj[i].SetActive(false);
            }
            else
            {
                CharacterBuyMeButtonObj[i].SetActive(true);
            }
        }
        // Both directors are put back on their opening timelines before the choose screen plays.
        ChooseCharacterDir.playableAsset = BeginChooseCharacterTA;
        BuyCharacterDir.playableAsset = BeginBuyCharacterTA;
        PlayBeginChooseCharacter();
    }

    /// <summary>
    /// Repeats OnEnable's unlock scan and button layout without touching ads, the timer or
    /// timelines, so the grid can be refreshed on its own.
    /// </summary>
    public void UnlockCharacters()
    {
        for (int i = 0; i < 15; i++)
        {
            CharacterPlayMeButtonObj[i].SetActive(false);
            CharacterBuyMeButtonObj[i].SetActive(false);
            CharacterImageBackButtonObj[i].SetActive(true);

            string VariableName = "UnlockedItem" + i.ToString("f0");
            int VariValu = PlayerPrefs.GetInt(VariableName);
            if (VariValu > 0 || SceneController.AllUnlockedVersion == true)
            {
                CharacterUnlocked[i] = true;
            }
        }
        CharacterUnlocked[2] = true;
        CharacterUnlocked[9] = true;


        for (int i = 0; i < 15; i++)
        {
            if (CharacterUnlocked[i] == true)
            {
                CharacterPlayMeButtonObj[i].SetActive(true);
                CharacterImageBackButtonObj[i].SetActive(false);
            }
            else
            {
                CharacterBuyMeButtonObj[i].SetActive(true);
            }
        }
    }

    public void PlayBeginChooseCharacter()
    {
        ChooseCharacterObj.SetActive(true);
        ChooseCharacterDir.playableAsset = BeginChooseCharacterTA;
        ChooseCharacterDir.Play(BeginChooseCharacterTA);
    }

    public void PlayEndChooseCharacter()
    {
        ChooseCharacterDir.playableAsset = EndChooseCharacterTA;
        ChooseCharacterDir.Play(EndChooseCharacterTA);
    }

    /// <summary>
    /// Records the slot for PurchaseOneCharacter and shows its sprite before opening the buy panel;
    /// No must be a valid CharactersSprite index.
    /// </summary>
    public void BuyCharacter(int No)
    {
        BuyNo = No;
        CharactersImage.sprite = CharactersSprite[No];
        PlayBeginBuyCharacter();
    }

    public void PlayBeginBuyCharacter()
    {
        BuyCharacterObj.SetActive(true);
        BuyCharacterDir.playableAsset = BeginBuyCharacterTA;
        BuyCharacterDir.Play(BeginBuyCharacterTA);
    }

    public void PlayEndBuyCharacter()
    {
        BuyCharacterDir.playableAsset = EndBuyCharacterTA;
        BuyCharacterDir.Play(EndBuyCharacterTA);
    }

    /// <summary>
    /// Stores No both here and in SceneController.LittleMonsterPlayableNo before opening the
    /// watch-video panel.
    /// </summary>
    public void WatchVideoCharacter(int No)
    {
        VideoCharacterNo = No;
        SceneController.LittleMonsterPlayableNo = No;
        VideoCharactersImage.sprite = CharactersSprite[No];
        PlayBeginWatchVideo();
    }

    public void PlayBeginWatchVideo()
    {
        WatchVideoObj.SetActive(true);
        WatchVideoDir.playableAsset = BeginWatchVideoTA;
        WatchVideoDir.Play(BeginWatchVideoTA);
    }

    public void PlayEndWatchVideo()
    {
        WatchVideoDir.playableAsset = EndBuyCharacterTA;
        WatchVideoDir.Play(EndBuyCharacterTA);
    }


    public void PlayVideo()
    {
        GameADCAdManager.PlayVideoAd();
    }




    public void PurchaseOneCharacter()
    {
        // Item id is the slot number from BuyNo; PurchaseAllCharacters sends id 15 instead.
        OurStoreKitEventListener.PurchaseItem(BuyNo);
    }

    public void PurchaseAllCharacters()
    {
        OurStoreKitEventListener.PurchaseItem(15);
    }


    /// <summary>
    /// Control is cleared on AnimalAI entries 0 to 14 before being granted to No, so among them
    /// only No ends up controllable; radar, CTF and the scene switch then follow that character.
    /// </summary>
    public void PlayMe(int No)
    {

        GameCharactersImage.sprite = CharactersSprite[No];
        PlayEndChooseCharacter();
        for (int i = 0; i < 15; i++)
        {
            AnimalAI[i].Controllable(false);
        }
        AnimalAI[No].Controllable(true);
        SceneController.LittleMonsterRadar(No);

        CTF.CharacterControlableNo = No;
        CTF.RankingUpdate();
        // The game object is enabled and the menu disabled before LittleMonsterBegin is called.
        SceneController.GameObj.SetActive(true);
        SceneController.MenuObj.SetActive(false);
        SceneController.LittleMonsterBegin();

    }
    /// <summary>
    /// Turns all four time buttons off, then lights the one matching No and sets the countdown to
    /// No minutes and zero seconds; ChangeTime(8), for example, shows "8:00" and sets minutes to 8.
    /// For any other value every button stays off and the text and minutes keep their old values,
    /// while seconds is still zeroed and the value is saved.
    /// </summary>
    public void ChangeTime(int No)
    {
        GameTime = No;
        GameTime5MinsImage.color = GameTimeOffCol;
        GameTime8MinsImage.color = GameTimeOffCol;
        GameTime15MinsImage.color = GameTimeOffCol;
        GameTime20MinsImage.color = GameTimeOffCol;
        TimeCountDown.seconds = 0f;
        if (No == 5)
        {
            GameTime5MinsImage.color = GameTimeOnCol;
            GameTimetext.text = "5:00";
            TimeCountDown.minutes = 5;
        }
        if (No == 8)
        {
            GameTime8MinsImage.color = GameTimeOnCol;
            GameTimetext.text = "8:00";
            TimeCountDown.minutes = 8;
        }
        if (No == 15)
        {
            GameTime15MinsImage.color = GameTimeOnCol;
            GameTimetext.text = "15:00";
            TimeCountDown.minutes = 15;
        }
        if (No == 20)
        {
            GameTime20MinsImage.color = GameTimeOnCol;
            GameTimetext.text = "20:00";
            TimeCountDown.minutes = 20;
        }

        // Timer audio is stopped and the choice saved, so OnEnable restores it next time.
        TimeCountDown.TimerAudio.Stop();
        PlayerPrefs.SetInt("GameTime", No);
    }

}
