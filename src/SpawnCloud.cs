/*
 * Creates maxClouds clouds once at Start, parents each one to this object, and gives each the
 * spawn-time range to use as its random wait before every pass.
 */
using UnityEngine;

public class SpawnCloud : MonoBehaviour {

	public GameObject prefab;

	public int maxClouds = 5;
	public float minSpawntime = 2f;
	public float maxSpawntime = 10f;

	void Start ()
	{
		DoSpawnClouds();
	}

	// Spawn clouds in the sky
	void DoSpawnClouds ()
	{
		for (int i = 0; i < maxClouds; i++) {
			InstantiateNewCloud ();
		}
	}

	void InstantiateNewCloud ()
	{
		var cloud = (GameObject) Instantiate(prefab);

		cloud.transform.parent = this.transform;

		cloud.GetComponent<RandomCloudController>().SetWaitingTime(minSpawntime, maxSpawntime);
	}
}
