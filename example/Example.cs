// The example: does the Unity player's part. It registers the two scenes, loads the menu and turns
// the typed commands on standard input into keyboard, mouse and UI input.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Example
{
    /// <summary>
    /// Reads one command per line until standard input ends or Engine.quit is set. An exception
    /// from a command, such as a missing argument or an unknown key name, only prints its message,
    /// and the loop goes on with the next line.
    /// </summary>
    public static void Main()
    {
        Start();
        string line;
        while (!Engine.quit && (line = Console.ReadLine()) != null)
        {
            try
            {
                Run(line);
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }
        }
    }

    /// <summary>
    /// Resets the quit flag and the input state, and registers the menu as build index 0 and the
    /// game as 1. It then loads 0 and runs one frame, so the menu scripts get Awake and Start
    /// before the first command.
    /// </summary>
    public static void Start()
    {
        Engine.quit = false;
        Input.axes.Clear();
        Input.held.Clear();
        Input.mousePosition = Vector3.zero;
        Engine.scenes[0] = Scenes.Menu;
        Engine.scenes[1] = Scenes.Game;
        Engine.Load(0);
        Engine.Step();
    }

    public static void Run(string line)
    {
        // A blank or space-only line gives no words, so FirstOrDefault yields null and the null
        // case does nothing.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        switch (words.FirstOrDefault())
        {
            case null:
                break;
            case "wait":
                // Runs Math.Round(seconds / 0.02) frames, so "wait 1" runs 50.
                Engine.Run(Number(words[1]));
                break;
            case "axis":
                Input.axes[words[1]] = Number(words[2]);
                break;
            case "hold":
                Input.held.Add(Enum.Parse<KeyCode>(words[1]));
                break;
            case "release":
                // Release marks a key as up for one frame, and only if it was held.
                Input.Release(Enum.Parse<KeyCode>(words[1]));
                break;
            case "mouse":
                Input.mousePosition = new Vector3(Number(words[1]), Number(words[2]), 0);
                break;
            case "call":
                Call(words);
                break;
            case "show":
                foreach (GameObject obj in Engine.Live().Where(o => o.name.StartsWith(words[1])))
                {
                    Console.WriteLine(obj.name + " " + obj.transform.position);
                }
                break;
            default:
                Console.WriteLine("unknown command: " + words[0]);
                break;
        }
    }

    // What a button or slider does: calls the method on a component of the named object.
    static void Call(string[] words)
    {
        GameObject obj = Engine.Live().FirstOrDefault(o => o.name == words[1]) ?? throw new ArgumentException("no object " + words[1]);
        MonoBehaviour behaviour = obj.GetComponents<MonoBehaviour>().FirstOrDefault(b => b.GetType().GetMethod(words[2]) != null) ?? throw new ArgumentException("no method " + words[2]);
        // A fourth word becomes the method's single float argument; with three words the method is
        // called without arguments.
        object[] args = words.Length > 3 ? new object[] { Number(words[3]) } : null;
        behaviour.GetType().GetMethod(words[2]).Invoke(behaviour, args);
    }

    static float Number(string word)
    {
        // The invariant culture keeps the decimal point a dot whatever the machine's locale.
        return float.Parse(word, CultureInfo.InvariantCulture);
    }
}
