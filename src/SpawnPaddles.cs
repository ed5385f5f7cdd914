/*
 * Every five seconds, starting five seconds after Start, draws a random number and activates one
 * of four paddle objects; a paddle that is already active simply stays active.
 */
using UnityEngine;

[System.Serializable]
class SpawnPaddles : MonoBehaviour
{
    [SerializeField]
    GameObject paddle1;
    [SerializeField]
    GameObject paddle2;
    [SerializeField]
    GameObject paddle3;
    [SerializeField]
    GameObject paddle4;
    GameObject player;
    Player playerScript;

    // Use this for initialization
    protected void Start()
    {
        player = GameObject.FindWithTag("Player");
        playerScript = player.GetComponent<Player>();
        // The method is named by string, so renaming ActivatePaddle would stop these calls without
        // a compile error.
        InvokeRepeating("ActivatePaddle", 5, 5);
    }

    int GenerateRandomValue()
    {
        // Integer Random.Range excludes its upper bound, so this yields 0 to 4.
        return Random.Range(0, 5);
    }

    void ActivatePaddle()
    {

        // 0 activates paddle1, 1 or 2 paddle2, 3 paddle3 and 4 paddle4, so paddle2 comes up twice
        // as often as each other paddle.
        var randomValue = GenerateRandomValue();

        if (randomValue < 1)
        {
            paddle1.SetActive(true);
        }
        if (randomValue >= 1 && randomValue <= 2)
        {
            paddle2.SetActive(true);
        }
        if (randomValue > 2 && randomValue <= 3)
        {
            paddle3.SetActive(true);
        }
        if (randomValue > 3)
        {
            paddle4.SetActive(true);
        }


    }
}
