/*
 * Spins the attached transform about its z axis at rotationSpeed degrees per second, independent
 * of frame rate.
 */
using UnityEngine;

[System.Serializable]
public class Rotation : MonoBehaviour
{
    Transform trans;
    public float rotationSpeed = 0.0f;

    public void Start()
    {
        trans = GetComponent<Transform>();
    }

    public void Update()
    {
        trans.Rotate(0, 0, Time.deltaTime * rotationSpeed);
    }
}
