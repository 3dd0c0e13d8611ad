using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Console = System.Console;

/// <summary>
/// Plays Unity's part: builds the scenes, loads the menu and runs the frame loop on commands typed
/// one a line.
/// </summary>
public static class Program
{
    const string Usage = "commands: press NAME, tap X Y, wait SECONDS, show, quit";

    public static void Main()
    {
        Start();
        Console.WriteLine(Usage);
        string line;
        while ((line = Console.ReadLine()) != null && Run(line.Split(' ', System.StringSplitOptions.RemoveEmptyEntries)))
        {
        }
    }

    public static void Start()
    {
        Scenes.Register();
        SceneManager.LoadScene(0);
        Engine.Frame();
    }

    /// <summary>
    /// Runs one command; false at quit.
    /// </summary>
    static bool Run(string[] words)
    {
        string command = words.FirstOrDefault();
        if (command == "press" && words.Length == 2)
        {
            Press(words[1]);
        }
        else if (command == "tap" && words.Length == 3 && float.TryParse(words[1], out float x) && float.TryParse(words[2], out float y))
        {
            Tap(x, y);
        }
        else if (command == "wait" && words.Length == 2 && float.TryParse(words[1], out float seconds))
        {
            Wait(seconds);
        }
        else if (command == "show")
        {
            Show();
        }
        else if (command == "quit")
        {
            return false;
        }
        else
        {
            Console.WriteLine(Usage);
        }
        return true;
    }

    /// <summary>
    /// Presses the button of that name if it is active and interactable, then runs a frame.
    /// </summary>
    public static void Press(string name)
    {
        Button button = Object.FindObjectsOfType<Button>().FirstOrDefault(b => b.gameObject.name == name && b.interactable);
        if (button == null)
        {
            Console.WriteLine(name + " is not there to press");
        }
        button?.onClick.Invoke();
        Engine.Frame();
    }

    /// <summary>
    /// A tap at a screen point in pixels, from the bottom left, for the frame that it runs.
    /// </summary>
    public static void Tap(float x, float y)
    {
        Input.Press(new Vector3(x, y, 0));
        Engine.Frame();
    }

    public static void Wait(float seconds)
    {
        for (int i = 0; i < seconds / Engine.Step; i++)
        {
            Engine.Frame();
        }
    }

    /// <summary>
    /// Prints every active text and button, and each house with its stage, look, arrow and the
    /// screen point to tap it at.
    /// </summary>
    static void Show()
    {
        foreach (Text text in Object.FindObjectsOfType<Text>())
        {
            Console.WriteLine(text.gameObject.name + ": " + text.text);
        }
        foreach (Button button in Object.FindObjectsOfType<Button>())
        {
            Console.WriteLine("[" + button.gameObject.name + "]" + (button.interactable ? "" : " (locked)"));
        }
        foreach (House house in Object.FindObjectsOfType<House>())
        {
            Vector3 point = Camera.main.WorldToScreenPoint(house.transform.position);
            string arrow = house.arrow.activeSelf ? house.arrow.GetComponent<SpriteRenderer>().color.ToString() : "none";
            Console.WriteLine($"house at {point.x} {point.y}: stage {house.stages}, {house.rend.sprite.name} {house.rend.color}, arrow {arrow}");
        }
    }
}
