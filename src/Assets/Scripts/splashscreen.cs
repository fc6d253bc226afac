/*
 * A splash image that waits 2 s and then fades its alpha from 1 to 0 at 0.5 per second, about 2 s.
 * toggle turns on once alpha falls to 0.1, and a click loads the Select scene after 2 s.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class splashscreen : MonoBehaviour
{
    public Image image;
    float op;
    /// <summary>
    /// Serialized so the inspector can show them, though they stay private to scripts.
    /// </summary>
    [SerializeField] bool toggle;
    [SerializeField] bool active;
    void Start()
    {
        op = 1;
        StartCoroutine("wait");
    }

    void Update()
    {
        if(op > 0 && active)
        {
            op -= 0.5f * Time.deltaTime;
            image.color = new Color(image.color.r, image.color.g, image.color.b, op);
        }

        if (op <= 0.1f)
        {
            if(toggle == false) toggle = true;
        }
    }

    public void OnClick()
    {
        StartCoroutine("CallMenu");
    }

    public IEnumerator CallMenu()
    {
        yield return new WaitForSeconds(2);
        SceneManager.LoadScene("Select");
    }

    public IEnumerator wait()
    {
        yield return new WaitForSeconds(2);
        active = true;
    }
}
