/*
 * A projectile that flies along its right axis at 8 units/s, is destroyed after 10 s, and keeps
 * its first child unrotated. Start always sets speed to 8, whatever the inspector value.
 */
using UnityEngine;

public class Shoot : MonoBehaviour
{
    public Rigidbody2D rb;
    [Range(1, 4)]
    public float speed;

    void Start()
    {
        speed = 8;
        rb = GetComponent<Rigidbody2D>();
        rb.velocity = transform.right * speed;
        Destroy(gameObject, 10);
    }

    void Update()
    {
        transform.GetChild(0).eulerAngles = new Vector3(0, 0, 0);
    }

}
