using StandIn;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class LoadingTests
{
    [Fact]
    public void LoadingScreenFillsItsBarAndOpensTheMenuAfterFiveSeconds()
    {
        Host.Reset();
        Image bar = null;
        Host.AddScene(0, "loading", () =>
        {
            bar = new GameObject("LoadingImg").AddComponent<Image>();
            new GameObject("Loading").AddComponent<LoadingBikeRace>().LoadingImg = bar;
        });
        Host.AddScene(1, "menu", () => { });
        Host.Open(0);

        Host.Wait(2.5f);
        Assert.InRange(bar.fillAmount, 0.45f, 0.55f);
        Assert.Equal(0, Host.Scene);
        Host.Wait(2.6f);
        Assert.Equal(1, Host.Scene);
    }
}
