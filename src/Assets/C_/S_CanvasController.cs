/*
 * Runs the main menu. On wake it hides the settings panel and writes default Dificultat and
 * HighScore preferences if they are missing. It loads the game scene, and it copies the difficulty
 * between PlayerPrefs and the slider as the settings panel opens and closes.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class S_CanvasController : MonoBehaviour
{
    public GameObject settingsScreen;
    public Slider slider;

    private void Awake()
    {
        settingsScreen.SetActive(false);
        if (!PlayerPrefs.HasKey("Dificultat"))
        {
            PlayerPrefs.SetFloat("Dificultat", 0);
        }
        if (!PlayerPrefs.HasKey("HighScore"))
        {
            PlayerPrefs.SetFloat("HighScore", 0);
        }
    }

    public void Play()
    {
        SceneManager.LoadScene(1);
    }

    public void Settings()
    {
        settingsScreen.SetActive(true);
        if (PlayerPrefs.HasKey("Dificultat"))
        {
            slider.value = PlayerPrefs.GetFloat("Dificultat");
        }
    }

    public void Back()
    {
        // S_GameManager reads this saved value when the game scene starts.
        PlayerPrefs.SetFloat("Dificultat", slider.value);
        settingsScreen.SetActive(false);
    }

    public void ResetHighScore()
    {
        PlayerPrefs.SetInt("HighScore", 0);
    }

}
