// Stand-in for the rest of the game engine the files call: sound, cameras, sprites, the log,
// the device, saved prefs, the application and its scenes, keys, UI text and images, timelines
// and the attributes. Nothing is drawn or heard; each keeps the state its callers read.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public class AudioSource : Behaviour
	{
		public float volume = 1f;
		public bool isPlaying { get; private set; }

		public void Play() => isPlaying = true;
		public void Stop() => isPlaying = false;
	}

	public class Camera : Behaviour
	{
	}

	public class Sprite : Object
	{
	}

	public static class Debug
	{
		/// <summary>Host side: where log lines go; nowhere when unset.</summary>
		public static Action<string> Output;

		public static void Log(object message) => Output?.Invoke(message?.ToString());
	}

	public static class SystemInfo
	{
		/// <summary>The device's id: this machine's id where it has one. A host may set it; empty means
		/// the device gives none.</summary>
		public static string deviceUniqueIdentifier { get; set; } = MachineId();

		static string MachineId()
		{
			try { return File.Exists("/etc/machine-id") ? File.ReadAllText("/etc/machine-id").Trim() : Environment.MachineName; }
			catch (IOException) { return Environment.MachineName; }
		}
	}

	/// <summary>Saved values, kept for the life of the process.</summary>
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

		public static int GetInt(string key) => GetInt(key, 0);
		public static int GetInt(string key, int defaultValue) => ints.TryGetValue(key, out int v) ? v : defaultValue;
		public static void SetInt(string key, int value) => ints[key] = value;
		public static void Save() { }
		public static void DeleteAll() => ints.Clear();
	}

	public enum RuntimePlatform
	{
		OSXEditor, OSXPlayer, WindowsPlayer, WindowsEditor, IPhonePlayer, Android, LinuxPlayer,
		LinuxEditor, WebGLPlayer, WSAPlayerX86, WSAPlayerX64, WSAPlayerARM, tvOS
	}

	public class AsyncOperation
	{
		public bool isDone { get; internal set; }
	}

	public static class Application
	{
		/// <summary>The platform the program runs on; a host may set it to play another.</summary>
		public static RuntimePlatform platform { get; set; } = RuntimePlatform.LinuxPlayer;

		/// <summary>Host side: every link the program asked to open, in order.</summary>
		public static readonly List<string> openedURLs = new List<string>();

		public static void OpenURL(string url)
		{
			openedURLs.Add(url);
			Debug.Log("Open " + url);
		}

		/// <summary>Loads the build scene of that name beside the loaded ones; null when the build has
		/// no such scene.</summary>
		public static AsyncOperation LoadLevelAdditiveAsync(string levelName) =>
			SceneManagement.SceneManager.LoadAdditive(levelName);

		static Application()
		{
			Engine.Resetting += () => { openedURLs.Clear(); platform = RuntimePlatform.LinuxPlayer; };
		}
	}

	public static class Input
	{
		static readonly HashSet<string> down = new HashSet<string>();

		/// <summary>Host side: the key goes down in the next frame.</summary>
		public static void PressKey(string name) => down.Add(name);

		public static bool GetKeyDown(string name) => down.Contains(name);

		internal static void EndFrame() => down.Clear();
	}

	public class WaitForSeconds
	{
		public WaitForSeconds(float seconds) { }
	}

	[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
	public class HeaderAttribute : Attribute
	{
		public readonly string header;
		public HeaderAttribute(string header) { this.header = header; }
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponentAttribute : Attribute
	{
		public RequireComponentAttribute(Type requiredComponent) { }
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name { get; internal set; }
		public int buildIndex { get; internal set; }
		public bool IsValid() => name != null && SceneManager.loaded.Contains(buildIndex);
	}

	/// <summary>The set of loaded scenes, by name and build index. Scenes have no content here.</summary>
	public static class SceneManager
	{
		/// <summary>Host side: the build's scene names; a name's place is its build index.</summary>
		public static readonly List<string> buildScenes = new List<string>();
		internal static readonly List<int> loaded = new List<int>();

		static SceneManager()
		{
			Engine.Resetting += () => { buildScenes.Clear(); loaded.Clear(); };
		}

		public static int sceneCount => loaded.Count;

		public static Scene GetSceneAt(int index) => Make(loaded[index]);

		/// <summary>Loads the build scene alone, in place of every loaded one.</summary>
		public static void LoadScene(int sceneBuildIndex)
		{
			if (sceneBuildIndex < 0 || sceneBuildIndex >= buildScenes.Count) return;
			loaded.Clear();
			loaded.Add(sceneBuildIndex);
		}

		public static Scene GetSceneByBuildIndex(int buildIndex) =>
			loaded.Contains(buildIndex) ? Make(buildIndex) : new Scene { buildIndex = -1 };

		public static Scene GetSceneByName(string name)
		{
			int index = buildScenes.IndexOf(name);
			return GetSceneByBuildIndex(index);
		}

		public static AsyncOperation UnloadSceneAsync(int sceneBuildIndex)
		{
			if (!loaded.Remove(sceneBuildIndex)) return null;
			return new AsyncOperation { isDone = true };
		}

		internal static AsyncOperation LoadAdditive(string name)
		{
			int index = buildScenes.IndexOf(name);
			if (index < 0) return null;
			if (!loaded.Contains(index)) loaded.Add(index);
			return new AsyncOperation { isDone = true };
		}

		static Scene Make(int index) => new Scene { name = buildScenes[index], buildIndex = index };
	}
}

namespace UnityEngine.UI
{
	public class Graphic : Behaviour
	{
		public Color color = Color.white;
	}

	public class Text : Graphic
	{
		public string text = "";
	}

	public class Image : Graphic
	{
		public Sprite sprite;
	}
}

namespace UnityEngine.Playables
{
	public class PlayableAsset : ScriptableObject
	{
	}

	public class PlayableDirector : Behaviour
	{
		public PlayableAsset playableAsset;

		/// <summary>The timeline last played.</summary>
		public PlayableAsset played { get; private set; }

		public void Play(PlayableAsset asset)
		{
			playableAsset = asset;
			played = asset;
		}
	}
}

namespace UnityEngine.Timeline
{
	public class TimelineAsset : Playables.PlayableAsset
	{
	}
}
