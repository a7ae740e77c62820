/*
 * Spawns one copy of the Skill prefab at start, placed Distance ahead of this object and Offset to
 * its side. If the prefab carries FX_SpawnDirection, Offset is first recomputed from that
 * component's Number.
 */
using UnityEngine;

namespace MagicalFX
{
    public class RaisingWall : MonoBehaviour
    {
        public GameObject Skill;

        public float Offset = -7;

        public float Distance = 2;

        void Start()
        {
            if (Skill != null)
            {
                FX_SpawnDirection SDscript = Skill.GetComponent<FX_SpawnDirection>();

                if (SDscript)
                {
                    // Example: Number 5 gives 5 / 2f = 2.5, which the cast truncates to 2, so
                    // Offset becomes -2. This replaces the inspector value.
                    Offset = - (int)(SDscript.Number / 2f);
                }
            }
            Raising();
        }

        void Raising()
        {
            if (Skill != null)
            {
                GameObject instance = (GameObject)Instantiate(Skill, transform.position + (transform.forward * Distance) + (transform.right * Offset), Skill.transform.rotation);
                // Setting forward after Instantiate overrides the prefab rotation passed above, so
                // the copy faces along this object's right axis.
                instance.transform.forward = transform.right;
            }    
        }
    }
}
