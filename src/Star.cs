/*
 * Keeps a physics-driven star in play by pushing it away from each wall it touches, swaps in a
 * pulse animation for 1.3 seconds when a ball hits it, and hides the star after 10 hits,
 * scheduling it to return 10 seconds later.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
class Star : MonoBehaviour
{
    [SerializeField]
    RuntimeAnimatorController pulseController;
    /// <summary>
    /// Public so other components can raise it; nothing in this class increments it.
    /// </summary>
    [HideInInspector]
    public int hitCount = 0;

    protected void Update()
    {
        if (hitCount >= 10)
        {
            gameObject.SetActive(false);
            hitCount = 0;
        }
        // Unity stops calling Update on an inactive object, so this branch runs in the frame the
        // star was just deactivated above, scheduling one reactivation.
        if (!gameObject.activeInHierarchy)
        {
            Invoke("ReactivateStar", 10);
        }
    }

    public void ReactivateStar()
    {
        gameObject.SetActive(true);
    }

    /// <summary>
    /// Declared as a coroutine so the ball case can wait; each wall tag adds a force of 10 pointing
    /// away from that wall.
    /// </summary>
    protected IEnumerator OnCollisionEnter2D(Collision2D walls)
    {
        if (walls.collider.tag == "LeftWall")
        {
            GetComponent<Rigidbody2D>().AddForce(Vector3.right * 10);
        }

        if (walls.collider.tag == "RightWall")
        {
            GetComponent<Rigidbody2D>().AddForce(Vector3.left * 10);
        }

        if (walls.collider.tag == "TopWall")
        {
            GetComponent<Rigidbody2D>().AddForce(Vector3.down * 10);
        }

        if (walls.collider.tag == "Barrier")
        {
            GetComponent<Rigidbody2D>().AddForce(Vector3.up * 10);
        }

        if (walls.collider.tag == "Ball")
        {
            GetComponent<Animator>().runtimeAnimatorController = pulseController;
            yield return new WaitForSeconds(1.3f);
            // Clearing the controller leaves the Animator with none until the next ball hit.
            GetComponent<Animator>().runtimeAnimatorController = null;
        }
    }
}
