/*
 * Keeps exactly one of two toggle objects visible to match SceneController.MusicOn, and on click
 * flips playback through SceneController and swaps which object is shown.
 */
using UnityEngine;

public class MusicOnOff: MonoBehaviour
{

  public GameObject MusicOnObj, MusicOffObj;
   public SceneController SceneController;


  void OnEnable()
  {
	MusicOnObj.SetActive(false);
	MusicOffObj.SetActive(false);

	// Both start hidden, so only the one matching the flag ends up active.
	if(SceneController.MusicOn)
	{
	  MusicOnObj.SetActive(true);
	  }
	  
	  else
	  { 
	  MusicOffObj.SetActive(true);
	  }

  }
	
public void MusicClicked()
{
	if(!SceneController.MusicOn)
	{
SceneController.MusicPlay(); 
 MusicOnObj.SetActive(true);
	  MusicOffObj.SetActive(false);
	  }
	  
	  else
	  
	  {
	  SceneController.MusicStop();
	   MusicOnObj.SetActive(false);
	  MusicOffObj.SetActive(true);
	  }
	
}
}
