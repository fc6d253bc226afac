/*
 * A menu ship animation: 0.7 s after start it grows, then flies upward while shrinking, and loads
 * the Game scene once y reaches 400.2.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class shipMenu : MonoBehaviour
{
    public bool size;
    public bool into;
    public float x;
    public float y;
    public float i;

    void Start()
    {
        i = 1;
        StartCoroutine("wait");
    }

    void Update()
    {
        // i rises 0.01 per frame, so growth speed follows the frame rate. Starting at 1, the scale
        // reaches 1.4 after about 40 frames, and then the ship switches to flying off.
        if (size)
        {
            i += 0.01f;
            x = 1 * Time.deltaTime;
            y = x;
            if (transform.localScale.x < 1.4f)
            {
                transform.localScale = new Vector2(i + x, i + y);
            }
            else
            {
                size = false;
                into = true;
                x = 0;
                x = y;
            }
        }

        // The ship rises 250 units/s while i falls 0.02 per frame. Shrinking stops once the scale
        // drops below 0.1, but the ship keeps rising until the scene loads.
        if (into)
        {
            i -= 0.02f;
            x = 1 * Time.deltaTime;
            y = x;
            transform.position = new Vector2(transform.position.x, transform.position.y + 250 * Time.deltaTime);
            if (transform.localScale.x >= 0.1f)
            {
                transform.localScale = new Vector2(i - x, i - y);
            }

            if (transform.position.y >= 400.2f)
            {
                SceneManager.LoadScene("Game");
            }
        }
    }

    public IEnumerator wait()
    {
        yield return new WaitForSeconds(0.7f);
        size = true;
    }
}
