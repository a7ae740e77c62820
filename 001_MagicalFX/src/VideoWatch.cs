using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Carries the video button and SceneController references; neither callback acts on them.
/// </summary>
public class VideoWatch : MonoBehaviour
{
    public GameObject VideoButtonObj;

    public SceneController SceneController;

	

	// Use this for initialization
	void OnEnable ()
    {
	}
	
	// Update is called once per frame
	void Update ()
    {
    }
}
