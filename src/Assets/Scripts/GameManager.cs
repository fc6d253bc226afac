/*
 * Scene-wide controller for a level, reached through the static Instance set in Awake. It holds
 * the HUD, audio and shared state that Player, Ship and Enemy read and write: countdown seconds,
 * life, gameover, take (seeds planted), tutorial step and EnterShip. Each frame it refreshes the
 * timer text and slider and counts seconds down. On death, timeout or boarding the ship, it fades
 * the Fade image to black and loads the Menu scene, and it marks a win after three plantings. Ship
 * holds the game at timeScale 0 until a key press resumes it.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using TMPro;

public class GameManager : MonoBehaviour
{
    public GameObject Ship;
    public GameObject Player;
    public GameObject containerGameOver;
    public GameObject btn_pause;
    public GameObject containerTutorial;
    public GameObject Enemy;
    public GameObject Fade;
    public GameObject[] arrows;
    public AudioSource musics;
    public AudioSource audios;
    public SpriteRenderer value;
    public SpriteRenderer bar;
    public AudioClip[] clips;
    public Slider timerslider;
    public int level;
    public int seedMax;
    public int seeds;
    public int tutorial;
    public int life;
    public int take;
    public TextMeshProUGUI time;
    public float minutes;
    public float op;
    public float seconds;
    public bool isPause;
    public bool gameover;
    public bool win;
    public bool EnterShip;
    public static GameManager Instance;
    private void Awake()
    {
        Instance = this;
    }
    void Start()
    {
        life = 1;
        seconds = 65;

        // The slider runs from 0 to 3 and shows seeds, matching the three plantings needed to win.
        timerslider.maxValue = 3;
        // GetInt returns 0 when the key is absent, so a first run starts the tutorial at step 0.
        tutorial = PlayerPrefs.GetInt("tutorial");

        time.gameObject.SetActive(false);
        timerslider.gameObject.SetActive(false);
        btn_pause.SetActive(false);
        Player.GetComponent<Player>().move = true;
        Instance.audios.PlayOneShot(Instance.clips[6]);
        Instance.musics.PlayOneShot(Instance.clips[7]);
    }

    public void GoMenu()
    {
        Time.timeScale = 1;
        SceneManager.LoadScene("Menu");
    }

    /// <summary>
    /// Toggles the pause panel and freezes or resumes scaled time; isPause also stops the any-key
    /// check in Update from resuming while paused.
    /// </summary>
    public void paused(GameObject panelPause)
    {
        if (isPause)
        {
            panelPause.SetActive(false);
            Time.timeScale = 1;
            isPause = false;
        }
        else
        {
            panelPause.SetActive(true);
            Time.timeScale = 0;
            isPause = true;
        }
    }

    /// <summary>
    /// Step 1 shows arrows[1], step 3 shows arrows[2], and step 4 hides it; step 2 changes no
    /// arrow. Callers only call this when tutorial holds the previous step, so each step advances
    /// once.
    /// </summary>
    public void Tutorial()
    {
        tutorial += 1;
        if (tutorial == 1)
        {
            arrows[0].SetActive(false);
            arrows[1].SetActive(true);
        }
        if (tutorial == 3)
        {
            arrows[1].SetActive(false);
            arrows[2].SetActive(true);
        }
        if (tutorial == 4)
        {
            arrows[2].SetActive(false);
        }

    }

    void Update()
    {
        timerslider.value = seeds;
        time.text = seconds.ToString("00");

        // op grows 0.5 per second, so the fade takes about 2 s. The fade only starts once gameover
        // is set, but the scene loads whenever alpha reaches 1.
        if (life == 0 || seconds <= 0)
        {
            if (Fade.GetComponent<Image>().color.a < 1 && GameManager.Instance.gameover)
            {
                Fade.GetComponent<Image>().color = new Color(0, 0, 0, op += 0.5f * Time.deltaTime);
            }
            if (Fade.GetComponent<Image>().color.a >= 1)
            {
                SceneManager.LoadScene("Menu");
            }
        }

        // Boarding fades the same way without needing gameover, and it adds to the same op as the
        // death fade.
        if (EnterShip)
        {
            if (Fade.GetComponent<Image>().color.a < 1)
            {
                Fade.GetComponent<Image>().color = new Color(0, 0, 0, op += 0.5f * Time.deltaTime);
            }
            if (Fade.GetComponent<Image>().color.a >= 1)
            {
                SceneManager.LoadScene("Menu");
            }
        }

        // Stays true every frame after the third planting; Ship reads win when the player enters
        // it.
        if (take >= 3)
        {
            arrows[1].SetActive(true);
            win = true;
            PlayerPrefs.SetInt("win", 1);
        }

        // Player watches for seconds <= 0 to trigger the timeout death.
        if (seconds > 0)
        {
            seconds -= 1 * Time.deltaTime;
        }

        if (Input.anyKey)
        {
            // A timeScale other than 1 while not paused means Ship's push coroutine froze the game
            // for the tutorial panel. The first key press resumes time, hides the panel, starts
            // the enemy's timed fire and pushes the player.
            if (Time.timeScale != 1 && !isPause)
            {
                Time.timeScale = 1;
                Instance.containerTutorial.SetActive(false);
                Enemy.GetComponent<Enemy>().active = true;
                Player.GetComponent<Rigidbody2D>().AddForce(new Vector2(50, -50));
            }
        }

    }
}
