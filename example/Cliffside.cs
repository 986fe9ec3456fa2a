// The objects that the cliffside scene holds, made with the scripts in src/ and the names they look up.
using EngineHost;
using TMPro;
using UnityEngine;
using UnityStandardAssets.Characters.FirstPerson;

public static class Cliffside
{
    /// <summary>
    /// All scene objects sit on x = 0, and only their height y and depth z vary; when a parent is
    /// given, the new transform is linked under it.
    /// </summary>
    static GameObject Make(string name, float y = 0, float z = 0, Transform parent = null)
    {
        GameObject o = Host.Make(name, parent);
        o.transform.position = new Vector3(0, y, z);
        return o;
    }

    // The player stands at (0, 1, 0) looking along +z; the zone is a unit box 3 units ahead of it.
    public static void Build()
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
        // AudioManager is added while its object is inactive, so its Awake waits until sounds is
        // filled in and runs when active is set back to true on the next line.
        audio.active = false;
        audio.AddComponent<AudioManager>().sounds = new[] { new Sound { name = "Ambience", loop = true } };
        audio.active = true;

        GameObject convoObject = Make("Convo");
        convoObject.AddComponent<AudioSource>();
        Conversation convo = convoObject.AddComponent<Conversation>();
        convo.convocam = convocam;
        // Both anchors sit at (0, 1, 3); the tests read speaker 0's lines under Anchor1 and
        // speaker 1's under Anchor2.
        convo.anchor1 = Make("Anchor1", 1, 3);
        convo.anchor2 = Make("Anchor2", 1, 3);
        // One colour per speaker index used by Line below: 0 is yellow and 1 is green, as the
        // tests check on the written text.
        convo.charcolors = new[] { Color.yellow, Color.green };
        // Choice1 is placed above Choice2 (y 1.4 against 0.6), both at depth 3.
        convo.choicetexts = new[] { Choice("Choice1", 1.4f), Choice("Choice2", 0.6f) };
        manager.convos = new[] { convoObject };

        BranchingNode branch = Make("Branch").AddComponent<BranchingNode>();
        branch.convo = convo;
        branch.choices = new[] { "Yes.", "No." };
        // Nodes are built from the end of the conversation back, since each Line needs its next
        // node to exist: the two answers and the silent line end in null, and the chain runs first
        // line, answered, asked, branch.
        branch.next_nodes = new[] { Line(convo, 1, 4, "All right. For you.", null), Line(convo, 1, 4, "Not today.", null) };
        branch.has_silent_option = true;
        branch.silent_option = Line(convo, 0, 4, "Say something. Anything.", null);
        GameObject asked = Line(convo, 0, 4, "Will you step back?", branch.gameObject);
        GameObject answered = Line(convo, 1, 0, "I know. I come here to watch the sea.", asked);
        convo.firstnode = Line(convo, 0, 4, "Careful. The edge is closer than it looks.", answered);

        // The zone is straight ahead of the player at (0, 1, 0): a click at the screen centre
        // (400, 300) gives a ray along +z that meets this unit box at z 2.5, 2.5 units out.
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
        // The RaycastBox is scaled 20 by 5 by 1, so its click area is much larger than the label's
        // unit box, and the stub's Raycast also multiplies in the label's own localScale.
        GameObject box = Make("RaycastBox", y, 3, label.transform);
        box.transform.localScale = new Vector3(20, 5, 1);
        box.AddComponent<BoxCollider>();
        return label;
    }

    /// <summary>
    /// autocontinue is in seconds; the line given 0 here is the one the tests pass with a click.
    /// </summary>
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
}
