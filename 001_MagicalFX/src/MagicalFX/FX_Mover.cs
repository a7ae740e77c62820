/*
 * Moves the object forward at Speed units per second after a random start tilt of up to ±Noise
 * degrees per axis.
 */
using UnityEngine;

namespace MagicalFX
{
	[RequireComponent(typeof(Rigidbody))]
	public class FX_Mover : MonoBehaviour
	{

		public float Speed = 1f;
		public Vector3 Noise = Vector3.zero;
		public float Damping = 0.3f;

		private Quaternion direction;
		private void Start ()
		{
			// The heading is captured before the noise tilt, so FixedUpdate eases rotation back
			// toward it by the Damping fraction each step.
			direction = Quaternion.LookRotation (transform.forward * 1000f);

			transform.Rotate(new Vector3(Random.Range(-Noise.x, Noise.x), Random.Range(-Noise.y, Noise.y), Random.Range(-Noise.z, Noise.z)));



		}

		private void FixedUpdate ()
		{
			transform.rotation = Quaternion.Lerp(transform.rotation, direction, Damping);
			transform.position += transform.forward*Speed*Time.fixedDeltaTime;
		}
	}



}
