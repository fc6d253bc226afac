/*
 * An enemy that turns every frame to face the player and spawns copies of the projectile prefab
 * along that facing. It fires in two separate ways. Once GameManager sets active, a repeating
 * countdown of time seconds fires one shot, but only if the player can still move. Separately, and
 * without checking active, a cycle waits 12 seconds and then fires a burst of three shots. Each
 * shot plays clips[2] through GameManager's shared audio source.
 */
using UnityEngine;

public class Enemy : MonoBehaviour
{
    public GameObject player;
    public float time;
    public float time3;
    public float countdown;
    public float count;
    public bool active;
    public Vector3 target;
    public GameObject projetil;

    void Start()
    {
        time = 3;
        time3 = 12;
        countdown = time;
    }

    void Update()
    {
        Timer();
        Aim();

        // When the 12 s wait ends, three shots go out 0.5 s apart as count goes 0→1→2→3. The next
        // expiry resets count and restarts the 12 s wait, so the first shot of each burst comes
        // every 13.5 s (12 + 3 × 0.5).
        if (time3 > 0)
        {
            time3 -= 1 * Time.deltaTime;
        }
        else
        {
            if (count < 3)
            {
                time3 = 0.5f;
                count += 1;
                shoot();
            }
            else
            {
                count = 0;
                time3 = 12;
            }
        }
    }

    void Timer()
    {
        if (active)
        {
            if (countdown > 0)
            {
                countdown -= 1 * Time.deltaTime;
            }
            else
            {
                // The countdown resets before the player checks, so a missing or frozen player
                // only skips that shot and the timer keeps cycling.
                countdown = time;
                if (player != null)
                {
                    if (player.GetComponent<Player>().move)
                    {
                        shoot();
                    }
                }

            }
        }

    }

    void Aim()
    {
        if (player != null)
        {
            target = player.transform.position;
            Vector3 diferenca = target - transform.position;
            // Atan2 gives the angle from the +X axis in degrees, from -180 to 180. Rotating about
            // Z points the object's right axis at the player, and shoot copies that rotation onto
            // the projectile.
            float rotacaoZ = Mathf.Atan2(diferenca.y, diferenca.x) * Mathf.Rad2Deg;
            transform.rotation = Quaternion.AngleAxis(rotacaoZ, Vector3.forward);

            // For a rotation about Z, the quaternion's z is sin(angle/2). So z > 0.75 holds only
            // for angles between about 97 and 180 degrees, and aiming down-left gives a negative z
            // with no flip.
            if (transform.rotation.z > 0.75)
            {
                GetComponent<SpriteRenderer>().flipY = true;
            }
            else
            {
                GetComponent<SpriteRenderer>().flipY = false;
            }
        }
    }

    void shoot()
    {
        GameManager.Instance.audios.PlayOneShot(GameManager.Instance.clips[2]);
        GameObject tiro = Instantiate(projetil);
        tiro.transform.position = transform.position;
        tiro.transform.rotation = transform.rotation;
    }

}
