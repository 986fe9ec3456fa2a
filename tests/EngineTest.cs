/*
 * Base for the tests: Host is static, so parallel runs are disabled and each test's constructor
 * resets it and clears AudioManager.instance. Helpers reach the scene's conversation and nodes by
 * name and link, and click by setting the mouse, a click and one frame.
 */
using System;
using System.IO;
using EngineHost;
using TMPro;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The engine is one per process: each test starts from an empty one.
/// </summary>
public abstract class EngineTest
{
    protected EngineTest()
    {
        Host.Reset();
        AudioManager.instance = null;
    }

    protected static Conversation Convo
    {
        get { return GameObject.Find("Convo").GetComponent<Conversation>(); }
    }

    protected static BranchingNode Branch
    {
        // The branch is three links from the first node: first line, answered, asked, then the
        // branch.
        get { return Next(Next(Next(Convo.firstnode))).GetComponent<BranchingNode>(); }
    }

    protected static GameObject Next(GameObject node)
    {
        return node.GetComponent<LinearNode>().next_node;
    }

    protected static TextMeshProUGUI Text(string name)
    {
        return GameObject.Find(name).GetComponent<TextMeshProUGUI>();
    }

    protected static void ClickAt(float x, float y)
    {
        Host.Mouse(x, y);
        Host.Click();
        Host.Frame();
    }

    protected static StringWriter Log()
    {
        StringWriter log = new StringWriter();
        Console.SetError(log);
        return log;
    }
}
