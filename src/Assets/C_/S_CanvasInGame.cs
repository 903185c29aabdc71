/*
 * Handles the in-game pause menu through Time.timeScale, which freezes everything driven by
 * Time.deltaTime, and saves the high score when leaving for the main menu.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class S_CanvasInGame : MonoBehaviour
{
    GameObject menuPause;
    GameObject menuAndroid;
    void Start()
    {
        menuPause = transform.Find("PauseMenu").gameObject;
        menuPause.SetActive(false);
        menuAndroid = transform.Find("Android").gameObject;
        menuAndroid.SetActive(true);
    }

    void Update()
    {
       
    }

    public void Resume()
    {
        transform.Find("PauseMenu").gameObject.SetActive(false);
        Time.timeScale = 1;
    }

    public void MainMenu()
    {
        // Time.timeScale is global and survives scene loads, so it is reset before leaving a
        // paused game.
        Time.timeScale = 1;
        if(S_GameManager.instance.score > PlayerPrefs.GetInt("HighScore"))
        {
            PlayerPrefs.SetInt("HighScore", S_GameManager.instance.score);
        }
        SceneManager.LoadScene(0);
    }

    public void Pause()
    {
        menuPause.SetActive(true);
        Time.timeScale = 0;
    }
}
