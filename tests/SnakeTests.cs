using System.Linq;
using UnityEngine;
using Xunit;

// One class: the engine's state is static. Each test gives PlayerPrefs the keys it relies on.
public class SnakeTests
{
    // The board ends the screen: rows z = 17 to 2, of 32 cells and a line end.
    const int Board = 16 * 33 - 1;
    /// <summary>
    /// xUnit makes a new instance for each test, so this starts at 0; moves % 4 picks Circle's next
    /// key, so later calls carry on the same turn order.
    /// </summary>
    int moves;

    static (int, int) Head(string screen)
    {
        // This is the offset into the board, which starts at z = 17, x = 0: the start head (15,
        // 10) gives 7 × 33 + 15 = 246, read back as (246 % 33, 17 − 246 / 33).
        int cell = screen.IndexOf('@') - screen.Length + Board;
        return (cell % 33, 17 - cell / 33);
    }

    static int Count(string screen, char cell) => screen[^Board..].Count(c => c == cell);

    static Transform First(string tag) => Engine.objects.First(o => o.tag == tag).transform;

    static string Play(int dificultat)
    {
        PlayerPrefs.SetFloat("Dificultat", dificultat);
        Program.Start();
        return Program.Command("click Play");
    }

    // Easy: round the 2 by 2 cells from (15, 10) up, a key then a move every 4 frames.
    string Circle(int count)
    {
        string screen = "";
        for (int end = moves + count; moves < end; moves++)
        {
            // W, D, S and A turn up (z + 1), right, down and left, round x 15 to 16 and z 10 to
            // 11; the key's own frame plus 3 makes the 4 frames of one easy move.
            Program.Command("key " + "WDSA"[moves % 4]);
            screen = Program.Command("frames 3");
        }
        return screen;
    }

    [Fact]
    public void SettingsSaveTheDifficulty()
    {
        PlayerPrefs.SetFloat("Dificultat", 1);
        Assert.Contains("Settings hidden", Program.Start());
        Assert.StartsWith("commands:", Program.Command("click Pause"));
        Assert.EndsWith("Settings\nSlider = 1", Program.Command("click Settings"));
        Program.Command("slide 5");
        Assert.EndsWith("Settings hidden\nSlider hidden = 2", Program.Command("click Back"));
        Assert.Equal(2, PlayerPrefs.GetFloat("Dificultat"));
    }

    [Fact]
    public void PlayOpensTheGame()
    {
        PlayerPrefs.SetInt("HighScore", 7);
        string screen = Play(0);
        Assert.StartsWith("2InGame\nPauseMenu hidden\nAndroid\nScore = Score: 0\nHigh Score = High Score: 7", screen);
        Assert.Equal((1, 2, 1, 92), (Count(screen, '@'), Count(screen, 'o'), Count(screen, '*'), Count(screen, '#')));
    }

    [Theory]
    [InlineData(0, 4)]
    [InlineData(1, 2)]
    [InlineData(2, 1)]
    public void TheSnakeMovesAtItsSpeed(int dificultat, int frames)
    {
        Play(dificultat);
        // Command's frame after the load plus 2 × frames − 2 gives 2 × frames − 1 frames, holding
        // one move to x = 14; the next frame brings the second.
        Assert.Equal((14, 10), Head(Program.Command("frames " + (2 * frames - 2))));
        Assert.Equal((13, 10), Head(Program.Command("frames 1")));
    }

    [Fact]
    public void ButtonsTurnTheSnake()
    {
        Play(2);
        // RightBtn would reverse the leftward snake, so it keeps going to x = 13; UpBtn then turns
        // it up.
        Assert.Equal((13, 10), Head(Program.Command("click RightBtn")));
        Assert.Equal((13, 11), Head(Program.Command("click UpBtn")));
    }

    [Fact]
    public void KeysTurnTheSnake()
    {
        Play(2);
        Assert.Equal((13, 10), Head(Program.Command("key D")));
        Assert.Equal((13, 11), Head(Program.Command("key W")));
        Program.Command("key A");
        Assert.Equal((12, 12), Head(Program.Command("key UpArrow")));
    }

    [Fact]
    public void FoodScoresAndGrows()
    {
        PlayerPrefs.SetInt("HighScore", 1);
        Play(1);
        First("Food").position = new Vector3(14, 0, 10);
        string screen = Program.Command("frames 1");
        Assert.Contains("Score: 2\nHigh Score = High Score: 2\n", screen);
        Assert.Equal(0, Count(screen, '*'));
        screen = Program.Command("frames 2");
        Assert.Equal((3, 1, 92), (Count(screen, 'o'), Count(screen, '*'), Count(screen, '#')));
    }

    [Fact]
    public void SpecialFoodComesAndGoes()
    {
        PlayerPrefs.SetInt("HighScore", 100);
        Play(0);
        First("Food").position = new Vector3(1, 0, 3);
        Assert.Equal(0, Count(Circle(24), '$'));
        Assert.Equal(1, Count(Circle(1), '$'));
        First("SpecialFood").position = new Vector3(30, 0, 16);
        // Put at (30, 16), away from the loop, it is still there 11 moves (44 frames) after it was
        // first seen, and gone 3 moves later.
        Assert.Equal(1, Count(Circle(11), '$'));
        Assert.Equal(0, Count(Circle(3), '$'));
        Circle(11);
        First("SpecialFood").position = new Vector3(16, 0, 10);
        // Move 50 is S (50 % 4 = 2), from (16, 11) down onto (16, 10), where the special food was
        // put.
        Assert.Contains("Score: 5\nHigh Score = High Score: 100\n", Circle(1));
    }

    [Fact]
    public void WallsAndBodyKill()
    {
        PlayerPrefs.SetInt("HighScore", 0);
        Play(2);
        First("Food").position = new Vector3(13, 0, 10);
        Program.Command("frames 2");
        First("Food").position = new Vector3(1, 0, 3);
        // The head is at (12, 10) after those 2 frames, so the 12th frame takes it into the wall
        // at x = 0.
        Assert.StartsWith("3YouLose", Program.Command("frames 12"));
        Assert.Equal(3, PlayerPrefs.GetInt("HighScore"));
        Play(2);
        First("Snake").position = new Vector3(13, 0, 10);
        Assert.StartsWith("3YouLose", Program.Command("frames 1"));
    }

    [Fact]
    public void PauseStopsTime()
    {
        PlayerPrefs.SetInt("HighScore", 0);
        Play(0);
        First("Food").position = new Vector3(14, 0, 10);
        Assert.StartsWith("2InGame paused\nPauseMenu\n", Program.Command("click Pause"));
        // Paused frames pass no time: only the first frame has counted, and the first move comes
        // at the 4th.
        Assert.Equal((15, 10), Head(Program.Command("frames 8")));
        Program.Command("click Resume");
        // The first frame, Resume's frame and these 2 make 4: the first move, onto the food at
        // (14, 10).
        Assert.Contains("Score: 1", Program.Command("frames 2"));
        Program.Command("click Pause");
        Assert.StartsWith("1MainMenu\n", Program.Command("click MainMenu"));
        Assert.Equal((1, 1), (Time.timeScale, PlayerPrefs.GetInt("HighScore")));
    }

    [Fact]
    public void YouLoseButtons()
    {
        Play(2);
        Program.Command("frames 14");
        Assert.Contains("Score: 0", Program.Command("click Replay"));
        Program.Command("frames 14");
        Assert.StartsWith("1MainMenu\n", Program.Command("click MainMenu"));
    }

    [Fact]
    public void ResetHighScore()
    {
        PlayerPrefs.SetInt("HighScore", 5);
        Program.Start();
        Program.Command("click ResetHighScore");
        Assert.Contains("High Score: 0", Program.Command("click Play"));
    }
}
