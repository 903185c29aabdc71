// The start: it does Unity's part for the scripts in src/Assets/C_. It builds the scenes in code,
// reads typed commands and prints the screen as text after each.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    static GameObject food, specialFood, body;
    /// <summary>
    /// Maps a button name to the script that a click calls its method on; Build refills it for each
    /// scene.
    /// </summary>
    static Dictionary<string, MonoBehaviour> buttons = new();
    /// <summary>
    /// The open scene's UI objects, in creation order, which is the order Screen lists them in.
    /// </summary>
    static List<GameObject> ui = new();
    /// <summary>
    /// Set only in the main menu; in other scenes it is null, and a slide command falls through to
    /// the usage text.
    /// </summary>
    static Slider slider;

    public static void Main()
    {
        Console.WriteLine(Start());
        for (string line; (line = Console.ReadLine()) != null;)
        {
            Console.WriteLine(Command(line));
        }
    }

    // The prefabs are made before the first load, so no scene holds them. A cell is named as the board shows it.
    public static string Start()
    {
        Time.timeScale = 1;
        food = Cell("*", "Food", 0, 0);
        food.AddComponent<S_Food>().punts = 1;
        specialFood = Cell("$", "SpecialFood", 0, 0);
        S_SpecialFood special = specialFood.AddComponent<S_SpecialFood>();
        special.punts = 2;
        special.puntets = 3;
        special.timeToDie = 5;
        body = Cell("o", "Snake", 0, 0);
        Engine.build = Build;
        Engine.Load("1MainMenu");
        return Screen();
    }

    public static string Command(string line)
    {
        string[] words = line.Split(' ');
        // A line that is not exactly two words leaves the name empty, which every branch below
        // rejects, so the usage text comes back.
        string scene = Engine.scene, name = words.Length == 2 ? words[1] : "";
        if (words[0] == "click" && buttons.TryGetValue(name, out MonoBehaviour script))
        {
            // GetMethod with a bare name sees public methods only, so each button name must be a
            // public method of its script.
            script.GetType().GetMethod(name).Invoke(script, null);
            // SceneManager only records a requested scene; this frame is what loads it.
            Engine.Frame();
        }
        else if (words[0] == "key" && Enum.TryParse(name, out KeyCode key) && Enum.IsDefined(key))
        {
            // The key counts as pressed for this one frame; Frame clears the set at its end.
            Engine.keys.Add(key);
            Engine.Frame();
        }
        else if (words[0] == "slide" && slider != null && int.TryParse(name, out int n))
        {
            // No frame runs; 5 is clamped to 2 and -1 to 0.
            slider.value = Math.Clamp(n, 0, 2);
        }
        else if (words[0] == "frames" && int.TryParse(name, out int count))
        {
            for (int i = 0; i < count; i++)
            {
                Engine.Frame();
            }
        }
        else
        {
            return "commands: click NAME, key NAME, slide N, frames N";
        }
        // Load runs at the end of a frame and sends only Awake, so this extra frame gives the new
        // scene its Start and a first Update before printing.
        if (Engine.scene != scene)
        {
            Engine.Frame();
        }
        return Screen();
    }

    static void Build(string scene)
    {
        buttons.Clear();
        ui.Clear();
        slider = null;
        if (scene == "1MainMenu")
        {
            S_CanvasController canvas = new GameObject("Canvas").AddComponent<S_CanvasController>();
            canvas.settingsScreen = Ui("Settings", canvas);
            // A child of Settings, so it shows as hidden whenever Settings is.
            canvas.slider = slider = Ui("Slider", canvas.settingsScreen.transform).AddComponent<Slider>();
            Buttons(canvas, "Play Settings Back ResetHighScore");
        }
        else if (scene == "2InGame")
        {
            S_CanvasInGame canvas = new GameObject("Canvas").AddComponent<S_CanvasInGame>();
            Ui("PauseMenu", canvas);
            Ui("Android", canvas);
            S_GameManager manager = new GameObject("GameManager").AddComponent<S_GameManager>();
            manager.scoreText = Ui("Score", canvas).AddComponent<Text>();
            manager.highScoreText = Ui("High Score", canvas).AddComponent<Text>();
            S_FoodManager foodManager = new GameObject("FoodManager").AddComponent<S_FoodManager>();
            foodManager.menjar = new[] { food };
            foodManager.menjarEspecial = new[] { specialFood };
            // Head at (15, 10) with body cells at x = 16 and 17; only the body cells carry the
            // Snake tag.
            S_Snake snake = Cell("@", "Untagged", 15, 10).AddComponent<S_Snake>();
            snake.cos = body;
            snake.blocks = new List<GameObject> { snake.gameObject, Cell("o", "Snake", 16, 10), Cell("o", "Snake", 17, 10) };
            // Walls fill just the border of x 0 to 31 and z 2 to 17: 32 + 32 + 14 + 14 = 92 cells.
            for (int x = 0; x <= 31; x++)
            {
                for (int z = 2; z <= 17; z++)
                {
                    if (x == 0 || x == 31 || z == 2 || z == 17)
                    {
                        Cell("#", "Wall", x, z);
                    }
                }
            }
            Buttons(canvas, "Pause Resume MainMenu");
            Buttons(snake, "UpBtn DownBtn LeftBtn RightBtn");
        }
        else
        {
            Buttons(new GameObject("Canvas").AddComponent<S_CanvasYouLose>(), "Replay MainMenu");
        }
    }

    static GameObject Cell(string name, string tag, int x, int z)
    {
        GameObject cell = new GameObject(name);
        cell.tag = tag;
        cell.transform.position = new Vector3(x, 0, z);
        // Frame checks only objects with a Collider for meetings, so every cell can trigger one.
        cell.AddComponent<Collider>();
        return cell;
    }

    static GameObject Ui(string name, Component parent)
    {
        GameObject o = new GameObject(name);
        o.transform.parent = parent.transform;
        ui.Add(o);
        return o;
    }

    static void Buttons(MonoBehaviour script, string names)
    {
        foreach (string name in names.Split(' '))
        {
            buttons[name] = script;
        }
    }

    static string Screen()
    {
        string screen = Engine.scene + (Time.timeScale == 0 ? " paused" : "");
        foreach (GameObject o in ui)
        {
            screen += "\n" + o.name + (o.activeInHierarchy ? "" : " hidden");
            screen += o.GetComponent<Text>() is Text text ? " = " + text.text : o == slider?.gameObject ? " = " + slider.value : "";
        }
        // Rows run from z = 17 down to 2, 32 cells each; outside 2InGame the condition stops the
        // loop at once, so no board is printed.
        for (int z = 17; z >= 2 && Engine.scene == "2InGame"; z--)
        {
            screen += "\n";
            for (int x = 0; x <= 31; x++)
            {
                // When objects share a cell, the one added to Engine.objects last is drawn.
                GameObject cell = Engine.objects.LastOrDefault(o => o.transform.position == new Vector3(x, 0, z));
                screen += cell == null ? "." : cell.name;
            }
        }
        return screen;
    }
}
