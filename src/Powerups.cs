/*
 * Powerup pickup that awards the Player-tagged object a point when it touches it, then spawns the
 * attainedPowerUp effect where it stood and deactivates itself. It vibrates the device when the
 * Toggle preference is 1. Leaving the camera view also deactivates it. Start must run first to
 * cache the player's Player component.
 */
using UnityEngine;

[System.Serializable]
class Powerups : MonoBehaviour
{
    [SerializeField]
    Transform attainedPowerUp;
    GameObject player;
    Player playerScript;
    Rigidbody2D rig;

    // Use this for initialization
    protected void Start()
    {
        player = GameObject.FindWithTag("Player");
        rig = GetComponent<Rigidbody2D>();
        playerScript = player.GetComponent<Player>();
    }

    void TouchPlayer()
    {
        playerScript.IncrementPoints();
        Instantiate(attainedPowerUp, transform.position, Quaternion.identity);
        ResetObject();
        if (PlayerPrefs.GetInt("Toggle") == 1)
        {
            VibrateDevice();
        }
    }

    public void ResetObject()
    {
        // The object is only disabled, not destroyed, and is moved back to the world origin.
        gameObject.SetActive(false);
        transform.position = Vector3.zero;
    }

    public void OnBecameInvisible()
    {
        ResetObject();
    }

    void VibrateDevice()
    {
        Handheld.Vibrate();
    }

    protected void OnTriggerEnter2D(Collider2D touchedObject)
    {
        if (touchedObject.tag == "Player")
        {
            TouchPlayer();
        }
    }
}
