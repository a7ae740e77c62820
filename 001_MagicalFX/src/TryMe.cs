/*
 * Rotates a promotion panel through numbered slots. TryMeNo is saved in PlayerPrefs under
 * "TryMeNo". TryMeNext moves it forward past slots whose flag is false in the current build's
 * array, then shows that slot's sprite. TryMeClicked opens a link chosen by the slot number and
 * the SceneController build flags, plays the slide clip and advances again. SceneController must
 * be assigned before Start, since Start, TryMeNext and TryMeClicked read its flags. TryMeNo
 * indexes the flag arrays and TryMeReplaceSprite directly, so they must agree with TryMeMax.
 */
using UnityEngine;
using UnityEngine.UI;

public class TryMe : MonoBehaviour
{
    /// <summary>
    /// TryMeObj is reactivated on every TryMeNext call, so the panel reappears even if it was
    /// hidden elsewhere.
    /// </summary>
    [Header("Try Me")]
    public GameObject TryMeObj;
    /// <summary>
    /// The methods below play clips by name from this component: TryMeSlideIn, TryMeSlideOut and
    /// TryMeSlideOutIn.
    /// </summary>
    public Animation TryMeAnimation;
    public Image TryMeSprite;
    /// <summary>
    /// Current slot, loaded from PlayerPrefs in Start. A missing key reads as 0, so a fresh run
    /// starts searching from slot 1.
    /// </summary>
    public int TryMeNo;
    /// <summary>
    /// Highest slot before wrapping back to 0. Start forces it to 15 only for AmazonUnderVersion;
    /// otherwise the inspector value is used.
    /// </summary>
    public int TryMeMax;
    /// <summary>
    /// Slot number TryMeNext steps over: once right after its first increment, and again on each
    /// pass of the Facebook and Mac loops.
    /// </summary>
    public int IsMeTryMe;
    /// <summary>
    /// One flag array per build; the index equals the slot number. The search loops in TryMeNext
    /// keep incrementing and only stop on a true entry.
    /// </summary>
    public bool[] AmazonKindleTryMe = new bool[30];
    public bool[] AmazonUnderTryMe = new bool[30];
    public bool[] AmazonAndroidTryMe = new bool[30];
    public bool[] MacTryMe = new bool[30];
    public bool[] FacebookTryMe = new bool[30];
    /// <summary>
    /// Sprite for each slot, indexed by the final TryMeNo that TryMeNext settles on.
    /// </summary>
    public Sprite[] TryMeReplaceSprite = new Sprite[30];
    public string LinkString = "https://promo.example";
    public SceneController SceneController;
    // Use this for initialization
    void Start()
    {
        // Resumes from the last saved slot rather than from the beginning.
        TryMeNo = PlayerPrefs.GetInt("TryMeNo");
        if (SceneController.AmazonUnderVersion)
        {
            // Set before TryMeNext runs, so the very first wrap already uses 15.
            TryMeMax = 15;
        }
       
        // Advancing at once means the first slot shown is the one after the saved value, not the
        // saved slot itself.
        TryMeNext();
    }

    public void OnEnable()
    {
        
    }

    /// <summary>
    /// Picks the next slot and sprite before the slide-in clip starts, so the panel enters showing
    /// the new image.
    /// </summary>
    public void TryMeSlideIn()
    {
        TryMeNext();
        TryMeAnimation.Play("TryMeSlideIn");
    }
    public void TryMeSlideOut()
    {
        TryMeAnimation.Play("TryMeSlideOut");
    }
    /// <summary>
    /// Example with KindleVersion only, TryMeMax 18 and TryMeNo 16, where AmazonKindleTryMe[17],
    /// [18] and [0] are false and [1] is true. The increment gives 17. The loop moves to 18, then
    /// to 19, which exceeds 18 and wraps to 0, then to 1, and stops there. Slot 1 is saved and its
    /// sprite is shown.
    /// </summary>
    public void TryMeNext()
    {
        
        TryMeObj.SetActive(true);
        // Always step past the current slot, so repeated calls never show the same slot twice in a
        // row unless a search loop wraps back to it.
        TryMeNo++;

        // In the Kindle branches, this is the only IsMeTryMe check; their loops can still land on
        // it if its flag is true.
        if(TryMeNo == IsMeTryMe)
        {
			TryMeNo++;
        }

        // Each build block is a separate if, not else-if. When several flags are set, each loop
        // runs in turn, and a later loop can move TryMeNo off a slot an earlier one accepted.
        if (SceneController.KindleVersion)
        {
            if (SceneController.AmazonUnderVersion)
            {
                // The wrap is checked after each increment, so the slot after TryMeMax is 0, and
                // slot 0 is then tested like any other.
                while (!AmazonUnderTryMe[TryMeNo])
                {
                    TryMeNo++;
                    if(TryMeNo > TryMeMax)
                    {
                        TryMeNo = 0;
                    }
                }
            }

            else
            {
                while (!AmazonKindleTryMe[TryMeNo])
                {
                    TryMeNo++;

                    if (TryMeNo > TryMeMax)
                    {
                        TryMeNo = 0;
                    }
                }
            }
        }
        // This loop and the Mac loop also step over IsMeTryMe after the wrap check. That extra
        // increment is only wrap-checked on the next pass or by the final check below.
        if (SceneController.FacebookVersion)
        {
            while (!FacebookTryMe[TryMeNo])
            {
                TryMeNo++;
                if (TryMeNo > TryMeMax)
                {
                    TryMeNo = 0;
                }
                if (TryMeNo == IsMeTryMe)
                {
                    TryMeNo++;
                }
            }

        }
        // Same search as the Facebook loop, but against MacTryMe.
        if (SceneController.MacVersion)
        {
            while (!MacTryMe[TryMeNo])
            {
                TryMeNo++;
                if (TryMeNo > TryMeMax)
                {
                    TryMeNo = 0;
                }
                if (TryMeNo == IsMeTryMe)
                {
                    TryMeNo++;
                }
            }
        }

        // The final wrap catches a value above TryMeMax left by a path with no loop. For example,
        // with no build flag set, the increment from TryMeMax lands here and resets to 0.
        if (TryMeNo > TryMeMax)
        {
            TryMeNo = 0;
        }
        // Saved straight away so the next launch resumes from this slot. Save writes to disk now
        // instead of waiting for the application to quit.
        PlayerPrefs.SetInt("TryMeNo", TryMeNo);
        PlayerPrefs.Save();

        // TryMeReplaceSprite needs an entry at every slot number TryMeNext can reach.
        TryMeSprite.sprite = TryMeReplaceSprite[TryMeNo];
    }
    /// <summary>
    /// Maps the current slot to a link for each build. A slot with no matching branch opens
    /// nothing, but the animation and advance at the end still run.
    /// </summary>
    public void TryMeClicked()
    {
        // Build blocks are independent ifs, so a SceneController with more than one build flag set
        // can open more than one link in one click.
        if (SceneController.MacVersion)
        {
    		// Mac links exist for slots 1, 2, 4, 5, 7, 8, 10, 11, 13, 16, 17 and 18; other slots
    		// fall through.
    		if(TryMeNo ==  1)
    		{
    			Application.OpenURL("https://itunes.apple.com/us/app/jurassic-free-fall-match-3/id970426069?mt=12");
    		}
    		if (TryMeNo == 2)
    		{
    			Application.OpenURL("https://itunes.apple.com/us/app/dinosaur-assassin/id969849865?mt=12");
    		}
    		if (TryMeNo == 4)
    		{
    			Application.OpenURL("https://itunes.apple.com/us/app/jurassic-dino-kids/id1183852321?mt=12");
    		}
    		if (TryMeNo == 5)
    		{
    			Application.OpenURL("https://itunes.apple.com/us/app/ice-age-hunter/id969809800?mt=12");
    		}
    		if (TryMeNo == 7)
    		{
    			Application.OpenURL("https://itunes.apple.com/us/app/dino-safari-2/id969810433?mt=12");
    		}
    		if (TryMeNo == 8)
    		{
    			Application.OpenURL("https://itunes.apple.com/us/app/safari-2-free/id969849912?mt=12");
    		}
    		if (TryMeNo == 10)
    		{
    			Application.OpenURL("https://itunes.apple.com/us/app/trophy-hunt/id969809817?mt=12");
    		}
    		if (TryMeNo == 11)
    		{
    			Application.OpenURL("https://itunes.apple.com/us/app/dinosaur-safari/id969849871?mt=12");
    		}
    		if (TryMeNo == 13)
    		{
    			Application.OpenURL("https://itunes.apple.com/us/app/4x4-safari/id969849908?mt=12");
    		}
    		if (TryMeNo == 16)
    		{
    			Application.OpenURL("https://itunes.apple.com/us/app/wizard-vs-zombie-free-fall/id1182445136?mt=12");
    		}
    		if (TryMeNo == 17)
    		{
    			Application.OpenURL("https://itunes.apple.com/us/app/assassin-vs-mummies-free-fall/id1182443175?mt=12");
    		}
            if (TryMeNo == 18)
            {
                Application.OpenURL("https://itunes.apple.com/us/app/frozen-dragon-gems/id1182443193?mt=12");
            }
        }
        // For slots 0, 2, 8, 11, 13 and 14, Universal builds choose between two link variants at
        // random. The remaining covered slots have one link, opened whichever branch was taken.
        if (SceneController.UniversalVersion)
        {
            // Random.Range with int arguments excludes the maximum, so this returns 1 or 2, and
            // each variant is picked about half the time.
            if (Random.Range(1, 3) == 2)
            {
                if (TryMeNo == 0)
                {
                   Application.OpenURL("https://itunes.apple.com/app/safari-slider-for-ipad-free/id616838707?mt=8");
                }
                if (TryMeNo == 2)
                {
                    Application.OpenURL("https://itunes.apple.com/app/dinosaur-assassin-for-ipad/id665733862?mt=8");
                }
                if (TryMeNo == 8)
                {
                    Application.OpenURL("https://itunes.apple.com/app/4x4-safari-2-for-ipad-free/id552798332?mt=8");
                }
                if (TryMeNo == 11)
                {
                    Application.OpenURL("https://itunes.apple.com/app/dinosaur-safari-for-ipad-free/id467607764?mt=8");
                }
                if (TryMeNo == 13)
                {
                    Application.OpenURL("https://itunes.apple.com/app/4x4-safari-for-ipad/id498796455?mt=8");
                }
                if (TryMeNo == 14)
                {
                    Application.OpenURL("https://itunes.apple.com/app/dinosaur-slider-for-ipad-free/id616885975?mt=8");
                }
            }
            else
            {
                if (TryMeNo == 0)
                {
                    Application.OpenURL("https://itunes.apple.com/app/safari-slider-free/id458801724?mt=8");
                }
                if (TryMeNo == 2)
                {
                    Application.OpenURL("https://itunes.apple.com/app/dinosaur-assassin/id665733177?mt=8");
                }
                if (TryMeNo == 8)
                {
                    Application.OpenURL("https://itunes.apple.com/app/4x4-safari-2-free/id552798188?mt=8");
                }
                if (TryMeNo == 11)
                {
                    Application.OpenURL("https://itunes.apple.com/app/dinosaur-safari-free/id458239646?mt=8");
                }
                if (TryMeNo == 13)
                {
                    Application.OpenURL("https://itunes.apple.com/app/4x4-safari/id398259537?mt=8");
                }
                if (TryMeNo == 14)
                {
                    Application.OpenURL("https://itunes.apple.com/app/dinosaur-slider/id455969908?mt=8");
                }
            }
            // This common slot list runs after the random branch, so it applies to both variants.
            if (TryMeNo == 1)
            {
                Application.OpenURL("https://itunes.apple.com/app/jurassic-free-fall/id924169929?mt=8");
            }
            if (TryMeNo == 3)
            {
                Application.OpenURL("https://itunes.apple.com/app/zombie-fortress/id950709484?mt=8");
            }
            if (TryMeNo == 4)
            {
                Application.OpenURL("https://itunes.apple.com/app/jurassic-dino-kids/id1141725321?mt=8");
            }
            if (TryMeNo == 5)
            {
                Application.OpenURL("https://itunes.apple.com/app/ice-age-hunter/id765749606?mt=8");
            }
            if (TryMeNo == 6)
            {
                Application.OpenURL("https://itunes.apple.com/app/zombe-fortress-dino/id950709912?mt=8");
            }
            if (TryMeNo == 7)
            {
                Application.OpenURL("https://itunes.apple.com/app/dino-safari-2/id765834179?mt=8");
            }
            if (TryMeNo == 9)
            {
                Application.OpenURL("https://itunes.apple.com/app/zombie-fortress-ice-age/id950715245?mt=8");
            }
            if (TryMeNo == 10)
            {
                Application.OpenURL("https://itunes.apple.com/app/trophy-hunt-free/id765813973?mt=8");
            }
            if (TryMeNo == 12)
            {
                Application.OpenURL("https://itunes.apple.com/app/zombie-fortress-safari/id950715482?mt=8");
            }
            if (TryMeNo == 15)
            {
                Application.OpenURL("https://itunes.apple.com/app/zombie-fortress-trophy/id950715570?mt=8");
            }
        if (TryMeNo == 16)
        {
            Application.OpenURL("https://itunes.apple.com/app/wizard-vs-zombie-free-fall/id1042608911?mt=8");
        }
            if (TryMeNo == 17)
            {
                Application.OpenURL("https://itunes.apple.com/app/assassin-vs-mummies-free-fall/id1054136192?mt=8");
            }
        }
        
         // Android builds use one of three link sets: AmazonUnderVersion first, then
         // KindleVersion, and otherwise the last set.
         if (SceneController.AndroidVersion)
        {
                if (SceneController.AmazonUnderVersion || SceneController.KindleVersion)
                {
                // If both flags are set, AmazonUnderVersion wins, because the Kindle branch is an
                // else-if.
                if (SceneController.AmazonUnderVersion)
                {
                    if (TryMeNo == 2)
                    {
                        Application.OpenURL("amzn://apps/android?p=com.cds.dinosaurassassinprokindle.underground");
                    }
                    if (TryMeNo == 3)
                    {
                        Application.OpenURL("amzn://apps/android?p=com.cds.zombiefortressproamazon.underground");
                    }
                    if (TryMeNo == 5)
                    {
                        Application.OpenURL("amzn://apps/android?p=com.am.iceagehunterprokindle.underground");
                    }
                    if (TryMeNo == 6)
                    {
                        Application.OpenURL("amzn://apps/android?p=com.cds.zombiedinoproamazon.underground");
                    }
                    if (TryMeNo == 7)
                    {
                        Application.OpenURL("amzn://apps/android?p=com.am.dinosafari2proamazon.underground");
                    }
                    if (TryMeNo == 8)
                    {
                        Application.OpenURL("amzn://apps/android?p=com.am.safari2prokindle.underground");
                    }
                    if (TryMeNo == 9)
                    {
                        Application.OpenURL("amzn://apps/android?p=com.cds.zombieiceagiproamazon.underground");
                    }
                    if (TryMeNo == 10)
                    {
                        Application.OpenURL("amzn://apps/android?p=com.am.trophyhuntprokindle.underground");
                    }
                    if (TryMeNo == 11)
                    {
                        Application.OpenURL("amzn://apps/android?p=com.cds.dinosaursafariprokindle.underground");
                    }
                    if (TryMeNo == 12)
                    {
                        Application.OpenURL("amzn://apps/android?p=com.cds.zombiesafariproamazon.underground");
                    }
                    if (TryMeNo == 13)
                    {
                        Application.OpenURL("amzn://apps/android?p=com.cds.safari4x4prokindle.underground");
                    }
                    if (TryMeNo == 15)
                    {
                        Application.OpenURL("amzn://apps/android?p=com.cds.zombietrophyproamazon.underground");
                    }
                }

                else if (SceneController.KindleVersion)
                {
                    // The Kindle set covers slots 1 to 18 except 4 and 14.
                    if (TryMeNo == 1)
                    {
                        Application.OpenURL("amzn://apps/android?p=com.hunt2kgames.jurassicfreefallkindle");
                    }
                    if (TryMeNo == 2)
                    {
                        Application.OpenURL("amzn://apps/android?p=com.am.dinosaurassassinfreekindle");
                    }
                    if (TryMeNo == 3)
                    {
                        Application.OpenURL("amzn://apps/android?p=com.cds.zombiefortresskindle");
                    }
                    if (TryMeNo == 5)
                    {
                        Application.OpenURL("amzn://apps/android?p=com.am.iceagehunterkindle");
                    }
                    if (TryMeNo == 6)
                    {
                        Application.OpenURL("amzn://apps/android?p=com.cds.zombiefortressdinokindle");
                    }
                    if (TryMeNo == 7)
                    {
                        Application.OpenURL("amzn://apps/android?p=com.am.dinosafari2amazon");
                    }
                    if (TryMeNo == 8)
                    {
                        Application.OpenURL("amzn://apps/android?p=com.am.safari2kindle");
                    }
                    if (TryMeNo == 9)
                    {
                        Application.OpenURL("amzn://apps/android?p=com.cds.zombiefortressIcekindle");
                    }
                    if (TryMeNo == 10)
                    {
                        Application.OpenURL("amzn://apps/android?p=com.am.trophyhuntkindle");
                    }
                    if (TryMeNo == 11)
                    {
                        Application.OpenURL("amzn://apps/android?p=com.cds.dinosaursafarikindle");
                    }
                    if (TryMeNo == 12)
                    {
                        Application.OpenURL("amzn://apps/android?p=com.cds.zombiefortresssafarikindle");
                    }
                    if (TryMeNo == 13)
                    {
                        Application.OpenURL("amzn://apps/android?p=com.cds.safari4x4kindle");
                    }
                    if (TryMeNo == 15)
                    {
                        Application.OpenURL("amzn://apps/android?p=com.cds.zombiefortresstrophykindle");
                    }
                    if (TryMeNo == 16)
                    {
                        Application.OpenURL("amzn://apps/android?p=com.prinorex.wizardzombiefreefall");
                    }
                    if (TryMeNo == 17)
                    {
                        Application.OpenURL("amzn://apps/android?p=com.prinorex.assvsmummiefreefallKindle");
                    }
                    if (TryMeNo == 18)
                    {
                        Application.OpenURL("amzn://apps/android?p=com.prinorex.frozendragongems");
                    }
                }
            }
            else
                {
                // This set has a link for every slot from 0 through 18.
                if (TryMeNo == 0)
                {
                    Application.OpenURL("market://details?id=com.bravetia.androidsafarisliderfree");
                }
                if (TryMeNo == 1)
                {
                    Application.OpenURL("market://details?id=com.hunt2kgames.jurassicfreefall");
                }
                if (TryMeNo == 2)
                {
                    Application.OpenURL("market://details?id=com.bravetia.dinosaurassassinfree");
                }
                if (TryMeNo == 3)
                {
                    Application.OpenURL("market://details?id=com.cds.andoridzombiefortressfree");
                }
                if (TryMeNo == 4)
                {
                    Application.OpenURL("market://details?id=com.prinorex.jurassicdinokids");
                }
                if (TryMeNo == 5)
                {
                    Application.OpenURL("market://details?id=com.cds.iceagehunter");
                }
                if (TryMeNo == 6)
                {
                    Application.OpenURL("market://details?id=com.cds.zombiefortressdinofree");
                }
                if (TryMeNo == 7)
                {
                    Application.OpenURL("market://details?id=com.cds.dinosafari2");
                }
                if (TryMeNo == 8)
                {
                    Application.OpenURL("market://details?id=com.bravetia.safari2androidfree");
                }
                if (TryMeNo == 9)
                {
                    Application.OpenURL("market://details?id=com.cds.andoridzombieiceagefree");
                }
                if (TryMeNo == 10)
                {
                    Application.OpenURL("market://details?id=com.trophyhunt");
                }
                if (TryMeNo == 11)
                {
                    Application.OpenURL("market://details?id=com.bravetia.dinosaursafarifree");
                }
                if (TryMeNo == 12)
                {
                    Application.OpenURL("market://details?id=com.cds.andoridzombiesafarifree");
                }
                if (TryMeNo == 13)
                {
                    Application.OpenURL("market://details?id=com.bravetia.jeepsafarifree");
                }
                if (TryMeNo == 14)
                {
                    Application.OpenURL("market://details?id=com.bravetia.dinosliderandroidfree");
                }
                if (TryMeNo == 15)
                {
                    Application.OpenURL("market://details?id=com.cds.andoridzombietrophyfree");
                }
                if (TryMeNo == 16)
                {
                    Application.OpenURL("market://details?id=com.prinorex.wizardzombiefreefall");
                }
                if (TryMeNo == 17)
                {
                    Application.OpenURL("market://details?id=com.prinorex.AssvMumfreefall");
                }
                if (TryMeNo == 18)
                {
                    Application.OpenURL("market://details?id=com.prinorex.frozendragongems");
                }
            }

        }
        // Facebook links use the same slot numbers as the Mac list above.
        if (SceneController.FacebookVersion)
        {
            if (SceneController.FacebookWebGLVersion)
            {

            }
            else
            {
                if (TryMeNo == 1)
                {
                    Application.OpenURL("https://www.facebook.com/games/jurassicfreefall");
                }
                if (TryMeNo == 2)
                {
                    Application.OpenURL("https://www.facebook.com/games/dinosaurassassin");
                }
                if (TryMeNo == 4)
                {
                    Application.OpenURL("https://www.facebook.com/games/jurassidinokids");
                }
                if (TryMeNo == 5)
                {
                    Application.OpenURL("https://www.facebook.com/games/iceagehunter");
                }
                if (TryMeNo == 7)
                {
                    Application.OpenURL("https://www.facebook.com/games/dinosafaritwo");
                }
                if (TryMeNo == 8)
                {
                    Application.OpenURL("https://www.facebook.com/games/safaritwo");
                }
                if (TryMeNo == 10)
                {
                    Application.OpenURL("https://www.facebook.com/games/trophy_hunt");
                }
                if (TryMeNo == 11)
                {
                    Application.OpenURL("https://www.facebook.com/games/dinosaursafari");
                }
                if (TryMeNo == 13)
                {
                    Application.OpenURL("https://www.facebook.com/games/fourbyfoursafari");
                }
                if (TryMeNo == 16)
                {
                    Application.OpenURL("https://www.facebook.com/games/wizvszombiefreefall");
                }
                if (TryMeNo == 17)
                {
                    Application.OpenURL("https://www.facebook.com/games/assassinvsmummies");
                }
                if (TryMeNo == 18)
                {
                    Application.OpenURL("https://www.facebook.com/games/frozendragongems");
                }
            }
        }

        // After any click, the combined clip plays and the panel advances, so a different slot is
        // shown whether or not a link was opened.
        TryMeAnimation.Play("TryMeSlideOutIn");
        TryMeNext();
    }

}
