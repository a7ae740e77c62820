/*
 * Drives the puzzle menus. Each Open method shows a level list and the selected character's image.
 * Each Menu method additively loads a level scene whose name is built from the selected character
 * and the level number. ClosePuzzle unloads those scenes and hides the UI. The three character
 * indices are set by the CharacterChange methods and read by the matching Open and Menu calls, and
 * Update polls the last load while IsLoadingJigsaw is set.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class PlayPuzzle : MonoBehaviour 
{
	
    public GameObject PuzzleCanvasObj;
    public Camera PuzzleCamera;
    public GameObject PuzzleSceneCameraObj;
     public PPPuzzleController OurPPPuzzleController;
	 /// <summary>
	 /// Nine slots, indexed 0–8 by the character numbers; slot 8 displays CharacterImage, whose
	 /// sprite is filled in when a menu opens.
	 /// </summary>
	 public GameObject[] CharacterImageObj = new GameObject[9];
	 public Animation UIAnimation;
	 public GameObject MemoryLevelsObj;
	 public int MemoryCharacterNo;
	 public GameObject SliderLevelsObj;
	 public int SliderCharacterNo;
	 public GameObject PuzzleLevelsObj;
	 public GameObject PuzzleResetObj; 
	 public int JigsawCharacterNo;

	 public bool IsLoadingJigsaw;
	 /// <summary>
	 /// Handle of the most recent additive load started by a Menu method; Update reads it while
	 /// IsLoadingJigsaw is true.
	 /// </summary>
	 AsyncOperation async;
	 
	 public int JigsawPieceNo;
	 public Book OurBook;
	public SceneController SceneController;
	 public Image CharacterImage;
	 public CharacterAI CharacterAI;

    public void OpenMemory()
    {
	  MemoryLevelsObj.SetActive(true);
	PuzzleCanvasObj.SetActive(true);
   
	  for(int i=0;i<9;i++)
	  {
	  CharacterImageObj[i].SetActive(false);
	  }
	  
	   // Slot 8 has no fixed picture, so it first takes the sprite of CharacterAI's current
	   // character; an index outside 0–8 throws two lines below.
	   if(MemoryCharacterNo==8)
	  {
	    CharacterImage.sprite = CharacterAI.CharactersImage[CharacterAI.CharacterNo];
	  }
	   CharacterImageObj[MemoryCharacterNo].SetActive(true);
    }
	
	   public void OpenSlider()
    {
	  SliderLevelsObj.SetActive(true);
	PuzzleCanvasObj.SetActive(true);
   
	  for(int i=0;i<9;i++)
	  {
	  CharacterImageObj[i].SetActive(false);
	  }
		  
		   if(SliderCharacterNo==8)
	  {
	    CharacterImage.sprite = CharacterAI.CharactersImage[CharacterAI.CharacterNo];
	  }
		CharacterImageObj[SliderCharacterNo].SetActive(true);	  
    }
	
	  public void OpenPuzzle()
    {
	  PuzzleLevelsObj.SetActive(true);
	PuzzleCanvasObj.SetActive(true);
	
	  for(int i=0;i<9;i++)
	  {
	  CharacterImageObj[i].SetActive(false);
	  }
	  
	  if(JigsawCharacterNo==8)
	  {
	    CharacterImage.sprite = CharacterAI.CharactersImage[CharacterAI.CharacterNo];
	  }
	  CharacterImageObj[JigsawCharacterNo].SetActive(true);	
    }
	
	   public void ClosePuzzle()
    {
	// Checks build indices 1 to 66 and unloads every one that is loaded; index 0 is skipped.
	for(int i=1;i<67;i++)
	{
	    if (SceneManager.GetSceneByBuildIndex(i).IsValid())
 {
      SceneManager.UnloadSceneAsync(i);
 }
	}	


	PuzzleCanvasObj.SetActive(false);
	MemoryLevelsObj.SetActive(false);
	PuzzleLevelsObj.SetActive(false);
	SliderLevelsObj.SetActive(false);
	PuzzleResetObj.SetActive(false);
	// Only the slot at JigsawCharacterNo is hidden here.
	CharacterImageObj[JigsawCharacterNo].SetActive(false);

    }
	
	
		public void MemoryCharacterChange(int No)
	{
	 MemoryCharacterNo=No; 
	}
	
				public void SliderCharacterChange(int No)
	{
	SliderCharacterNo=No; 
	}
	
			public void JigsawCharacterChange(int No)
	{
JigsawCharacterNo=No; 
	}
	
	public void MemoryMenu(int No)
	{
		for(int i=0;i<9;i++)
	  {
	  CharacterImageObj[i].SetActive(false);
	  }
	  MemoryLevelsObj.SetActive(false);
	  
   // The scene name is "Memory " plus the level, so No = 3 loads "Memory 3"; unlike Slider and
   // Jigsaw, the character choice is not part of the name.
   async = Application.LoadLevelAdditiveAsync ("Memory "+No);
   	
	}


	public void SliderMenu(int No)
	{
		for(int i=0;i<9;i++)
	  {
	  CharacterImageObj[i].SetActive(false);
	  }
	  
	  SliderLevelsObj.SetActive(false);
	  
	  // Each character index picks a name prefix, so SliderCharacterNo 3 with No 2 loads "Slider
	  // Oscar 2"; values outside 0–8 load nothing and leave async unchanged.
	  if(SliderCharacterNo==0)
	  {
	 async = Application.LoadLevelAdditiveAsync ("Slider Blythe "+No);
	  }
	  	  if(SliderCharacterNo==1)
	  	  {
	 async = Application.LoadLevelAdditiveAsync ("Slider Angel "+No);
	  }
	  


	  	  if(SliderCharacterNo==2)
	  	  {
	 async = Application.LoadLevelAdditiveAsync ("Slider Shinny "+No);
	  }
	  

	  	  if(SliderCharacterNo==3)
	  	  {
	 async = Application.LoadLevelAdditiveAsync ("Slider Oscar "+No);
	  }
	  

	  	  if(SliderCharacterNo==4)
	  	  {
	 async = Application.LoadLevelAdditiveAsync ("Slider Buttercup "+No);
	  }
	  


	  	  if(SliderCharacterNo==5)
	  	  {
	 async = Application.LoadLevelAdditiveAsync ("Slider Hugo "+No);
	  }
	  


	  	  if(SliderCharacterNo==6)
	  	  {
	 async = Application.LoadLevelAdditiveAsync ("Slider Rex "+No);
	  }
	  

	  	  if(SliderCharacterNo==7)
	  	  {
	 async = Application.LoadLevelAdditiveAsync ("Slider Zac "+No);
	  }
	  	  if(SliderCharacterNo==8)
	  	  {
	 async = Application.LoadLevelAdditiveAsync ("Slider Character "+No);
	  }
	  
	  
	}
	
		
	
	
		public void JigsawMenu(int No)
	{
		for(int i=0;i<9;i++)
	  {
	  CharacterImageObj[i].SetActive(false);
	  }
	  
	
	  PuzzleLevelsObj.SetActive(false);
	   // The reset control is shown only for jigsaw levels and is hidden again by ClosePuzzle.
	   PuzzleResetObj.SetActive(true);

	  
	  // Uses the same mapping as SliderMenu with the "Jigsaw " prefix, so index 8 with No 1 loads
	  // "Jigsaw Character 1".
	  if(JigsawCharacterNo==0)
	  {
	   async = Application.LoadLevelAdditiveAsync ("Jigsaw Blythe "+No);
	  }
	  if(JigsawCharacterNo==1)
	  {
	   async = Application.LoadLevelAdditiveAsync ("Jigsaw Angel "+No);
	  }
	  if(JigsawCharacterNo==2)
	  {
	   async = Application.LoadLevelAdditiveAsync ("Jigsaw Shinny "+No);
	  }
	  if(JigsawCharacterNo==3)
	  {
	   async = Application.LoadLevelAdditiveAsync ("Jigsaw Oscar "+No);
	  }
	  if(JigsawCharacterNo==4)
	  {
	   async = Application.LoadLevelAdditiveAsync ("Jigsaw Buttercup "+No);
	  }
	  if(JigsawCharacterNo==5)
	  {
	   async = Application.LoadLevelAdditiveAsync ("Jigsaw Hugo "+No);
	  }
	  if(JigsawCharacterNo==6)
	  {
	   async = Application.LoadLevelAdditiveAsync ("Jigsaw Rex "+No);
	  }
	  if(JigsawCharacterNo==7)
	  {
	   async = Application.LoadLevelAdditiveAsync ("Jigsaw Zac "+No);
	  }
	  if(JigsawCharacterNo==8)
	  {
	   async = Application.LoadLevelAdditiveAsync ("Jigsaw Character "+No);
	  }


	}
	
	
	public void Update()
	{
		// This class only clears the flag; when it is true, async must already hold a load, or
		// isDone is read on null.
		if(IsLoadingJigsaw)
		{
		 if(async.isDone)
  	  {
  	  IsLoadingJigsaw = false;
	  // Once the load finishes, the jigsaw character's image is hidden.
	  CharacterImageObj[JigsawCharacterNo].SetActive(false);
  	  }	
		}

	}
}
