/*
 * Spins the object about Z by 0.2 degrees each frame, so the spin speed follows the frame rate.
 */
using UnityEngine;

public class Planet : MonoBehaviour
{
    public float z;
    public float i;

    void Update()
    {
        i += 0.2f;
        transform.rotation = Quaternion.Euler(transform.rotation.x, transform.rotation.y, i + 0.01f);

    }
}
