using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using static SceneStart;

/// <summary>The book of the vitals edition, its puzzles and its promotions. Animal 0 is the player;
/// animals 0, 6 and 8 are playable, the others locked.</summary>
public class BookTests
{
	/// <summary>J21: opening the book pauses the game and shows it, with the options the first time
	/// only (remembered for the next run); Resume closes it; Play As Me hands control to a playable
	/// animal; a locked animal offers itself for sale and shows the padlock.</summary>
	[Fact]
	public void BookPausesAndHandsControlToPlayableAnimals()
	{
		GameScene scene = Started();
		SceneController sc = scene.SceneController;
		AnimationStates me = scene.States[0];
		me.OperateBookIn();
		Assert.True(sc.Pause && sc.BookIn && me.BookIn && sc.OptionsObj.activeSelf && sc.HavePlayedBefore);
		Assert.False(me.PadlockObj.activeSelf);
		Assert.True(me.BookAni.IsPlaying("Open") && scene.TryMe.TryMeAnimation.IsPlaying("TryMeSlideIn"));
		Assert.False(ETCInput.GetAxisEnabled("Vertical"));
		me.Resume();
		Assert.False(sc.Pause || sc.BookIn || me.BookIn);
		Assert.True(me.BookAni.IsPlaying("Close"));
		Engine.Run(2.5f);
		Assert.True(ETCInput.GetAxisEnabled("Vertical"));
		Assert.Equal(1, PlayerPrefs.GetInt("HavePlayedBefore"));

		scene.States[6].OperateBookIn();
		scene.States[6].PlayAsMe();
		Assert.True(scene.Animals[6].AnimalControlable);
		Assert.False(scene.Animals[0].AnimalControlable || sc.BookIn || sc.Pause);
		Assert.Equal(6, sc.AnimalControlNo);

		scene.States[1].OperateBookIn();
		Assert.True(scene.States[1].PadlockObj.activeSelf);
		scene.States[1].PlayAsMe();
		Assert.False(scene.Animals[1].AnimalControlable);
		Assert.True(scene.Menu.BuyCharacterObj.activeSelf);
		Assert.Equal(1, scene.Menu.BuyNo);
		Assert.Same(scene.Menu.CharactersSprite[1], scene.Menu.CharactersImage.sprite);

		sc.OptionsObj.SetActive(false);
		scene = Started(keepPrefs: true);
		scene.States[0].OperateBookIn();
		Assert.False(scene.SceneController.OptionsObj.activeSelf);
	}

	/// <summary>J22: the memory, slider and jigsaw menus open the chosen character's levels and load
	/// the level's scene by name; leaving the jigsaw unloads them all and clears its parts.</summary>
	[Fact]
	public void PuzzlesLoadTheirLevelScenesAndLeavingUnloadsThem()
	{
		GameScene scene = Started();
		AnimationStates me = scene.States[0];
		PlayPuzzle puzzle = scene.Puzzle;
		puzzle.CharacterAI.CharacterNo = 1;
		puzzle.MemoryCharacterChange(8);
		me.MemoryMenu();
		Assert.True(puzzle.MemoryLevelsObj.activeSelf && puzzle.PuzzleCanvasObj.activeSelf && puzzle.CharacterImageObj[8].activeSelf);
		Assert.Same(puzzle.CharacterAI.CharactersImage[1], puzzle.CharacterImage.sprite);
		puzzle.MemoryMenu(2);
		Assert.False(puzzle.MemoryLevelsObj.activeSelf);
		puzzle.SliderCharacterChange(3);
		me.SliderMenu();
		Assert.True(puzzle.SliderLevelsObj.activeSelf && puzzle.CharacterImageObj[3].activeSelf);
		puzzle.SliderMenu(1);
		puzzle.JigsawCharacterChange(7);
		me.JigsawMenu();
		puzzle.JigsawMenu(3);
		Assert.True(puzzle.PuzzleResetObj.activeSelf);
		Assert.All(new[] { "Memory 2", "Slider Oscar 1", "Jigsaw Zac 3" }, name => Assert.True(SceneManager.GetSceneByName(name).IsValid()));

		var piece = new GameObject("Piece") { tag = "JigsawScenePart" };
		Engine.Activate(piece);
		me.ExitJigsawPuzzle();
		Engine.Frame();
		Assert.True(piece == null);
		Assert.Equal(new[] { 0 }, Enumerable.Range(0, SceneManager.sceneCount).Select(i => SceneManager.GetSceneAt(i).buildIndex));
		Assert.False(puzzle.PuzzleCanvasObj.activeSelf || puzzle.PuzzleResetObj.activeSelf || puzzle.CharacterImageObj[7].activeSelf);
		Assert.True(scene.Animals[0].CharacterCamerarObj.activeSelf);
	}

	/// <summary>A locked animal never gets control or a puzzle: each offers it for sale instead.</summary>
	[Fact]
	public void LockedAnimalsAreOfferedForSaleInstead()
	{
		GameScene scene = Started();
		AnimationStates locked = scene.States[3];
		locked.MemoryMenu();
		locked.JigsawMenu();
		Assert.False(scene.Puzzle.MemoryLevelsObj.activeSelf || scene.Puzzle.PuzzleLevelsObj.activeSelf);
		locked.PlayAsMe();
		Assert.False(scene.Animals[3].AnimalControlable);
		Assert.True(scene.Animals[0].AnimalControlable);
		Assert.Equal(3, scene.Menu.BuyNo);
	}

	/// <summary>J23: the promotion shown is saved; a click opens its link and moves on to the next;
	/// a new run goes on from the saved place.</summary>
	[Fact]
	public void TryMeOpensTheShownPromotionAndMovesOn()
	{
		GameScene scene = Started();
		TryMe tryMe = scene.TryMe;
		int shown = tryMe.TryMeNo;
		Assert.Equal(shown, PlayerPrefs.GetInt("TryMeNo"));
		Assert.Same(tryMe.TryMeReplaceSprite[shown], tryMe.TryMeSprite.sprite);
		tryMe.TryMeClicked();
		Assert.StartsWith("market://details?id=", Assert.Single(Application.openedURLs));
		Assert.True(tryMe.TryMeAnimation.IsPlaying("TryMeSlideOutIn"));
		int next = tryMe.TryMeNo;
		Assert.NotEqual(shown, next);
		scene = Started(keepPrefs: true);
		Assert.Equal(next + 1, scene.TryMe.TryMeNo);
	}

	/// <summary>The cycle skips the game's own promotion and those the platform does not show, and
	/// wraps after TryMeMax.</summary>
	[Fact]
	public void TryMeCycleSkipsItsOwnGameAndWraps()
	{
		TryMe tryMe = Started().TryMe;
		tryMe.TryMeNo = 3;
		tryMe.TryMeNext();
		Assert.Equal(5, tryMe.TryMeNo);
		tryMe.TryMeNo = 18;
		tryMe.TryMeNext();
		Assert.Equal(0, tryMe.TryMeNo);

		tryMe.SceneController.AndroidVersion = false;
		tryMe.SceneController.MacVersion = true;
		foreach (int shown in new[] { 1, 2, 4, 5, 7 }) tryMe.MacTryMe[shown] = true;
		tryMe.TryMeNo = 2;
		tryMe.TryMeNext();
		Assert.Equal(5, tryMe.TryMeNo);
		tryMe.TryMeNo = 7;
		tryMe.TryMeNext();
		Assert.Equal(1, tryMe.TryMeNo);
		tryMe.TryMeClicked();
		Assert.EndsWith("?mt=12", Assert.Single(Application.openedURLs));

		// The universal build opens one link for each promotion, from the iPad list drawn here.
		tryMe.SceneController.MacVersion = false;
		tryMe.SceneController.UniversalVersion = true;
		foreach (int shown in new[] { 9, 11 })
		{
			Application.openedURLs.Clear();
			tryMe.TryMeNo = shown;
			UnityEngine.Random.InitState(13);
			tryMe.TryMeClicked();
			Assert.EndsWith("?mt=8", Assert.Single(Application.openedURLs));
		}
	}
}
