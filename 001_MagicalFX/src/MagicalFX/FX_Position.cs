/*
 * When Normal is set, Start drops the object onto the surface below via a downward raycast,
 * placing it at the hit point plus Offset and facing forward along the normal.
 */
using UnityEngine;

namespace MagicalFX
{
	public class FX_Position : MonoBehaviour
	{
		public bool Normal = false;
		public SpawnMode Mode;
		public Vector3 Offset = new Vector3 (0, 0.001f, 0);


		private void Start ()
		{
            if (this.Normal)
                this.PlaceNormal(this.transform.position);
		}

        public void PlaceNormal(Vector3 position)
        {
            RaycastHit hit;
            var ray = Physics.Raycast(position, -Vector3.up * 100, out hit);
            if (ray)
            {
                this.transform.position = hit.point + Offset;
                this.transform.forward = hit.normal;
            }
            else
                this.transform.position = position + Offset;
        }

	}




}
