/*
 * Destroys the object LifeTime seconds after Start; if SpawnAfterDead is set, Update waits out
 * that time instead, then spawns the prefab at this position with the prefab's own rotation.
 */
using UnityEngine;

namespace MagicalFX
{
	public class FX_LifeTime : MonoBehaviour
	{
		public float LifeTime = 3.0f;
		public GameObject SpawnAfterDead;

		private float timeTemp;

		private void Start ()
		{
			if (SpawnAfterDead == null)
			{
				Destroy(gameObject, LifeTime);
			}else
			{
				timeTemp = Time.time;
			}
		}

		private void Update()
		{
			if (SpawnAfterDead!=null)
			{
				if (Time.time > timeTemp + LifeTime)
				{
					Destroy(gameObject);
					Instantiate(SpawnAfterDead,transform.position, SpawnAfterDead.transform.rotation);
				}
			}
		}

	}




}
