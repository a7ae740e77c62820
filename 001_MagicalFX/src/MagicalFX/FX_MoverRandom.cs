/*
 * Each physics step moves the object forward at Speed units per second, plus a fresh random jitter
 * of up to ±Noise per axis.
 */
using UnityEngine;

namespace MagicalFX
{
	public class FX_MoverRandom : MonoBehaviour
	{

		public float Speed = 1f;
		public Vector3 Noise = Vector3.zero;

		private void Start ()
		{



		}

		private void FixedUpdate ()
		{
			transform.position += transform.forward*Speed*Time.fixedDeltaTime;
			transform.position += new Vector3(Random.Range(-Noise.x, Noise.x), Random.Range(-Noise.y, Noise.y), Random.Range(-Noise.z, Noise.z))*Time.fixedDeltaTime;

		}
	}



}
