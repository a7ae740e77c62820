/*
 * Each frame, pressing digit key 0 loads scene 0, and keys 9 down to 5 load scenes 1 to 5; the
 * else-if chain acts on one key per frame.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ReloadLvl : MonoBehaviour {
	
	void Update () 
	{
		
		   if (Input.GetKeyDown("0")) {
   
SceneManager.LoadScene(0);
  
  }
  
    else if (Input.GetKeyDown("9")) {
   
SceneManager.LoadScene(1);

  }
    else if (Input.GetKeyDown("8")) {
   
SceneManager.LoadScene(2);
  
  }  
  else if (Input.GetKeyDown("7")) {
   
SceneManager.LoadScene(3);

  }
    else if (Input.GetKeyDown("6")) {
   
SceneManager.LoadScene(4);


  }
    else if (Input.GetKeyDown("5")) {
   
SceneManager.LoadScene(5);
  	  	  	
  	  }
		
	}
}
