/*
 * Shakes the attached camera. Start registers it with the static CameraEffect and stores its rest
 * position, and each Update offsets that position by a fast cosine oscillation that decays toward
 * zero.
 */
using UnityEngine;

namespace MagicalFX
{
	public class FX_Camera : MonoBehaviour {
		Vector3 positionTemp;
		Vector3 forcePower;
		void Start () {
			CameraEffect.CameraFX=this;
			positionTemp=transform.position;
		}

		public void Shake(Vector3 power)
		{
			forcePower=-power;
		}
		void Update () {
			forcePower=Vector3.Lerp(forcePower,Vector3.zero,Time.deltaTime*5);
			// The position is rebuilt from the stored rest point every frame, so other movement of
			// this camera is overwritten.
			transform.position=positionTemp+new Vector3(Mathf.Cos(Time.time*80)*forcePower.x,Mathf.Cos(Time.time*80)*forcePower.y,Mathf.Cos(Time.time*80)*forcePower.z);
		}
	}

	public static class CameraEffect
	{
		public static FX_Camera CameraFX;
		
		public static void Shake(Vector3 power)
		{
			if (CameraFX!=null) CameraFX.Shake(power);
		}	
	}
}
