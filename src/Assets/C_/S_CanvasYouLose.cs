/*
 * Loads scenes by name from the lose screen, either to replay or to return to the menu.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class S_CanvasYouLose : MonoBehaviour
{
    public void Replay()
    {
        SceneManager.LoadScene("2InGame");
    }

    public void MainMenu()
    {
        SceneManager.LoadScene("1MainMenu");
    }
}
