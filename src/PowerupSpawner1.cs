/*
 * Every spawnSpeed seconds, starting 20 seconds after Start, clones one of four powerup prefabs at
 * a fixed point on y = 5. Each prefab has an equal chance.
 */
using UnityEngine;

[System.Serializable]
class PowerupSpawner1 : MonoBehaviour
{
    public Transform object1;
    public Transform object2;
    public Transform object3;
    public Transform object4;
    public float spawnSpeed = 30;

    void SpawnObjects()
    {
        // Integer Random.Range excludes its upper bound, so this gives 0 to 3 and exactly one
        // branch below runs.
        var randomValue = Random.Range(0, 4);
        if (randomValue < 1)
        {
            Instantiate(object1, new Vector2(0, 5), object1.rotation);
        }

        if (randomValue >= 1 && randomValue < 2)
        {
            Instantiate(object2, new Vector2(3, 5), object2.rotation);
        }

        if (randomValue >= 2 && randomValue < 3)
        {
            Instantiate(object3, new Vector2(-3, 5), object3.rotation);
        }

        if (randomValue >= 3 && randomValue <= 4)
        {
            Instantiate(object4, new Vector2(-2, 5), object4.rotation);
        }
    }

    public void Start()
    {
        InvokeRepeating("SpawnObjects", 20, spawnSpeed);
    }
}
