/*
 * At start, multiplies the existing scale by a random factor between ScaleMin and ScaleMax.
 */
using UnityEngine;

namespace MagicalFX
{
	public class FX_RandomScale : MonoBehaviour
	{

		public float ScaleMin = 0;
		public float ScaleMax = 1;
		void Start ()
		{
			transform.localScale *= Random.Range (ScaleMin, ScaleMax);
		}
	}
}
