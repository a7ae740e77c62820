using UnityEngine;

namespace MagicalFX
{
	/// <summary>
	/// Spawns Number copies of FXSpawn in a row, one unit apart along its forward.
	/// </summary>
	public class FX_SpawnDirection : MonoBehaviour
	{
		public GameObject FXSpawn;
		public int Number = 10;

		void Start ()
		{
			for (int i = 0; i < Number; i++)
			{
				Instantiate(FXSpawn, transform.position + transform.forward * i, FXSpawn.transform.rotation);
			}
		}
	}
}
