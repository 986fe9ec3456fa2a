// The start: it does the engine's part for the scripts in src/. It builds the objects that a cliffside
// scene holds, then reads commands from standard input, one a line: click X Y, key NAME, wait S.
using System;
using System.Globalization;
using EngineHost;
using TMPro;
using UnityEngine;
using UnityStandardAssets.Characters.FirstPerson;

Host.Scenes["Cliffside"] = BuildCliffside;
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

static GameObject Make(string name, float y = 0, float z = 0, Transform parent = null)
{
    GameObject o = Host.Make(name, parent);
    o.transform.position = new Vector3(0, y, z);
    return o;
}

// The player stands at (0, 1, 0) looking along +z; the zone is a unit box 3 units ahead of it.
static void BuildCliffside()
{
    GameObject player = Make("FPSControllerNarrative", 1);
    player.AddComponent<FirstPersonController>();
    player.AddComponent<Camera>();
    GameObject convocam = Make("ConvoCam", 1);
    convocam.AddComponent<Camera>();
    GameManager manager = Make("GameManager").AddComponent<GameManager>();
    Make("HarshNoiseWall").AddComponent<AudioSource>();
    GameObject radio = Make("RadioVoices");
    radio.AddComponent<AudioSource>();
    radio.AddComponent<RadioVoices>();
    Make("MouseCursorIcon").AddComponent<MouseIconAnim>();
    Make("QuitTheGame").AddComponent<QuitTheGame>();
    GameObject audio = Make("AudioManager");
    audio.active = false;
    audio.AddComponent<AudioManager>().sounds = new[] { new Sound { name = "Ambience", loop = true } };
    audio.active = true;

    GameObject convoObject = Make("Convo");
    convoObject.AddComponent<AudioSource>();
    Conversation convo = convoObject.AddComponent<Conversation>();
    convo.convocam = convocam;
    convo.anchor1 = Make("Anchor1", 1, 3);
    convo.anchor2 = Make("Anchor2", 1, 3);
    convo.charcolors = new[] { Color.yellow, Color.green };
    convo.choicetexts = new[] { Choice("Choice1", 1.4f), Choice("Choice2", 0.6f) };
    manager.convos = new[] { convoObject };

    BranchingNode branch = Make("Branch").AddComponent<BranchingNode>();
    branch.convo = convo;
    branch.choices = new[] { "Yes.", "No." };
    branch.next_nodes = new[] { Line(convo, 1, 4, "All right. For you.", null), Line(convo, 1, 4, "Not today.", null) };
    branch.has_silent_option = true;
    branch.silent_option = Line(convo, 0, 4, "Say something. Anything.", null);
    GameObject asked = Line(convo, 0, 4, "Will you step back?", branch.gameObject);
    GameObject answered = Line(convo, 1, 0, "I know. I come here to watch the sea.", asked);
    convo.firstnode = Line(convo, 0, 4, "Careful. The edge is closer than it looks.", answered);

    GameObject zone = Make("Zone", 1, 3);
    zone.AddComponent<BoxCollider>();
    zone.AddComponent<InteractiveZone>().convo_to_start = convoObject;
}

// A choice label with its RaycastBox, 3 units ahead of the conversation camera.
static GameObject Choice(string name, float y)
{
    GameObject label = Make(name, y, 3);
    label.AddComponent<TextMeshProUGUI>();
    label.AddComponent<ChoiceAnim>();
    GameObject box = Make("RaycastBox", y, 3, label.transform);
    box.transform.localScale = new Vector3(20, 5, 1);
    box.AddComponent<BoxCollider>();
    return label;
}

static GameObject Line(Conversation convo, int speaker, float autocontinue, string text, GameObject next)
{
    LinearNode node = Make("Line").AddComponent<LinearNode>();
    node.convo = convo;
    node.character_index = speaker;
    node.autocontinue_time = autocontinue;
    node.text = text;
    node.next_node = next;
    return node.gameObject;
}
