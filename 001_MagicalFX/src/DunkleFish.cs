using UnityEngine;

/// <summary>
/// A fish the meat eaters catch in the water. Once eaten it reappears at another of its spawns.
/// </summary>
public class DunkleFish : MonoBehaviour {

	public Transform[] FishSpawns;

	public void NewSpawn () {
		int SpawnNo = Random.Range(0, FishSpawns.Length);
		if(FishSpawns[SpawnNo].position == transform.position) {
			SpawnNo = (SpawnNo + 1) % FishSpawns.Length;
		}
		transform.position = FishSpawns[SpawnNo].position;
	}
}
