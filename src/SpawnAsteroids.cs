/*
 * Repeatedly spawns one of five asteroid prefabs at screen-edge points converted to world space
 * through gameCamera. OnEnable sets the two lower spawn heights from the Difficulty preference and
 * starts spawning after spawnStart seconds, repeating every spawnSpeed seconds. StopAsteroidSpawns
 * cancels this. asteroids needs at least five entries, and each index is tied to its own spawn
 * point.
 */
using UnityEngine;

[System.Serializable]
class SpawnAsteroids : MonoBehaviour
{
    public Transform[] asteroids;
    public Camera gameCamera;
    public float spawnSpeed = 2;
    public float spawnStart = 5;
    [Tooltip("The value which is multiplied by the screen height")]
    public float spawnPositionY1 = 0.3f;
    [Tooltip("The value which is multiplied by the screen height")]
    public float spawnPositionY2 = 0.48f;

    protected void OnEnable()
    {
        // Difficulty 1 puts the lower rows highest, 2 lower, and 3 or 4 lowest, matching the field
        // defaults. Any other value keeps the Inspector values.
        if (PlayerPrefs.GetInt("Difficulty") == 1)
        {
            spawnPositionY1 = 0.45f;
            spawnPositionY2 = 0.63f;
        }

        if (PlayerPrefs.GetInt("Difficulty") == 2)
        {
            spawnPositionY1 = 0.35f;
            spawnPositionY2 = 0.53f;
        }

        if (PlayerPrefs.GetInt("Difficulty") == 3 || PlayerPrefs.GetInt("Difficulty") == 4)
        {
            spawnPositionY1 = 0.3f;
            spawnPositionY2 = 0.48f;
        }

        InvokeRepeating("SpawnObjects", spawnStart, spawnSpeed);
    }

    void SpawnObjects()
    {
        // Gives 0 to 4, one value per prefab and spawn point, each with a one-in-five chance.
        var randomValue = Random.Range(0, 5);
        // Points are inset 47 pixels from the right edge or 45 from the left. For example, on a
        // 1080x1920 screen at Difficulty 2, the third point is at (1033, 672) before conversion.
        Vector2 randomAsteroidPos = gameCamera.ScreenToWorldPoint(new Vector3(Screen.width - 47, (Screen.height * 0.7f),
                                                         gameCamera.nearClipPlane));
        Vector2 randomAsteroidPos1 = gameCamera.ScreenToWorldPoint(new Vector3(45, (Screen.height * 0.7f),
                                                         gameCamera.nearClipPlane));
        Vector2 randomAsteroidPos2 = gameCamera.ScreenToWorldPoint(new Vector3(Screen.width - 47, (Screen.height * spawnPositionY1),
                                                         gameCamera.nearClipPlane));
        Vector2 randomAsteroidPos3 = gameCamera.ScreenToWorldPoint(new Vector3(45, (Screen.height * spawnPositionY1),
                                                        gameCamera.nearClipPlane));
        Vector2 randomAsteroidPos4 = gameCamera.ScreenToWorldPoint(new Vector3(45, (Screen.height * spawnPositionY2),
                                                         gameCamera.nearClipPlane));


        if (randomValue < 1)
        {
            Instantiate(asteroids[0], randomAsteroidPos, asteroids[0].rotation);
        }

        if (randomValue >= 1 && randomValue < 2)
        {
            Instantiate(asteroids[1], randomAsteroidPos1, asteroids[1].rotation);
        }

        if (randomValue >= 2 && randomValue < 3)
        {
            Instantiate(asteroids[2], randomAsteroidPos2, asteroids[2].rotation);
        }

        if (randomValue >= 3 && randomValue < 4)
        {
            Instantiate(asteroids[3], randomAsteroidPos3, asteroids[3].rotation);
        }

        if (randomValue >= 4 && randomValue <= 5)
        {
            Instantiate(asteroids[4], randomAsteroidPos4, asteroids[4].rotation);
        }
    }

    public void StopAsteroidSpawns()
    {
        Debug.Log("Asteroid spawning has been terminated");
        // Only future spawns stop; asteroids already created stay in the scene.
        CancelInvoke("SpawnObjects");
    }
}
