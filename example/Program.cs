/*
 * Drives the game from text. Main registers the scene builders, opens scene 0 and passes each line
 * of standard input to Do. It echoes each line first when input comes from a file or pipe, so
 * commands appear beside their output. Do splits the line on spaces and turns its first word into
 * a key, button, axis, UI action, frame run or screen dump.
 */
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The start: opens the menu and reads the players' devices from standard input, one command a
/// line (the README lists them). The end of input ends it.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Scenes.Register();
        Engine.Open(0);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            if (Console.IsInputRedirected) Console.WriteLine("> " + line);
            Do(line);
        }
    }

    public static void Do(string line)
    {
        string[] word = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // Blank lines and lines starting with # are skipped without the unknown-command error.
        if (word.Length == 0 || word[0].StartsWith("#")) return;
        try
        {
            switch (word[0])
            {
                case "hold":
                case "release":
                    // One non-numeric argument means a keyboard key, as in "hold Space"; otherwise
                    // word[1] is a Rewired player id and word[2] the action held or released for
                    // that player.
                    if (word.Length == 2 && !int.TryParse(word[1], out _)) Input.SetKey(Enum.Parse<KeyCode>(word[1]), word[0] == "hold");
                    else Rewired.ReInput.players.GetPlayer(int.Parse(word[1])).SetButton(word[2], word[0] == "hold");
                    return;
                case "axis":
                    // The invariant culture makes "0.5" parse as one half whatever the machine's
                    // locale.
                    Rewired.ReInput.players.GetPlayer(int.Parse(word[1])).SetAxis("Horizontal", float.Parse(word[2], CultureInfo.InvariantCulture));
                    return;
                case "click":
                    GameObject.Find(word[1]).GetComponent<Button>().onClick.Invoke();
                    return;
                case "choose":
                    GameObject.Find(word[1]).GetComponent<Dropdown>().value = int.Parse(word[2]);
                    return;
                case "run":
                    for (int i = int.Parse(word[1]); i > 0; i--) Engine.Frame();
                    return;
                case "show":
                    Engine.Show();
                    return;
            }
        }
        catch (Exception e)
        {
            // A missing word, a bad number or a name GameObject.Find cannot match (null, then a
            // NullReferenceException) ends up here, and the read loop continues.
            Console.WriteLine("error: " + line + ": " + e.Message);
            return;
        }
        // Reached only when no case matched, since every case returns.
        Console.WriteLine("error: unknown command: " + line);
    }
}
