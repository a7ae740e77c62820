using UnityEngine;

/// <summary>
/// One crop patch of the Garden. Its crop (HarvestItemNo, an index into the eaters' EnergyAmount
/// and held-crop tables) grows over GrowSeconds; once grown it is ReadyToEat until eaten.
/// </summary>
public class HarvestItem : MonoBehaviour {

	public int HarvestItemNo;
	public bool ReadyToEat = true;
	public float Growth = 1f;
	public float GrowSeconds = 30f;
	public GameObject HarvestBarObj;
	public RectTransform HarvestBarFill;

	void Update () {
		if(!ReadyToEat) {
			Growth += Time.deltaTime / GrowSeconds;
			if(Growth >= 1f) {
				Growth = 1f;
				ReadyToEat = true;
			}
		}
		HarvestBarFill.sizeDelta = new Vector2(Growth * 100f, HarvestBarFill.sizeDelta.y);
	}

	/// <summary>
	/// The crop is eaten: the patch is bare and starts growing again.
	/// </summary>
	public void UnplantAll () {
		ReadyToEat = false;
		Growth = 0f;
	}

	public void ResetProgressBar () {
		HarvestBarFill.sizeDelta = new Vector2(0f, HarvestBarFill.sizeDelta.y);
	}
}
