// Stand-in for the Rewired input package: players by id, each with named axes that a gamepad
// would feed. Nothing is read from a device here; the host sets the axes.
using System.Collections.Generic;
using UnityEngine;

namespace Rewired
{
	public static class ReInput
	{
		/// <summary>The players, made on first ask.</summary>
		public static readonly PlayerHelper players = new PlayerHelper();

		static ReInput()
		{
			Engine.Resetting += () => players.Clear();
		}
	}

	public sealed class PlayerHelper
	{
		readonly Dictionary<int, Player> byId = new Dictionary<int, Player>();

		internal PlayerHelper() { }

		/// <summary>The player of that id, the same object on every call.</summary>
		public Player GetPlayer(int playerId)
		{
			if (!byId.TryGetValue(playerId, out Player p))
			{
				p = new Player();
				byId[playerId] = p;
			}
			return p;
		}

		internal void Clear() => byId.Clear();
	}

	public sealed class Player
	{
		readonly Dictionary<string, float> axes = new Dictionary<string, float>();

		internal Player() { }

		/// <summary>The axis's value; 0 for an axis never fed.</summary>
		public float GetAxis(string actionName) =>
			actionName != null && axes.TryGetValue(actionName, out float v) ? v : 0f;

		/// <summary>Host side: what a gamepad would feed into the axis.</summary>
		public void SetAxis(string actionName, float value) => axes[actionName] = value;
	}
}
