/*
 * The player character: it moves from the input axes, pulls one carried item toward itself, and
 * plants seeds. Touching a "Tools" object sets colect. Carrying that into the Ship turns it into a
 * seed, because Ship sets seed and replaces colect. Pressing Jump on a "Dirty" trigger while
 * holding the seed plants a tree and raises GameManager's take and seeds. A "Shoot" hit or the
 * countdown reaching zero kills the player and runs the wait coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Player : Soul
{
    public int coin;
    public int points;
    public string local;
    public bool seed;
    public bool planting;
    public Transform colect;
    public GameObject tree;
    public GameObject[] locals;
    public GameObject[] colliders;

    void Start()
    {
        life = 1;
        mana = 3;
        speed = 3;
    }

    void Update()
    {
        Layer();

        if (move)
        {
            Move();
        }

        // Each frame the carried object covers a speed × deltaTime share of the remaining gap,
        // about 5% at speed 3 and 60 fps, so it eases in behind the player.
        if (colect != null || seed)
        {
            colect.transform.position = Vector2.Lerp(new Vector2(colect.transform.position.x, colect.transform.position.y), new Vector2(transform.position.x, transform.position.y), speed * Time.deltaTime);
        }

        // The gameover check makes the timeout death run once.
        if (GameManager.Instance.seconds <= 0 && !GameManager.Instance.gameover)
        {
            move = false;
            GameManager.Instance.gameover = true;
            GameManager.Instance.life = 0;
            GameManager.Instance.audios.PlayOneShot(GameManager.Instance.clips[0]);
            GetComponent<Animator>().SetBool("death", true);
            rb.velocity = Vector2.zero;
            StartCoroutine("wait");
        }
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        // A pickup happens only when the player holds no seed and the ship is not processing one;
        // the colect null check keeps it to one item.
        if (other.tag == "Tools" && !seed && !GameManager.Instance.Ship.GetComponent<Ship>().Shipseed)
        {
            if (colect == null)
            {
                colect = other.transform;
                points += 10;
                other.GetComponent<Animator>().SetTrigger("take");
                GameManager.Instance.audios.PlayOneShot(GameManager.Instance.clips[4]);

                if (GameManager.Instance.tutorial == 0)
                {
                    GameManager.Instance.Tutorial();
                }
            }
        }

        // Same death sequence as the timeout, and the projectile is destroyed.
        if (other.tag == "Shoot")
        {
            move = false;
            GameManager.Instance.gameover = true;
            GameManager.Instance.life = 0;
            GameManager.Instance.audios.PlayOneShot(GameManager.Instance.clips[0]);
            GetComponent<Animator>().SetBool("death", true);
            rb.velocity = Vector2.zero;
            Destroy(other.gameObject);
            StartCoroutine("wait");
        }

    }

    /// <summary>
    /// While inside a patch, planting stays true and local holds the patch's name; leaving clears
    /// planting but keeps local.
    /// </summary>
    private void OnTriggerStay2D(Collider2D other)
    {
        if (other.tag == "Dirty")
        {
            planting = true;
            local = other.name;
        }
    }

    private void OnTriggerExit2D(Collider2D other)
    {
        if (other.tag == "Dirty")
        {
            planting = false;
        }
    }

    void Move()
    {
        // Axis values run from -1 to 1, so at speed 3 each axis tops out at 3 units/s.
        rb.velocity = new Vector2(Input.GetAxis("Horizontal") * speed, Input.GetAxis("Vertical") * speed);

        if (rb.velocity.x != 0 || rb.velocity.y != 0)
        {
            GetComponent<Animator>().SetBool("walk", true);
        }
        else
        {
            GetComponent<Animator>().SetBool("walk", false);
        }

        // Facing only changes on nonzero x, so the sprite keeps its last horizontal direction when
        // stopped or moving vertically.
        if (rb.velocity.x < 0)
        {
            GetComponent<SpriteRenderer>().flipX = true;
        }

        if (rb.velocity.x > 0)
        {
            GetComponent<SpriteRenderer>().flipX = false;
        }

        if (Input.GetButtonDown("Jump"))
        {
            if (seed)
            {
                if (planting)
                {
                    GameManager.Instance.audios.PlayOneShot(GameManager.Instance.clips[5]);
                    if (GameManager.Instance.tutorial == 3)
                    {
                        GameManager.Instance.Tutorial();
                    }
                    GameManager.Instance.take += 1;
                    seed = false;

                    // The patch name picks which locals entry to show and which collider to
                    // disable. A name other than these three skips this step but still plants.
                    if (local == "dirty1")
                    {
                        locals[0].SetActive(true);
                        colliders[0].SetActive(false);
                    }
                    if (local == "dirty2")
                    {
                        locals[1].SetActive(true);
                        colliders[1].SetActive(false);
                    }
                    if (local == "dirty3")
                    {
                        locals[2].SetActive(true);
                        colliders[2].SetActive(false);
                    }

                    GameObject tr = Instantiate(tree);
                    tr.transform.position = new Vector2(transform.position.x, transform.position.y);
                    GameManager.Instance.seeds += 1;
                    Destroy(colect.gameObject);
                }

            }
        }

    }

    /// <summary>
    /// Plays clips[1], then after 2 s of scaled time sets life to 0 again, which keeps
    /// GameManager's fade-out condition true.
    /// </summary>
    public IEnumerator wait()
    {
        GameManager.Instance.audios.PlayOneShot(GameManager.Instance.clips[1]);
        yield return new WaitForSeconds(2f);
        GameManager.Instance.life = 0;

    }

}
