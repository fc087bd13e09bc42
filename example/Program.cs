// Unity's part at run time: builds the scene, runs the frames and turns typed commands into touches,
// keys and the steering axis; after each command it prints what is on the screen.
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    const string Usage = "Commands: click NAME [N], key NAME, steer V SECONDS, wait SECONDS, quit";

    /// <summary>
    /// Loops until input ends or a line reads quit; a handled command advances frames and then
    /// prints the screen, while an unknown or malformed one prints Usage and skips the print.
    /// </summary>
    public static void Main()
    {
        Scene.Build();
        // The scene loads before the first touch: the shop needs a few frames to make its buttons.
        Run(0.1f);
        string line;
        while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            // An empty line leaves no words, so words[0] throws IndexOutOfRangeException, which
            // the catch below turns into Usage.
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            try
            {
                switch (words[0])
                {
                    case "click":
                        // The optional third word picks among buttons that share a name, counting
                        // from 1: "click X 2" is the second active button named X.
                        Button button = Scene.FindButton(words[1], words.Length > 2 ? int.Parse(words[2]) : 1);
                        if (button == null)
                            Console.WriteLine("No active button " + words[1]);
                        else if (!button.interactable)
                            Console.WriteLine(words[1] + " is not interactable");
                        else
                            button.onClick.Invoke();
                        // A frame runs even when the click was refused, so the printed screen
                        // always comes one update later.
                        Engine.Frame();
                        break;
                    case "key":
                        // An unknown key name makes Enum.Parse throw ArgumentException, which is
                        // caught below.
                        Input.PressKey(Enum.Parse<KeyCode>(words[1]));
                        Engine.Frame();
                        break;
                    case "steer":
                        Input.SetAxis("Horizontal", Number(words[1]));
                        Run(Number(words[2]));
                        // The axis goes back to 0 so the player stops drifting during later waits
                        // and clicks.
                        Input.SetAxis("Horizontal", 0);
                        break;
                    case "wait":
                        Run(Number(words[1]));
                        break;
                    default:
                        Console.WriteLine(Usage);
                        continue;
                }
            }
            catch (Exception e) when (e is FormatException || e is ArgumentException || e is IndexOutOfRangeException)
            {
                Console.WriteLine(Usage);
                continue;
            }
            PrintScreen();
        }
        Engine.Quit();
    }

    /// <summary>
    /// Invariant culture makes "0.5" parse the same whatever the machine's locale.
    /// </summary>
    static float Number(string word) => float.Parse(word, CultureInfo.InvariantCulture);

    static void Run(float seconds)
    {
        // The frame count is seconds over deltaTime, rounded: with a deltaTime of 0.02, Run(0.1f)
        // gives 5 frames, and a span under half a frame gives none.
        for (int i = 0; i < Math.Round(seconds / Time.deltaTime); i++)
            Engine.Frame();
    }

    static void PrintScreen()
    {
        Console.WriteLine("---- screen ----");
        // Lists texts, renderers with position, scale and material, each Animator bool and whether
        // an AudioSource is on; other components are skipped.
        foreach (GameObject obj in Engine.Active())
            foreach (Component component in obj.Components)
            {
                if (component is Text text)
                    Console.WriteLine(obj.name + ": \"" + text.text.Replace("\n", " / ") + "\"");
                else if (component is MeshRenderer renderer)
                    Console.WriteLine(obj.name + " at " + obj.transform.position + " size " + obj.transform.localScale + ": " + renderer.material?.name);
                else if (component is Animator animator)
                    foreach (var flag in animator.Bools)
                        Console.WriteLine(obj.name + " " + flag.Key + ": " + flag.Value);
                else if (component is AudioSource source)
                    Console.WriteLine(obj.name + " AudioSource: " + (source.enabled ? "on" : "off"));
            }
        Console.WriteLine("----------------");
    }
}
