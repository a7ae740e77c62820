/*
 * On Awake, shows the Facebook login object and picks a PlayFab login by build flag. Facebook
 * builds only show the WebGL full-screen object when that flag is set. Android and Universal
 * builds log in at once by device id, and other builds hide the login object. Facebook is checked
 * first, so it wins over the other flags.
 */
using PlayFab;
using PlayFab.ClientModels;
using UnityEngine;
using UnityEngine.UI;
using System.Security.Cryptography;

public class PlayFabLogin : MonoBehaviour
{
     public GameObject GameObj;
     public GameObject FBLoginObj;
     public GameObject WebGLFullScreenObj;
     public Text FBText;
     int CountDelay;

      public PlayFabControl PlayFabControl;
      public SceneController SceneController;

      void Awake()
      {

        FBLoginObj.SetActive (true);

        if (SceneController.FacebookVersion)
        {
          Debug.Log ("Initializing Facebook...");

          if (SceneController.FacebookWebGLVersion)
          {
          WebGLFullScreenObj.SetActive (true);
          }

        }
        else if (SceneController.AndroidVersion)
        {
      PlayFabControl.GoogleLogin ();
        }
        else if (SceneController.UniversalVersion)
        {
       PlayFabControl.IOSLogin ();
        }
        else 
        {
         FBLoginObj.SetActive (false);

        }

      
      }
}
