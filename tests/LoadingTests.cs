/*
 * Opens the first, loading and level-fade scenes and checks their timed bars, ad banner and fade.
 */
using StandIn;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LoadingTests
{
    [Fact]
    public void FirstSceneKeepsTheScreenAwakeShowsTheBannerFillsItsBarAndOpensTheMenu()
    {
        Play.New();
        Play.Open(0);
        Assert.Equal(SleepTimeout.NeverSleep, Screen.sleepTimeout);
        Assert.True(Play.Said("Ads: banner at top"));
        Play.Run("wait 2.5");
        // Half full at 2.5 seconds and the menu, scene 1, open by 5.1 means the first scene's bar
        // fills in about five seconds.
        Assert.InRange(Play.Get<Image>("LoadingImg").fillAmount, 0.45f, 0.55f);
        Assert.Equal(0, Host.Scene);
        Play.Run("wait 2.6");
        Assert.Equal(1, Host.Scene);
    }

    [Fact]
    public void NoBannerWhenAdsAreTurnedOff()
    {
        Play.New();
        PlayerPrefs.SetString("adsShow", "false");
        Play.Open(0);
        // With adsShow saved as false nothing is logged with the Ads: prefix, so the banner call
        // is skipped.
        Assert.False(Play.Said("Ads:"));
    }

    [Fact]
    public void LoadingSceneFillsItsBarInTenSecondsAndOpensTheMenu()
    {
        Play.New();
        Play.Open(4);
        Play.Run("wait 5");
        Assert.InRange(Play.Get<Image>("LoadingImg").fillAmount, 0.45f, 0.55f);
        Play.Run("wait 5.2");
        Assert.Equal(1, Host.Scene);
    }

    [Fact]
    public void LevelFadeFadesToBlackOverFourSecondsAndReloadsItsScene()
    {
        Play.New();
        Play.Open(5);
        var fade = Play.Get<GUITexture>("LevelFade");
        Play.Run("wait 2");
        Assert.InRange(fade.color.a, 0.45f, 0.55f);
        // Play.Show's output holds the fade line as Fields.Show writes it: name, then alpha to two
        // places.
        Assert.Contains("LevelFade  fade alpha " + fade.color.a.ToString("0.00"), Play.Show());
        Play.Run("wait 2.1");
        Assert.Equal(5, Host.Scene);
        // Reloading builds a new fade, which starts nearly clear again.
        Assert.NotSame(fade, Play.Get<GUITexture>("LevelFade"));
        Assert.True(Play.Get<GUITexture>("LevelFade").color.a < 0.1f);
    }
}
