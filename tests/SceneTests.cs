/*
 * Checks the scripts that move between scenes on a clock or on input: the title card's fades and
 * its load of Cliffside, the click that skips it, the timed load and quit, and Escape. Timings are
 * driven with Host.Run at 60 frames per second.
 */
using System;
using EngineHost;
using TMPro;
using UnityEngine;
using Xunit;

public class SceneTests : EngineTest
{
    [Fact]
    public void TitleCardFadesInThenLoadsCliffside()
    {
        TextMeshProUGUI main = Host.Make("MainText").AddComponent<TextMeshProUGUI>();
        TextMeshProUGUI author = Host.Make("Author").AddComponent<TextMeshProUGUI>();
        IntroLogic intro = Host.Make("Intro").AddComponent<IntroLogic>();
        intro.main_text = main.gameObject;
        intro.author = author.gameObject;

        Host.Run(5.9f);
        Assert.Equal(0, main.alpha);
        Host.Run(1.1f);
        Assert.True(main.alpha > 0.5f && author.alpha == 0);
        Host.Run(6);
        Assert.True(author.alpha > 0);
        Host.Run(6);
        Assert.True(main.alpha < 0.5f && author.alpha < 0.5f);
        // 19 s have passed here, so the load comes between 19 and 24.1 s.
        Assert.Null(Host.LoadedScene);
        Host.Run(5.1f);
        Assert.Equal("Cliffside", Host.LoadedScene);
    }

    [Fact]
    public void LeftClickSkipsTheTitle()
    {
        Host.Make("Skip").AddComponent<Skip>();
        Host.Frame();
        Assert.Null(Host.LoadedScene);
        // The load asked for in that frame takes effect at its end, so it shows at once.
        ClickAt(0, 0);
        Assert.Equal("Cliffside", Host.LoadedScene);
    }

    /// <summary>
    /// Makes an object named after T, then asserts nothing has happened by 0.1 s before the given
    /// time and that it has by 0.1 s after.
    /// </summary>
    static void HappensAfter<T>(float seconds, Func<bool> happened) where T : Component, new()
    {
        Host.Make(typeof(T).Name).AddComponent<T>();
        Host.Run(seconds - 0.1f);
        Assert.False(happened());
        Host.Run(0.2f);
        Assert.True(happened());
    }

    [Fact]
    public void TheWorldEndedLoadsIntroAfterEightSeconds()
    {
        HappensAfter<TheWorldEnded>(8, () => Host.LoadedScene == "intro");
    }

    [Fact]
    public void EndTheGameQuitsAfterFourSeconds()
    {
        HappensAfter<EndTheGame>(4, () => Host.Quitted);
    }

    [Fact]
    public void EscapeQuits()
    {
        Host.Make("QuitTheGame").AddComponent<QuitTheGame>();
        Host.Frame();
        Assert.False(Host.Quitted);
        Host.Press(KeyCode.Escape);
        Host.Frame();
        Assert.True(Host.Quitted);
    }
}
