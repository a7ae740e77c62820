/*
 * Gives its Rigidbody one push of Force along the object's forward axis when it starts.
 */
using UnityEngine;

namespace MagicalFX
{
	[RequireComponent(typeof(Rigidbody))]
	 
	public class FX_AddForceForward : MonoBehaviour {
		public float Force=300.0f;

		void Start () {
			if (GetComponent<Rigidbody>())GetComponent<Rigidbody>().AddForce(transform.forward*Force);
		}
	}
}
