/*
 * Tests a writer that reveals text one letter at a time, plus a choice button that logs its
 * clicks. The Writer helper keeps the object inactive while it adds a Text component and one extra
 * Text object per given line. The tests then step fixed time slices and compare the text revealed
 * so far.
 */
using EngineHost;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class TextTests : EngineTest
{
    static TextWriter Writer(params string[] lines)
    {
        GameObject o = Host.Make("Writer");
        o.active = false;
        o.AddComponent<Text>();
        TextWriter writer = o.AddComponent<TextWriter>();
        writer.textLines = new Text[lines.Length];
        for (int i = 0; i < lines.Length; i++)
        {
            writer.textLines[i] = Host.Make("Line").AddComponent<Text>();
            writer.textLines[i].text = lines[i];
        }
        o.active = true;
        return writer;
    }

    [Fact]
    public void WriterRevealsALetterAtATimeAndRestartsOnANewLine()
    {
        TextWriter writer = Writer("Hello", "Bye");
        // Five 0.1 s frames reveal only "He". Ten more frames show all of "Hello".
        Host.Run(0.5f, 0.1f);
        Assert.Equal("He", writer.text.text);
        Host.Run(1, 0.1f);
        Assert.Equal("Hello", writer.text.text);

        writer.currentTextLine = 1;
        Host.Run(0.4f, 0.1f);
        Assert.Equal("B", writer.text.text);
    }

    [Fact]
    public void WriterPausesLongerAfterPunctuationAndSkipDividesThePauses()
    {
        TextWriter writer = Writer("A. B");
        // After twelve frames only "A." is shown, so the pause after the period is longer than the
        // gap between ordinary letters.
        Host.Run(1.2f, 0.1f);
        Assert.Equal("A.", writer.text.text);
        Host.Run(0.5f, 0.1f);
        Assert.Equal("A. B", writer.text.text);

        writer.SetText("A. B");
        // After Skip, three 0.05 s frames are enough to show the whole text, pause included.
        writer.Skip();
        Host.Run(0.15f, 0.05f);
        Assert.Equal("A. B", writer.text.text);
    }

    [Fact]
    public void ChoiceButtonLogsAClick()
    {
        GameObject o = Host.Make("ChoiceButton");
        Button button = o.AddComponent<Button>();
        o.AddComponent<ChoiceButton>();
        Host.Frame();
        var log = Log();
        // onClick is invoked directly after one frame, so the listener must already be registered
        // by then.
        button.onClick.Invoke();
        Assert.Contains("You have clicked the button!", log.ToString());
    }
}
