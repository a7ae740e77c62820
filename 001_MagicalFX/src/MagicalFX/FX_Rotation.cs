/*
 * Rotates by Speed degrees each physics step, not per second.
 */
using UnityEngine;

namespace MagicalFX
{
	public class FX_Rotation : MonoBehaviour
	{

		public Vector3 Speed = Vector3.up;
		void FixedUpdate ()
		{
			transform.Rotate(Speed);
		}


	}
}
