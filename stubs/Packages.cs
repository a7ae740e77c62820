// Stand-ins for three small asset-store packages whose components the scenes hold: a rain
// renderer, a radar's target id and a jigsaw puzzle's controller. Nothing is drawn; each keeps
// only the fields its callers set.
using UnityEngine;

namespace DigitalRuby.RainMaker
{
	/// <summary>A rain renderer (RainMaker): how hard it rains, 0 to 1.</summary>
	public class RainScript : MonoBehaviour
	{
		public float RainIntensity;
	}
}

/// <summary>A radar package's target id: the target's class and whether it is the player.</summary>
public class FX_3DRadar_RID : MonoBehaviour
{
	public int[] MainClass = new int[1];
	public bool IsPlayer;
}

/// <summary>A jigsaw package's puzzle controller, named only.</summary>
public class PPPuzzleController : MonoBehaviour
{
}
