using UnityEngine;

/// <summary>The tests' way into a scene: the edition's scene as the start builds it, after its
/// first frame, when every Start has run.</summary>
public static class SceneStart
{
	public static GameScene Started(string edition = Scenes.Vitals, bool keepPrefs = false)
	{
		GameScene scene = Scenes.Build(edition, 1, keepPrefs);
		Engine.Frame();
		return scene;
	}
}
