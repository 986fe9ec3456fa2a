/*
 * Drives the cliffside scene through Host, with clicks, key presses and runs of frames at 60 per
 * second, and checks how its conversation behaves: the zone starting it, lines typed at their
 * anchors, the choices under the branch, the silent option and the player's return. Each test
 * builds a fresh scene on the empty engine that EngineTest leaves, and reaches objects by name,
 * which GameObject.Find matches only among active objects.
 */
using EngineHost;
using TMPro;
using UnityEngine;
using Xunit;

public class ConversationTests : EngineTest
{
    static TextMeshProUGUI Spoken(string anchor)
    {
        return GameObject.Find(anchor).transform.Find("DialogueText").GetComponent<TextMeshProUGUI>();
    }

    /// <summary>
    /// Reaching the branch: a centre click on the zone starts the conversation, 4.1 s lets the 4 s
    /// first line continue on its own to the 0 s line, the click at (10, 10) passes that one, and
    /// 4.1 s more lets the question lead to the branch.
    /// </summary>
    static BranchingNode AtChoice(bool silent = true)
    {
        Cliffside.Build();
        Branch.has_silent_option = silent;
        ClickAt(400, 300);
        Host.Run(4.1f);
        ClickAt(10, 10);
        Host.Run(4.1f);
        Assert.Same(Branch.gameObject, Convo.curnode);
        return Branch;
    }

    [Fact]
    public void ClickOnTheZoneBeginsItsConversationAndTheIconSwellsOverIt()
    {
        Cliffside.Build();
        Host.Mouse(400, 300);
        Host.Run(0.2f);
        // With the mouse held at the centre over the zone, 0.2 s of frames is enough for the
        // icon's vis to reach 1 before any click.
        Assert.Equal(1, GameObject.Find("MouseCursorIcon").GetComponent<MouseIconAnim>().vis);
        Assert.False(Convo.active);
        ClickAt(400, 300);
        Assert.True(Convo.active);
    }

    [Fact]
    public void ZoneStartsNothingFromAfarWhileAnotherRunsOrOnceFinished()
    {
        Cliffside.Build();
        GameObject zone = GameObject.Find("Zone");
        zone.transform.position = new Vector3(0, 1, 5);
        ClickAt(400, 300);
        Assert.False(Convo.active);

        Conversation other = Host.Make("Other").AddComponent<Conversation>();
        other.convocam = Host.Make("OtherCam");
        GameManager manager = GameObject.Find("GameManager").GetComponent<GameManager>();
        manager.convos = new[] { Convo.gameObject, other.gameObject };
        zone.transform.position = new Vector3(0, 1, 3);
        ClickAt(400, 300);
        Assert.True(Convo.active);
        manager.TriggerConvo(other.gameObject);
        Assert.False(other.active);

        Convo.End();
        ClickAt(400, 300);
        Assert.False(Convo.active);
    }

    [Fact]
    public void LinesAreWrittenAtTheirSpeakersAnchorsAndThePlayerComesBackAtTheEnd()
    {
        Cliffside.Build();
        ClickAt(400, 300);
        // The player object is inactive during the conversation, so Find, which sees active
        // objects only, returns nothing, and Camera.main falls to ConvoCam as the first active
        // object with a camera.
        Assert.False(GameObject.Find("FPSControllerNarrative"));
        Assert.Same(GameObject.Find("ConvoCam").GetComponent<Camera>(), Camera.main);
        Assert.True(Cursor.visible);

        Host.Run(0.5f);
        TextMeshProUGUI first = Spoken("Anchor1");
        Assert.Equal(Color.yellow, first.color);
        // The first line has 42 characters, so a length from 1 to 41 after 0.5 s shows it is still
        // being typed out.
        Assert.InRange(first.text.Length, 1, 41);
        Assert.True(GameObject.Find("RadioVoices").GetComponent<AudioSource>().volume > 0);
        Host.Run(3.4f);
        Assert.Equal("Careful. The edge is closer than it looks.", first.text);

        Host.Run(0.2f);
        TextMeshProUGUI second = Spoken("Anchor2");
        Assert.Equal(Color.green, second.color);
        Host.Run(5);
        Assert.Equal("I know. I come here to watch the sea.", second.text);
        ClickAt(10, 10);
        Assert.Equal("Will you step back?", Convo.curnode.GetComponent<LinearNode>().text);

        Host.Run(4.1f);
        // (400, 369) is the spot the next test shows picking "Yes.", whose line has no next node,
        // so 4.1 s later the conversation is over.
        ClickAt(400, 369);
        Host.Run(4.1f);
        Assert.True(Convo.has_finished);
        Assert.True(GameObject.Find("FPSControllerNarrative"));
        Assert.False(GameObject.Find("ConvoCam"));
        Assert.False(Cursor.visible);
    }

    [Fact]
    public void ChoicesFadeInSwellUnderTheMouseAndAClickLeadsToItsLine()
    {
        AtChoice();
        Host.Mouse(400, 369);
        Host.Run(0.5f);
        TextMeshProUGUI yes = Text("Choice1");
        TextMeshProUGUI no = Text("Choice2");
        Assert.Equal("Yes.No.", yes.text + no.text);
        Assert.True(yes.alpha > 0 && no.transform.localScale.x > 0);
        Assert.True(yes.transform.localScale.x > no.transform.localScale.x);
        // The spoken line keeps its text while hidden, and shows again at its own size on O.
        Assert.Equal("Will you step back?", Convo.thetext.GetComponent<TextAnim>().thetext);
        Host.Press(KeyCode.O);
        Host.Run(2 / 60f);
        Assert.Equal(1, Convo.thetext.transform.localScale.x);

        ClickAt(400, 369);
        Assert.Equal("All right. For you.", Convo.curnode.GetComponent<LinearNode>().text);
    }

    [Fact]
    public void SilentOptionNeedsItsFlagAndItsTarget()
    {
        BranchingNode branch = AtChoice(false);
        GameObject silent = branch.silent_option;
        // The 3.5 s comes on top of the time AtChoice already ran, and the branch still waits with
        // its choices fully shown while the flag is off.
        Host.Run(3.5f);
        Assert.Same(branch.gameObject, Convo.curnode);
        Assert.Equal(1, Text("Choice1").alpha);
        branch.has_silent_option = true;
        branch.silent_option = null;
        Host.Frame();
        Assert.Same(branch.gameObject, Convo.curnode);

        branch.silent_option = silent;
        Host.Frame();
        Assert.Same(silent, Convo.curnode);
        Assert.Equal(0, Text("Choice1").alpha);
    }

    [Fact]
    public void ChooseOptionIsTrueOnlyForALinearTarget()
    {
        Cliffside.Build();
        Host.Frame();
        BranchingNode branch = Branch;
        // Index 2 is past the two next_nodes.
        Assert.False(branch.ChooseOption(2));
        branch.next_nodes[1] = branch.gameObject;
        Assert.False(branch.ChooseOption(1));
        Assert.Same(branch.gameObject, Convo.curnode);
        Assert.True(branch.ChooseOption(0));
    }

    [Fact]
    public void NodesAreNamedAfterTheirTextInTheEditor()
    {
        Cliffside.Build();
        Host.Frame();
        // The branching node is named after its first choice.
        Assert.True(GameObject.Find("LINEAR: Will you step back?"));
        Assert.True(GameObject.Find("BRANCHING: Yes."));
    }
}
