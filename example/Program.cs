// The example: it does the engine's part for the scripts in src/. It builds the objects that a cliffside
// scene holds, then reads commands from standard input, one a line: click X Y, key NAME, wait S.
using System;
using System.Globalization;
using EngineHost;
using TMPro;
using UnityEngine;

Host.Scenes["Cliffside"] = Cliffside.Build;
Host.Load("Cliffside");
Console.WriteLine(Host.LoadedScene);
string line;
while (!Host.Quitted && (line = Console.ReadLine()) != null)
{
    string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    float x, y;
    KeyCode key;
    if (words.Length == 3 && words[0] == "click" && Number(words[1], out x) && Number(words[2], out y))
    {
        Host.Mouse(x, y);
        Host.Click();
        Step();
    }
    else if (words.Length == 2 && words[0] == "key" && Enum.TryParse(words[1], out key))
    {
        Host.Press(key);
        Step();
    }
    else if (words.Length == 2 && words[0] == "wait" && Number(words[1], out x))
    {
        for (int i = (int)Math.Round(x * 60); i > 0 && Step(); i--)
        {
        }
    }
    else
    {
        Console.WriteLine("skipped: " + line);
        continue;
    }
    Console.WriteLine(Time.timeSinceLevelLoad.ToString("0.00", CultureInfo.InvariantCulture) + " s");
    foreach (GameObject o in Host.Objects)
    {
        TextMeshProUGUI text = o.GetComponent<TextMeshProUGUI>();
        if (text && o.active && !string.IsNullOrEmpty(text.text) && o.transform.localScale.x > 0 && text.alpha > 0)
        {
            Console.WriteLine("  " + o.name + ": " + text.text);
        }
    }
}
if (Host.Quitted)
{
    Console.WriteLine("quit");
}

static bool Number(string word, out float number)
{
    return float.TryParse(word, NumberStyles.Float, CultureInfo.InvariantCulture, out number);
}

// One frame; the scene's name is printed when a level loads.
static bool Step()
{
    string scene = Host.LoadedScene;
    Host.Frame();
    if (Host.LoadedScene != scene)
    {
        Console.WriteLine(Host.LoadedScene);
    }
    return !Host.Quitted;
}
