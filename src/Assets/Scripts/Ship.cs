/*
 * The ship lands, turns collected items into seeds, and carries the player away after a win. It
 * descends until y 3.28, then shows the player and HUD, and 0.5 s later freezes time for the
 * tutorial panel. Entering with a carried item destroys the item and starts a 4 s timer that
 * widens the value bar. When the timer ends, standing in the trigger hands the player a seed
 * object. After a win, entering sets up, the ship rises, and the Menu scene loads at y 10.45.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Ship : Layers
{
    public GameObject value;
    public GameObject Oseed;
    public GameObject player;
    public GameObject Enemy;
    public GameObject glow;
    public float time;
    public float op;
    public bool Shipseed;
    public bool entryShip;
    public bool up;
    public bool opp;

    private void OnTriggerStay2D(Collider2D other)
    {
        if (other.tag == "Player")
        {
            // The handoff needs a finished timer, a pending seed and empty hands. Clearing
            // Shipseed makes it happen once per item.
            if (Shipseed && time <= 0 && other.GetComponent<Player>().colect == null)
            {
                other.GetComponent<Player>().seed = true;
                Shipseed = false;
                GameObject Os = Instantiate(Oseed);
                Os.transform.position = transform.position;
                other.GetComponent<Player>().colect = Os.transform;
                transform.GetChild(5).gameObject.SetActive(false);
                transform.GetChild(3).gameObject.SetActive(false);
                GameManager.Instance.audios.PlayOneShot(GameManager.Instance.clips[4]);
                // The bar is reset to zero width for the next item.
                value.transform.localScale = new Vector2(0, value.transform.localScale.y);
                if (GameManager.Instance.tutorial == 2)
                {
                    GameManager.Instance.Tutorial();
                }
            }
        }
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        // Any carried item that is not a seed starts processing: the 4 s timer and an empty bar.
        if (other.tag == "Player" && other.GetComponent<Player>().colect != null && !other.GetComponent<Player>().seed)
        {
            time = 4;
            value.transform.localScale = new Vector2(0, value.transform.localScale.y);
            Shipseed = true;
            // Sets the glow to fade down from its current alpha.
            opp = true;
            transform.GetChild(5).gameObject.SetActive(true);
            if (GameManager.Instance.tutorial == 1)
            {
                GameManager.Instance.Tutorial();
            }
            Destroy(other.GetComponent<Player>().colect.gameObject);
        }

        // Checked separately, so a winning player who enters with an item both hands it in and
        // starts the departure.
        if (other.tag == "Player")
        {
            if (GameManager.Instance.win)
            {
                up = true;
                GameManager.Instance.audios.PlayOneShot(GameManager.Instance.clips[6]);
                GameManager.Instance.EnterShip = true;
                PlayerPrefs.SetInt("initial", 1);
            }

        }
    }

    void Update()
    {

        // op rises at 1 per second until alpha reaches 1, then opp flips and it falls back to 0,
        // so one pulse takes about 2 s.
        if (glow.GetComponent<SpriteRenderer>().color.a < 1 && !opp)
        {
            glow.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, op += 1 * Time.deltaTime);
        }

        if (glow.GetComponent<SpriteRenderer>().color.a >= 1 && !opp)
        {
            opp = true;
        }

        if (glow.GetComponent<SpriteRenderer>().color.a > 0 && opp)
        {
            glow.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, op += -1 * Time.deltaTime);
        }

        if (glow.GetComponent<SpriteRenderer>().color.a <= 0 && opp)
        {
            opp = false;
        }

        Layer();

        if (up)
        {
            transform.GetChild(2).gameObject.SetActive(true);
            // Rises at 0.8 units/s while the player is hidden and frozen.
            transform.position = new Vector2(transform.position.x, transform.position.y + 0.8f * Time.deltaTime);
            player.SetActive(false);
            player.GetComponent<Player>().move = false;

            if (transform.position.y >= 10.45)
            {
                SceneManager.LoadScene("Menu");
            }
        }

        // Landing descends at 0.8 units/s. entryShip, set by push, ends both the descent and the
        // reveal. The activeInHierarchy check stops the reveal from repeating during the 0.5 s
        // before push finishes.
        if (transform.position.y > 3.28f && !entryShip)
        {
            transform.position = new Vector2(transform.position.x, transform.position.y - 0.8f * Time.deltaTime);
        }
        else
        {
            if (!entryShip)
            {
                transform.GetChild(2).gameObject.SetActive(false);
                if (!player.activeInHierarchy)
                {
                    player.SetActive(true);
                    GameManager.Instance.time.gameObject.SetActive(true);
                    GameManager.Instance.timerslider.gameObject.SetActive(true);
                    GameManager.Instance.btn_pause.SetActive(true);

                    GameManager.Instance.arrows[0].SetActive(true);

                    StartCoroutine("push");
                    GameManager.Instance.value.enabled = true;
                    GameManager.Instance.bar.enabled = true;
                }
            }
        }

        // The bar widens 2.5 units/s up to 9.993882, which takes about 4 s (9.99 / 2.5), matching
        // the timer.
        if (time > 0 && Shipseed)
        {
            time -= 1 * Time.deltaTime;
            if (value.transform.localScale.x < 9.993882f)
            {
                transform.GetChild(3).gameObject.SetActive(false);
                value.transform.localScale = new Vector2(value.transform.localScale.x + 2.5f * Time.deltaTime, value.transform.localScale.y);
            }

        }

        // Clamping time to 0 makes this completion step run once per item: it plays clips[3],
        // shows child 3 and snaps the bar to full.
        if (time < 0 && Shipseed)
        {
            time = 0;
            GameManager.Instance.audios.PlayOneShot(GameManager.Instance.clips[3]);
            transform.GetChild(3).gameObject.SetActive(true);
            value.transform.localScale = new Vector2(9.993882f, value.transform.localScale.y);
        }

    }

    /// <summary>
    /// WaitForSeconds uses scaled time, so the wait ends before the freeze; GameManager resumes
    /// time on a key press.
    /// </summary>
    public IEnumerator push()
    {
        yield return new WaitForSeconds(0.5f);
        Time.timeScale = 0;
        GameManager.Instance.containerTutorial.SetActive(true);
        entryShip = true;
    }

}
