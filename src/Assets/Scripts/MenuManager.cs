/*
 * Button handlers for the menu scene: close a panel, load a scene by name, and toggle the credits
 * panel.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class MenuManager : MonoBehaviour
{
    public bool isPause;
    public GameObject credits;
    public void closed(GameObject panelclose)
    {
        panelclose.SetActive(false);
    }

    public void startScene(string nameScene)
    {
        SceneManager.LoadScene(nameScene);
    }

    void Start()
    {
        
    }

    /// <summary>
    /// Each call shows or hides credits, and isPause records whether it is shown.
    /// </summary>
    public void paused(GameObject panelPause)
    {
        if (isPause)
        {
            credits.SetActive(false);
            isPause = false;
        }
        else
        {
            credits.SetActive(true);
            isPause = true;
        }
    }
}
