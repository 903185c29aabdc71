/*
 * Holds the score, high score and step interval for one game session, reached through the static
 * instance. Start turns the stored Dificultat into a step time and a score multiplier, and
 * IncrementarPunts keeps both score labels current.
 */
using UnityEngine;
using UnityEngine.UI;

public class S_GameManager : MonoBehaviour
{
    public int score;
    public int highScore;
    public float velocitat;
    public Text scoreText;
    public Text highScoreText;

    int dificultat;

    public static S_GameManager instance;

    private void Awake()
    {
        instance = this;
    }

    void Start()
    {
        scoreText.text = "Score: " + score.ToString();
        if (PlayerPrefs.HasKey("HighScore"))
        {
            highScore = PlayerPrefs.GetInt("HighScore");
        }
        else
        {
            PlayerPrefs.SetInt("HighScore",0);
        }
        highScoreText.text = "High Score: " + highScore.ToString();
        // Only the values 0, 1 and 2 are matched; any other value keeps velocitat as serialized
        // and leaves dificultat at 0, so points then add nothing.
        if (PlayerPrefs.GetFloat("Dificultat") ==0)
        {
            velocitat = 0.2f;
            dificultat = 1;
        }
        else if (PlayerPrefs.GetFloat("Dificultat") ==1)
        {
            velocitat = 0.1f;
            dificultat = 2;
        }
        else if (PlayerPrefs.GetFloat("Dificultat") ==2)
        {
            velocitat = 0.05f;
            dificultat = 3;
        }
        // The result is the number of seconds per step; for example, Dificultat 1 gives 0.1, which
        // becomes 0.2.
        velocitat = velocitat * 2;
    }

    public void IncrementarPunts(int punts)
    {
        // Example: 5 punts at dificultat 3 adds 15.
        score = score + punts*dificultat;
        scoreText.text = "Score: " + score.ToString();
        if(score > highScore)
        {
            highScore = score;
            highScoreText.text = "High Score: " + highScore.ToString();
        }
    }
}
