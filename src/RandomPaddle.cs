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
        if (hitCount >= 10)
        {
            gameObject.SetActive(false);
            Instantiate(this.paddleExplosion, transform.position, Quaternion.identity);
            hitCount = 0;
        }
        if (!gameObject.activeInHierarchy)
        {
            Invoke("ReactivatePaddle", 10);
        }
    }

    void RandomMovementOnXAxis()
    {
        var randomValue = Random.Range(1, 3);

        var rotationX = paddleTrans.rotation.x;
        rotationX = 0;
        var rotationWithX = paddleTrans.rotation;
        rotationWithX.x = rotationX;
        paddleTrans.rotation = rotationWithX;


        var rotationY = paddleTrans.rotation.y;
        rotationY = 0;
        var rotationWithY = paddleTrans.rotation;
        rotationWithY.y = rotationY;
        paddleTrans.rotation = rotationWithY;

        var rotationZ = paddleTrans.rotation.z;
        rotationZ = 0;
        var rotationWithZ = paddleTrans.rotation;
        rotationWithZ.z = rotationZ;
        paddleTrans.rotation = rotationWithZ;

        if (randomValue == 1)
        {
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
