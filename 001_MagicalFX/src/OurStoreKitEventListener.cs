/*
 * Sells and records non-consumable in-app purchases through Unity IAP for whichever game and
 * platform the SceneController flags select. InitializePurchasing registers 16 product ids from
 * the matching inspector array and hands this listener to UnityPurchasing. Once OnInitialized
 * stores the controller and extensions, PurchaseItem maps a menu index to an id and BuyIAP starts
 * the store purchase. The store answers through ProcessPurchase or OnPurchaseFailed.
 * ProcessPurchase turns the product id into an item number or an all-unlock, writes PlayerPrefs
 * unlock keys and notifies SceneController. PurchaseInProgress is raised when a purchase starts
 * and lowered by either answer.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using Object = System.Object;
using UnityEngine.UI;
using System.Security.Cryptography;

public class OurStoreKitEventListener : MonoBehaviour, IStoreListener
{
      /// <summary>
      /// Item number of the last processed purchase; ProcessPurchase resets it to 55 before
      /// comparing ids and then overwrites it when an id matches.
      /// </summary>
      public int PurchaseItemNo;

      /// <summary>
      /// True from just before InitiatePurchase until the store answers through ProcessPurchase or
      /// OnPurchaseFailed.
      /// </summary>
      public bool PurchaseInProgress;
  

  /// <summary>
  /// Product id arrays filled in the inspector, one per game; InitializePurchasing reads indices 0
  /// to 15 of each array it uses, so every used array needs at least 16 entries.
  /// </summary>
  [Header("Universal")]
    public string[] LittleMonstersIAP;
    public string[] LittleDragonsIAP;
    public string[] JurassicDinoKidsIAP;
    public string[] JurassicBlockWorldIAP;
  /// <summary>
  /// Mac builds read these arrays instead of the Universal ones whenever SceneController.MacVersion
  /// is set, both when registering products and when buying.
  /// </summary>
  [Header("MAC")]
  public string[] LittleMonstersMacIAP;
    public string[] LittleDragonsMacIAP;
    public string[] JurassicDinoKidsMacIAP;
    public string[] JurassicBlockWorldMacIAP;
    [Header("TV")]
    public string[] JurassicDinoKidsTVIAP;
 
    [Header("Outside Scripts")]
    public SceneController SceneController;

    /// <summary>
    /// Static, so the store connection outlives this component: a later instance's Start sees a
    /// non-null controller and skips initialization. OnInitialized is the only place either field
    /// is set.
    /// </summary>
    private static IStoreController controller;
    private static IExtensionProvider extensions;
     
    void Start()
    {
        if (controller == null)
        {
            InitializePurchasing();
        }
    }

    private bool IsInitialized()
    {
        return controller != null && extensions != null;
    }

    public void OnInitialized(IStoreController StoreController, IExtensionProvider StoreExtensions)
    {
        controller = StoreController;
        extensions = StoreExtensions;
    }

    public void OnInitializeFailed(InitializationFailureReason error)
    {
     
    }

    #region BUYING
    /// <summary>
    /// Does nothing before initialization or when the store reports the id as unknown or not
    /// purchasable. Otherwise the flag is raised before InitiatePurchase, and the result arrives
    /// later through ProcessPurchase or OnPurchaseFailed.
    /// </summary>
    public void BuyIAP(string productId)
    {
        if (IsInitialized())
        {
            Product product = controller.products.WithID(productId);
            if (product != null && product.availableToPurchase)
            {
              PurchaseInProgress = true;
              controller.InitiatePurchase(productId);
            }
        }
    }

    public void RestorePurchases()
    {
        if (!IsInitialized())
        {
            return;
        }

        // Restore is attempted only on iPhone, macOS and tvOS players. Restored non-consumables
        // come back through ProcessPurchase like new purchases, so they rewrite the same unlock
        // keys.
        if (Application.platform == RuntimePlatform.IPhonePlayer ||
            Application.platform == RuntimePlatform.OSXPlayer ||
            Application.platform == RuntimePlatform.tvOS)
        {
            IAppleExtensions apple = extensions.GetExtension<IAppleExtensions>();
            apple.RestoreTransactions(delegate(bool result)
            {

            });
        }
    }

    /// <summary>
    /// Ids are matched as exact strings, and only under the LittleMonsters and JurassicDinoKids
    /// flags. Example: on a non-Mac LittleMonsters build, id littlemonsters.frankie sets
    /// PurchaseItemNo to 4, which later writes key UnlockedItem4.
    /// </summary>
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
    {
        bool Ok = true;
        bool IsAllUnlocked = false;

        // 55 stays in place when none of the id comparisons below match.
        PurchaseItemNo = 55;

         // Cleared before any branching, so every delivered purchase ends the in-progress state
         // whatever its id.
         PurchaseInProgress = false;

    if (Ok)
        {

      // Mac ids carry a .mac suffix and other platforms use the bare ids. No id here maps to item
      // numbers 2 or 9.
      if (SceneController.LittleMonsters)
      {
        if (SceneController.MacVersion)
        { 
          if (e.purchasedProduct.definition.id == "littlemonsters.all.unlock.mac") { IsAllUnlocked = true; }
          if (e.purchasedProduct.definition.id == "littlemonsters.witch.mac") { PurchaseItemNo = 0; }
          if (e.purchasedProduct.definition.id == "littlemonsters.vampirette.mac") { PurchaseItemNo = 1; }
          if (e.purchasedProduct.definition.id == "littlemonsters.bones.mac") { PurchaseItemNo = 3; }
          if (e.purchasedProduct.definition.id == "littlemonsters.frankie.mac") { PurchaseItemNo = 4; }
          if (e.purchasedProduct.definition.id == "littlemonsters.clown.mac") { PurchaseItemNo = 5; }
          if (e.purchasedProduct.definition.id == "littlemonsters.grim.mac") { PurchaseItemNo = 6; }
          if (e.purchasedProduct.definition.id == "littlemonsters.mummy.mac") { PurchaseItemNo = 7; }
          if (e.purchasedProduct.definition.id == "littlemonsters.pumpkinhead.mac") { PurchaseItemNo = 8; }
          if (e.purchasedProduct.definition.id == "littlemonsters.teddy.mac") { PurchaseItemNo = 10; }
          if (e.purchasedProduct.definition.id == "littlemonsters.vampire.mac") { PurchaseItemNo = 11; }
          if (e.purchasedProduct.definition.id == "littlemonsters.wolfie.mac") { PurchaseItemNo = 12; }
          if (e.purchasedProduct.definition.id == "littlemonsters.zombie.mac") { PurchaseItemNo = 13; }
          if (e.purchasedProduct.definition.id == "littlemonsters.devil.mac") { PurchaseItemNo = 14; }
        }
        else 
        {
          if (e.purchasedProduct.definition.id == "littlemonsters.all.unlock") { IsAllUnlocked = true; }
          if (e.purchasedProduct.definition.id == "littlemonsters.witch") { PurchaseItemNo = 0; }
          if (e.purchasedProduct.definition.id == "littlemonsters.vampirette") { PurchaseItemNo = 1; }
          if (e.purchasedProduct.definition.id == "littlemonsters.bones") { PurchaseItemNo = 3; }
          if (e.purchasedProduct.definition.id == "littlemonsters.frankie") { PurchaseItemNo = 4; }
          if (e.purchasedProduct.definition.id == "littlemonsters.clown") { PurchaseItemNo = 5; }
          if (e.purchasedProduct.definition.id == "littlemonsters.grim") { PurchaseItemNo = 6; }
          if (e.purchasedProduct.definition.id == "littlemonsters.mummy") { PurchaseItemNo = 7; }
          if (e.purchasedProduct.definition.id == "littlemonsters.pumpkinhead") { PurchaseItemNo = 8; }
          if (e.purchasedProduct.definition.id == "littlemonsters.teddy") { PurchaseItemNo = 10; }
          if (e.purchasedProduct.definition.id == "littlemonsters.vampire") { PurchaseItemNo = 11; }
          if (e.purchasedProduct.definition.id == "littlemonsters.wolfie") { PurchaseItemNo = 12; }
          if (e.purchasedProduct.definition.id == "littlemonsters.zombie") { PurchaseItemNo = 13; }
          if (e.purchasedProduct.definition.id == "littlemonsters.devil") { PurchaseItemNo = 14; }
        }

		  }

        // There are three id families: a mac. prefix for Mac, a tv. prefix when any of the three
        // TV flags is set, and bare ids otherwise. MacVersion is tested first, so it wins if a TV
        // flag is also set. Item numbers are 1 to 5 and 7.
        if (SceneController.JurassicDinoKids)
        {
        if (SceneController.MacVersion) 
        {
          if (e.purchasedProduct.definition.id == "mac.jurassickids.all.unlock") { IsAllUnlocked = true; }
          if (e.purchasedProduct.definition.id == "mac.jurassickids.angel") { PurchaseItemNo = 1; }
          if (e.purchasedProduct.definition.id == "mac.jurassickids.shinny") { PurchaseItemNo = 2; }
          if (e.purchasedProduct.definition.id == "mac.jurassickids.oscar") { PurchaseItemNo = 3; }
          if (e.purchasedProduct.definition.id == "mac.jurassickids.buttercup") { PurchaseItemNo = 4; }
          if (e.purchasedProduct.definition.id == "mac.jurassickids.hugo") { PurchaseItemNo = 5; }
          if (e.purchasedProduct.definition.id == "mac.jurassickids.zac") { PurchaseItemNo = 7; }
        }  
        else if (SceneController.AmazonTVVersion || SceneController.AndroidTVVersion || SceneController.IOSTVVersion)
        {
          if (e.purchasedProduct.definition.id == "tv.jurassickids.all.unlock") { IsAllUnlocked = true; }
          if (e.purchasedProduct.definition.id == "tv.jurassickids.angel") { PurchaseItemNo = 1; }
          if (e.purchasedProduct.definition.id == "tv.jurassickids.shinny") { PurchaseItemNo = 2; }
          if (e.purchasedProduct.definition.id == "tv.jurassickids.oscar") { PurchaseItemNo = 3; }
          if (e.purchasedProduct.definition.id == "tv.jurassickids.buttercup") { PurchaseItemNo = 4; }
          if (e.purchasedProduct.definition.id == "tv.jurassickids.hugo") { PurchaseItemNo = 5; }
          if (e.purchasedProduct.definition.id == "tv.jurassickids.zac") { PurchaseItemNo = 7; }
        }  
        else 
        {
          if (e.purchasedProduct.definition.id == "jurassickids.all.unlock") { IsAllUnlocked = true; }
          if (e.purchasedProduct.definition.id == "jurassickids.angel") { PurchaseItemNo = 1; }
          if (e.purchasedProduct.definition.id == "jurassickids.shinny") { PurchaseItemNo = 2; }
          if (e.purchasedProduct.definition.id == "jurassickids.oscar") { PurchaseItemNo = 3; }
          if (e.purchasedProduct.definition.id == "jurassickids.buttercup") { PurchaseItemNo = 4; }
          if (e.purchasedProduct.definition.id == "jurassickids.hugo") { PurchaseItemNo = 5; }
          if (e.purchasedProduct.definition.id == "jurassickids.zac") { PurchaseItemNo = 7; }

		}
		}


      // Set for every completed transaction, before the unlock is written.
      SceneController.Menu.IAPStatusText.text = "IAP Purchased";
     
     // An all-unlock sets AllUnlockedVersion; only the LittleMonsters build also writes the
     // per-item keys.
     if (IsAllUnlocked)
     {
           PlayerPrefs.SetInt("AllUnlockedVersion", 1);
           PlayerPrefs.Save ();  

           if (SceneController.LittleMonsters)
           {
           //in case of character-monsters saving all to not remain locked
           
             for (int i = 0; i < 15; i++) 
             {
                 // Builds keys UnlockedItem0 through UnlockedItem14. The f0 format of an int gives
                 // plain digits, so i = 14 yields UnlockedItem14.
                 string AllUnlockString2 = "UnlockedItem" + i.ToString("f0");
                 PlayerPrefs.SetInt (AllUnlockString2, 1);
             }

             PlayerPrefs.Save (); 
           }

            // Called after PlayerPrefs.Save, so the scene reacts with the flag already on disk.
            SceneController.AllUnlockedPurchaseItem ();
           
     }
     else
     { 
            // Example: PurchaseItemNo 7 gives key UnlockedItem7, which is set to 1 and saved
            // before SceneController hears of the item.
            string UnlockedItemSet = "UnlockedItem" + PurchaseItemNo.ToString("f0");
            PlayerPrefs.SetInt (UnlockedItemSet, 1);
            Debug.Log("Saved this Character Unlocked --- " + UnlockedItemSet);
            PlayerPrefs.Save (); 

            SceneController.SuccessfullPurchaseItem (PurchaseItemNo);

     }
  
            // Complete tells Unity IAP the transaction is finished, so the store does not deliver
            // it again; the unlock has already been persisted above.
            return PurchaseProcessingResult.Complete;
        }

        return PurchaseProcessingResult.Complete;
    }

  /// <summary>
  /// Clears the in-progress flag for any failure reason; the reason is not inspected.
  /// </summary>
  public void OnPurchaseFailed(Product i, PurchaseFailureReason p)
  {
      PurchaseInProgress = false;
      SceneController.FailedPurchaseItem ();
  }
  #endregion

  #region PURCHASING
  /// <summary>
  /// Returns early once initialized. Each set game flag adds all 16 ids of its array as
  /// non-consumables, so if more than one flag is set, all their products are registered.
  /// Initialization is asynchronous and ends in OnInitialized or OnInitializeFailed.
  /// </summary>
  public void InitializePurchasing()
  {
    if (IsInitialized())
    {
      return;
    }

    var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

	if (SceneController.MacVersion)
	{
    if (SceneController.LittleMonsters) { for (int i = 0; i < 16; i++) { builder.AddProduct(LittleMonstersMacIAP[i], ProductType.NonConsumable); } }
		if (SceneController.LittleDragons) { for (int i = 0; i < 16; i++) { builder.AddProduct(LittleDragonsMacIAP[i], ProductType.NonConsumable); } }
		if (SceneController.JurassicDinoKids) { for (int i = 0; i < 16; i++) { builder.AddProduct(JurassicDinoKidsMacIAP[i], ProductType.NonConsumable); } }
		if (SceneController.JurassicBlockWorld) { for (int i = 0; i < 16; i++) { builder.AddProduct(JurassicBlockWorldMacIAP[i], ProductType.NonConsumable); } }

   	    UnityPurchasing.Initialize(this, builder);
	}
	else
	{
    if (SceneController.LittleMonsters) { for (int i = 0; i < 16; i++) { builder.AddProduct(LittleMonstersIAP[i], ProductType.NonConsumable); } }
		if (SceneController.LittleDragons) { for (int i = 0; i < 16; i++) { builder.AddProduct(LittleDragonsIAP[i], ProductType.NonConsumable); } }
		if (SceneController.JurassicDinoKids) { for (int i = 0; i < 16; i++) { builder.AddProduct(JurassicDinoKidsIAP[i], ProductType.NonConsumable); } }
		if (SceneController.JurassicBlockWorld) { for (int i = 0; i < 16; i++) { builder.AddProduct(JurassicBlockWorldIAP[i], ProductType.NonConsumable); } }

   	    UnityPurchasing.Initialize(this, builder);
	}

 }
#endregion

      #region POINT_OF_ENTRY
 /// <summary>
 /// productIndex selects an id from the array chosen by the platform and game flags; only indices 0
 /// to 15 were registered, and a product the store does not know is ignored by BuyIAP. Each set
 /// game flag sends its own BuyIAP call, and nothing happens before initialization. Example: on a
 /// Mac JurassicDinoKids build, index 3 buys JurassicDinoKidsMacIAP[3].
 /// </summary>
 public void PurchaseItem(int productIndex)
 {
        if (IsInitialized())
        {
            if (SceneController.MacVersion)
            {
                if (SceneController.LittleMonsters) { BuyIAP(LittleMonstersMacIAP[productIndex]); }
                if (SceneController.LittleDragons) { BuyIAP(LittleDragonsMacIAP[productIndex]); }
                if (SceneController.JurassicDinoKids) { BuyIAP(JurassicDinoKidsMacIAP[productIndex]); }
                if (SceneController.JurassicBlockWorld) { BuyIAP(JurassicBlockWorldMacIAP[productIndex]); }
            }
            else
            {
                 if (SceneController.LittleMonsters) { BuyIAP(LittleMonstersIAP[productIndex]); }
                 if (SceneController.LittleDragons) { BuyIAP(LittleDragonsIAP[productIndex]); }
                 if (SceneController.JurassicDinoKids) { BuyIAP(JurassicDinoKidsIAP[productIndex]); }
                 if (SceneController.JurassicBlockWorld) { BuyIAP(JurassicBlockWorldIAP[productIndex]); }
            }
        }
 }
      #endregion



}
