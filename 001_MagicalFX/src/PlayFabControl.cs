/*
 * Logs the player into PlayFab with a Facebook token or this device's unique identifier, then
 * syncs per-level best scores with PlayFab user data. Each login method disables the PlayFabLogin
 * component and asks PlayFab to create the account if none exists. On success, dataCompleteCheck
 * reads the dataComplete and dataReload keys to pick a direction. It either uploads the local
 * LevelNo/BestScore arrays and marks the data complete, or downloads the stored scores into
 * BestScore. Score keys are Best_Score_ followed by the level number, so level 3 uses
 * Best_Score_3.
 */
using PlayFab;
using PlayFab.ClientModels;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Collections;

public class PlayFabControl : MonoBehaviour
{
      public string PlayFabId;
      public Text PlayerIDText;
  public bool OldDataRead;
  public bool DataReload;
  public bool PlayFabLoggedin;
  public bool PlayFabDataSaved;
  public Text FabPlayText;
     
      int Amount;
  public int[] LevelNo;
  public int[] BestScore;
  public bool AllBestScoresSaved;
  public PlayFabLogin PlayFabLogin;
  public SceneController SceneController;

     
      IEnumerator PauseABit()
     {
          yield return new WaitForSeconds(1.5f);
      }

     
      public void FBLogin(string FBAccessToken)
      {
        PlayFabLogin.enabled = false;
        PlayFabClientAPI.LoginWithFacebook(new LoginWithFacebookRequest () {CreateAccount = true, AccessToken = FBAccessToken}, OnLoginSuccess, OnLoginFailure);
      }

      public void GoogleLogin()
      {
        PlayFabLogin.enabled = false;
        FabPlayText.text = "Google Device Logged In";
        PlayFabClientAPI.LoginWithAndroidDeviceID (new LoginWithAndroidDeviceIDRequest () {CreateAccount = true, AndroidDeviceId = SystemInfo.deviceUniqueIdentifier}, OnLoginSuccess, OnLoginFailure);
      }

      public void IOSLogin()
      {
        PlayFabLogin.enabled = false;
        FabPlayText.text = "IOS Device Logged In";
      PlayFabClientAPI.LoginWithIOSDeviceID (new LoginWithIOSDeviceIDRequest () {CreateAccount = true, DeviceId = SystemInfo.deviceUniqueIdentifier}, OnLoginSuccess, OnLoginFailure);
      }

      /// <summary>
      /// Records the id and raises PlayFabLoggedin before calling dataCompleteCheck, which returns
      /// early without that flag.
      /// </summary>
      void OnLoginSuccess(LoginResult result)
      {
         PlayFabId = result.PlayFabId;
         PlayerIDText.text = PlayFabId;
         PlayFabLoggedin = true;

      dataCompleteCheck();
      FabPlayText.text = "FabPlay Logged In";
        Debug.Log("FabPlay Logged in");

      }

      /// <summary>
      /// A failed login hides the Facebook login object and leaves PlayFabLoggedin false, so every
      /// later save call returns without contacting PlayFab.
      /// </summary>
      void OnLoginFailure(PlayFabError error)
      {
            PlayFabLogin.FBLoginObj.SetActive (false);
            StoreOldDataJurassic ();
       
        Debug.Log("Failed to FabPlay Login");
      }

   public void dataCompleteCheck()
   {
      if (!PlayFabLoggedin)
      {
      return;
      }

      List<string> keys = new List<string>() { "dataComplete", "dataReload" };

      var getUserDataRequest = new GetUserDataRequest
      {
        PlayFabId = PlayFabId,
        Keys = keys
      };
     
      PlayFabClientAPI.GetUserData(getUserDataRequest, result =>
      {

        // No data or no dataComplete key means nothing has been uploaded from this account yet, so
        // the local scores are pushed up.
        if ((result.Data == null) || (!result.Data.ContainsKey("dataComplete")))
        {
            StoreOldData();
        }
        else if (((result.Data["dataComplete"].Value == "True")) || ((result.Data.ContainsKey("dataReload") && result.Data["dataReload"].Value == "True")))
        {
            // Values are compared as the exact text True; either flag set downloads the cloud
            // scores. Any other dataComplete value, such as False, falls through to the upload
            // below.
            GetUserData();
        }
        else
        {
            StoreOldData();
        }


      }, error =>
      {
            // On a read error the login object is hidden and no sync happens in either direction.
            PlayFabLogin.FBLoginObj.SetActive (false);

        Debug.Log("Error Retrieving dataComplete data");


      });
   }

   public void StoreOldDataJurassic()
   {

   }


   /// <summary>
   /// A first login: the cloud has no data yet, so the local best scores go up and the data is
   /// marked complete.
   /// </summary>
   public void StoreOldData()
   {
      // These are two separate requests, and the flag write is sent without waiting for the score
      // write to finish.
      SetUserBestScorData(LevelNo, BestScore);
      SetSingleUserData("dataComplete", "True");
   }

   public void SetSingleUserData(string Value1, string Value2)
      {   
   if (!PlayFabLoggedin)
   {
      return;
   }

          var request = new UpdateUserDataRequest
          {
              Data = new Dictionary<string, string>
              {
                  { Value1, Value2 }
              }
          };

          PlayFabClientAPI.UpdateUserData(request, result =>
          {

          }, error => {

              Debug.Log("Error Lost User Data... " + Value1);

          });
      }

      /// <summary>
      /// Writes one level's key. Example: level 5 with score 1200 sends Best_Score_5 = 1200. Does
      /// nothing when not logged in.
      /// </summary>
      public void SetUserSingleBestScorData(int Levelno, int Score)
      {
          if (!PlayFabLoggedin)
          {
              return;
          }

          var request = new UpdateUserDataRequest
          {
              Data = new Dictionary<string, string>
              {
                  { "Best_Score_" + Levelno.ToString(), Score.ToString() }
              }
          };

          PlayFabClientAPI.UpdateUserData(request, result =>
          {

          }, error => {

              Debug.Log("Error Lost Level Data... " + Levelno.ToString());

          });

      }

      /// <summary>
      /// Sends the first ten level/score pairs in one request, so both arrays need at least ten
      /// entries. A repeated level number among those ten makes the dictionary initializer throw
      /// ArgumentException.
      /// </summary>
      public void SetUserBestScorData(int[] Levelno, int[] Score)
      {
    if (!PlayFabLoggedin)
    {
      return;
    }
            var request = new UpdateUserDataRequest
            {
                Data = new Dictionary<string, string>
              {
                    { "Best_Score_" + Levelno[0].ToString(), Score[0].ToString() },
                    { "Best_Score_" + Levelno[1].ToString(), Score[1].ToString() },
                    { "Best_Score_" + Levelno[2].ToString(), Score[2].ToString() },
                    { "Best_Score_" + Levelno[3].ToString(), Score[3].ToString() },
                    { "Best_Score_" + Levelno[4].ToString(), Score[4].ToString() },
                    { "Best_Score_" + Levelno[5].ToString(), Score[5].ToString() },
                    { "Best_Score_" + Levelno[6].ToString(), Score[6].ToString() },
                    { "Best_Score_" + Levelno[7].ToString(), Score[7].ToString() },
                    { "Best_Score_" + Levelno[8].ToString(), Score[8].ToString() },
                    { "Best_Score_" + Levelno[9].ToString(), Score[9].ToString() }
            }
            };

            PlayFabClientAPI.UpdateUserData(request, result =>
            {

                Debug.Log("Successfully updated Level Data...");

            }, error => {

                Debug.Log("Error Lost Level Data... " + Levelno[0].ToString());


            });

        }


      public void SetUserData()
      {
   
      }

   /// <summary>
   /// A later login: each level's best score is read back from the cloud.
   /// </summary>
   public void GetUserData()
   {
      List<string> keys = new List<string>();
      // Requests exactly one key per LevelNo entry.
      for (int i = 0; i < LevelNo.Length; i++)
      {
         keys.Add("Best_Score_" + LevelNo[i].ToString());
      }

      PlayFabClientAPI.GetUserData(new GetUserDataRequest { PlayFabId = PlayFabId, Keys = keys }, result =>
      {
         for (int i = 0; i < LevelNo.Length; i++)
         {
            UserDataRecord record;
            // A missing key leaves that BestScore slot unchanged. BestScore must be at least as
            // long as LevelNo, and int.Parse throws on a stored value that is not a whole number.
            if (result.Data != null && result.Data.TryGetValue("Best_Score_" + LevelNo[i].ToString(), out record))
            {
               BestScore[i] = int.Parse(record.Value);
            }
         }
         // Raised only after every slot has been processed.
         OldDataRead = true;
      }, error =>
      {
         Debug.Log("Error Retrieving Best Scores");
      });
   }

      public void SetJurassicUserData()
      {
      }

      public void GetJurassicUserData()
      {
      }
}
