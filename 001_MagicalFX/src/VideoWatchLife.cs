using UnityEngine;
using UnityEngine.UI;

public class VideoWatchLife : MonoBehaviour 
{
	public GameObject VideoButtonObj;
	public Text LifesNo;

	public SceneController SceneController;

	// Use this for initialization
	void OnEnable () 
	{
		// The button is hidden whenever the lives text is anything but exactly "0". Nothing here
		// shows it again.
		if(LifesNo.text != "0")
		{
			VideoButtonObj.SetActive(false);
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Repeated each frame because the lives text can change after enable.
		if (LifesNo.text != "0")
		{
			VideoButtonObj.SetActive(false);
		}
	}
}
