using UnityEngine;

/// <summary>
/// The six crop areas the herbivores and the kids character graze in. Each area has a centre, a
/// patch radius and its patches; the per-animal arrays (indexed by AnimalNo) hold where each
/// animal's patch scan stands. AnimationStates walks these one patch per frame.
/// </summary>
public class Garden : MonoBehaviour {

	[Header("Areas")]
	public Transform[] Area;
	public float[] AreaPatchSize;
	public int[] AreaPatchMax;
	public int AreaMaxNo = 5;

	[Header("Patches")]
	public Transform[] Area0Patch;
	public Transform[] Area1Patch;
	public Transform[] Area2Patch;
	public Transform[] Area3Patch;
	public Transform[] Area4Patch;
	public Transform[] Area5Patch;
	public HarvestItem[] HavestItemArea0;
	public HarvestItem[] HavestItemArea1;
	public HarvestItem[] HavestItemArea2;
	public HarvestItem[] HavestItemArea3;
	public HarvestItem[] HavestItemArea4;
	public HarvestItem[] HavestItemArea5;

	[Header("Per Animal")]
	public int[] PatchNearNo;
	public int[] PatchAreaCheckNo;
	public int[] AreaWithinNo;

	[Header("Crop Inventory")]
	public bool InventoryOpen;
	public bool InventoryFullOpen;
	public Animation CropInventoryAni;

	public void CropInventoryOpen () {
		if(!InventoryOpen) {
			InventoryOpen = true;
			CropInventoryAni.Play("CropInventorySlideIn");
		}
	}

	public void CropInventoryClose () {
		if(InventoryOpen) {
			InventoryOpen = false;
			CropInventoryAni.Play("CropInventorySlideOut");
		}
	}

	/// <summary>
	/// The book covers the screen: the inventory slides out whether it was open or full.
	/// </summary>
	public void CropInventoryBookClose () {
		if(InventoryOpen || InventoryFullOpen) {
			InventoryOpen = false;
			InventoryFullOpen = false;
			CropInventoryAni.Play("CropInventorySlideOut");
		}
	}

	/// <summary>
	/// Shows the growth bar of the patch the kids character (animal 8) stands at.
	/// </summary>
	public void ProgressBarToggleOn () {
		HarvestItem[][] Areas = { HavestItemArea0, HavestItemArea1, HavestItemArea2, HavestItemArea3, HavestItemArea4, HavestItemArea5 };
		Areas[AreaWithinNo[8]][PatchNearNo[8]].HarvestBarObj.SetActive(true);
	}
}
