/*
 * A black hole switches itself off once hitCount reaches ten and schedules its reactivation ten
 * seconds later; Ball's pull skips it while it is inactive.
 */
using UnityEngine;

[System.Serializable]
class BlackHole : MonoBehaviour
{
    [HideInInspector]
    public int hitCount = 0;

    protected void Update()
    {
        if (hitCount >= 10)
        {
            gameObject.SetActive(false);
            hitCount = 0;
        }
        if (!gameObject.activeInHierarchy)
        {
            Invoke("ReactivateBlackHole", 10);
        }
    }

    public void ReactivateBlackHole()
    {
        gameObject.SetActive(true);
    }
}
