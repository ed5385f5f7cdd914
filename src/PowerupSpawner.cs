/*
 * Repeatedly reactivates one randomly chosen object from a preset list and moves it to a random x
 * from -8 to 7 at height 4.
 */
using UnityEngine;

[System.Serializable]
internal class PowerupSpawner : MonoBehaviour
{
	[SerializeField]private Transform[] objectsToSpawn;
	[SerializeField]private float spawningStart = 20f;
	[SerializeField]private float spawnRate = 30f;

	public virtual void Start ()
	{
		// The method is looked up by name, so renaming SpawnRandomObject silently stops spawning.
		InvokeRepeating ("SpawnRandomObject", spawningStart, spawnRate);
	}
	
	public virtual int GenerateRandomValue ()
	{
		// The int overload excludes the maximum, so for 3 objects the result is 0, 1 or 2.
		return UnityEngine.Random.Range (0, objectsToSpawn.Length);
	}
	
	public virtual void SpawnRandomObject ()
	{
		var getRandomIndex = GenerateRandomValue ();
		objectsToSpawn[getRandomIndex].gameObject.SetActive(true);
		objectsToSpawn[getRandomIndex].position = new Vector2 (UnityEngine.Random.Range (-8, 8), 4);
	}
}
