using EngineHost;
using TMPro;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class TitleTests
{
    public TitleTests()
    {
        Host.Reset();
    }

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
        Assert.Null(Host.LoadedScene);
        Host.Run(5.1f);
        Assert.Equal("Cliffside", Host.LoadedScene);
    }
}
