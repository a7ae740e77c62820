/*
 * Drives a RainMaker RainScript's intensity through a random, frame-counted weather cycle. While
 * dry, every RainStartCount frames there is a 1-in-140 chance to start rain, which re-randomizes
 * the timings through SetUp. While raining, every RainCountMax frames the intensity rises by
 * RainRaiseRate until it reaches RainHighLimit. It then holds, with a 1-in-50 chance per step of
 * ending the hold, and falls by RainLowerRate until it reaches 0 and the rain stops.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Object = System.Object;
using DigitalRuby.RainMaker;

public class Rain : MonoBehaviour
{
  public bool RainAvailable;
  public bool Raining;
  public bool RainMiddle;
  public bool RainReverse;
  public float RainRate;
  public float RainRaiseRate;
  public float RainHighLimit;
  public float RainLowerRate;
  public float RainMiddleRnd;
  public int RainCount;
  public int RainCountMax;
  public int RainStartCount;
  public int RainStartRnd;
  public RainScript RainScript;
  public int HowmanyTimesRained;

  void Awake()
  {
     SetUp ();
  }

  void Update()
  {
  if (RainAvailable)
  {

   if (Raining)
   {
   RainCount++;
   if (RainCount >= RainCountMax)
   {
   RainCount = 0;

   if (!RainReverse)
   {
   // Example: RainRaiseRate 0.05 with RainCountMax 10 reaches a 0.3 limit after about 60 frames;
   // the rate is capped at 1.
   RainRate = RainRate + RainRaiseRate;
   if (RainRate > 1) { RainRate = 1; }
   RainScript.RainIntensity  = RainRate;

        if (RainRate >= RainHighLimit)
        {
        RainMiddle = true;
        RainReverse = true;
        }
   }
  else
   {
        if (RainMiddle == true)
        {

        RainMiddleRnd = UnityEngine.Random.Range (0, 50);
        if (RainMiddleRnd == 5) {RainMiddle = false;}
        }
        else
        {
        RainRate = RainRate - RainLowerRate;
         if (RainRate <= 0) { Raining = false; RainCount = 0; }
         if (RainRate < 0) { RainRate = 0; }
        RainScript.RainIntensity  = RainRate;
        }


    }



  }


   }
   else
   {
   RainCount++;
   if (RainCount >= RainStartCount)
   {
   RainCount = 0;
     RainStartRnd = UnityEngine.Random.Range (0, 140);
    if (RainStartRnd == 50)
    { 
    HowmanyTimesRained = HowmanyTimesRained + 1;
    Raining = true;
    SetUp ();
    }
   }
   }

   }
  }


private void SetUp()
{
 RainCount = 0;
 RainReverse = false;
 RainStartCount = UnityEngine.Random.Range (30, 100);
RainCountMax =  UnityEngine.Random.Range (3, 100);
RainRaiseRate = UnityEngine.Random.Range (0.01f, 0.05f);
RainHighLimit =  UnityEngine.Random.Range (0.3f, 1f);
RainLowerRate = UnityEngine.Random.Range (0.01f, 0.05f);

}




  

}
