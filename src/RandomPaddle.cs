/*
 * Paddle that gets a random horizontal shove every 10 seconds, starting at once. Once hitCount
 * reaches 10 it is disabled and an explosion is spawned, and the paddle asks to be reactivated 10
 * seconds later. hitCount is only read and reset here; this class never raises it.
 */
using UnityEngine;

[System.Serializable]
class RandomPaddle : MonoBehaviour
{
    Rigidbody2D paddleRigidbody;
    GameObject player;
    Player playerScript;
    Transform paddleTrans;
    [HideInInspector]
    public int hitCount = 0;
    public GameObject paddleExplosion;
    // Use this for initialization
    protected void Start()
    {
        player = GameObject.FindWithTag("Player");
        paddleTrans = GetComponent<Transform>();
        playerScript = player.GetComponent<Player>();
        paddleRigidbody = GetComponent<Rigidbody2D>();
        InvokeRepeating("RandomMovementOnXAxis", 0, 10);
    }

    protected void Update()
    {
        // Order matters: the object is deactivated first, so the activeInHierarchy test just below
        // sees it inactive in the same frame and requests ReactivatePaddle after 10 seconds.
        if (hitCount >= 10)
        {
            gameObject.SetActive(false);
            Instantiate(paddleExplosion, transform.position, Quaternion.identity);
            // Clearing the count means the paddle returns with zero hits.
            hitCount = 0;
        }
        if (!gameObject.activeInHierarchy)
        {
            Invoke("ReactivatePaddle", 10);
        }
    }

    void RandomMovementOnXAxis()
    {
        // Integer bounds give 1 or 2: 1 pushes left, 2 pushes right.
        var randomValue = Random.Range(1, 3);

        // Clears the rotation's x, y and z components in turn, writing the rotation back after
        // each step.
        var rotationWithX = paddleTrans.rotation;
        rotationWithX.x = 0;
        paddleTrans.rotation = rotationWithX;


        var rotationWithY = paddleTrans.rotation;
        rotationWithY.y = 0;
        paddleTrans.rotation = rotationWithY;

        var rotationWithZ = paddleTrans.rotation;
        rotationWithZ.z = 0;
        paddleTrans.rotation = rotationWithZ;

        if (randomValue == 1)
        {
            // The push is added only when the paddle is not already moving that way; for example,
            // a velocity.x of -3 skips the left push.
            if (!(paddleRigidbody.velocity.x < 0))
            {
                paddleRigidbody.AddForce(Vector2.left * 200000);
            }
        }
        else
        {
            if (!(paddleRigidbody.velocity.x > 0))
            {
                paddleRigidbody.AddForce(Vector2.right * 200000);
            }
        }
    }

    protected void ReactivatePaddle()
    {
        gameObject.SetActive(true);
    }

    void KillPaddles()
    {
        paddleRigidbody.gravityScale = 100.0f;
        player.GetComponent<Rigidbody2D>().isKinematic = false;
    }
}
