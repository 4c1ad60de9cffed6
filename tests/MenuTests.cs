/*
 * Tests for the main menu and its ads, analytics and social start-up. Each test starts the host,
 * then drives it with typed commands such as sends, key presses and frame steps. The checks cover
 * what is shown, what is printed and the ordered log of plugin calls. The tests check that opening
 * the menu clears the last match's state, that Escape quits, that the pro menu toggles, and that
 * the ads controller survives a scene reload and keeps answering messages.
 */
using System.Linq;
using Telrolin.External;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class MenuTests : PlayerTest
{
    [Fact]
    public void MenuOpensWithAdsAndClearsLastMatch()
    {
        // Leftover multiplayer and rematch state is set before the start so that the later asserts
        // can show that opening the menu resets all of it.
        MainMenuController.isMultiplayer = true;
        UdderController.myAliasSent = true;
        RemoteUdderController.isRematch = true;
        RemoteUdderController.opponentName = "Bob";
        Host.Start();
        // Exact order matters: the log must hold two initialize calls and then the banner call.
        Assert.Equal(new[] { "AdsSdkInitialize", "AdsSdkInitialize", "AdsSdkShowBannerAd" }, Plugin);
        Assert.Contains("analytics: social Facebook Isn't Logged In", Printed);
        Assert.True(Shown("NewBadge"));
        Assert.False(MainMenuController.isMultiplayer || UdderController.myAliasSent || RemoteUdderController.isRematch);
        Assert.Equal("", RemoteUdderController.opponentName);

        // With the "MCO" pref set, reloading scene 0 and stepping frames lets the menu rebuild,
        // and this time the badge must not appear.
        PlayerPrefs.SetInt("MCO", 1);
        SceneManager.LoadScene(0);
        Do("frames");
        Assert.False(Shown("NewBadge"));
    }

    [Fact]
    public void EscapeQuitsAndForgetsGamesCount()
    {
        PlayerPrefs.SetInt("gamescount", 3);
        Host.Start();
        Do("key Escape", "frames");
        Assert.True(Player.HasQuit);
        // Reading with a default of -1 and getting -1 proves that the key was deleted, not just
        // set to zero.
        Assert.Equal(-1, PlayerPrefs.GetInt("gamescount", -1));
    }

    [Fact]
    public void ProMenuOpensAndCloses()
    {
        Host.Start();
        Do("send MainMenuController changeCow");
        Assert.True(Shown("ProMenu"));
        Assert.False(Shown("MainMenu") || Shown("RateUsButton") || Shown("Logo"));
        Do("send MainMenuController closeProMenu");
        Assert.False(Shown("ProMenu"));
        Assert.True(Shown("MainMenu") && Shown("RateUsButton") && Shown("Logo"));
        // Each of these two actions also ends with the pro menu shown.
        Do("send MainMenuController showGoToPro", "send MainMenuController playMultiplayer");
        Assert.True(Shown("ProMenu"));
        Assert.Contains("analytics: screen Change cow", Printed);
        Assert.Contains("analytics: event Go to pro clicked", Printed);
        Assert.Contains("analytics: screen Multiplayer", Printed);
    }

    [Fact]
    public void StoreMoreAppsAndHighScores()
    {
        Host.Start();
        // Clearing the log drops the start-up ad calls, so only these three actions' calls are
        // compared.
        Plugin.Clear();
        Do("send MainMenuController rateUs", "send MainMenuController showMoreApps", "send MainMenuController showHighScores");
        // Because the plugin log gets nothing from rateUs, the store link is checked through the
        // printed output.
        Assert.Contains("OpenURL market://details?id=", Printed);
        Assert.Equal(new[] { "OpenMoreApps", "ShowLeaderboard YOUR_LEADERBOARD_ID" }, Plugin);
    }

    [Fact]
    public void SocialStartsTwoSecondsInAndOnce()
    {
        Host.Start();
        SceneManager.LoadScene(0);
        // After 119 frames the original social object exists but nothing has started; the next
        // frames step is what finishes the first init.
        Do("frames 119");
        Assert.True(Shown("SocialControllerOriginal"));
        Assert.False(Shown("SocialController"));
        Assert.DoesNotContain("BuildGPS", Plugin);
        Assert.DoesNotContain("FB INIT CALLED", Printed);
        Do("frames");
        Assert.Contains("FB Init DONE", Printed);
        Do("frames 10", "send SocialControllerOriginal Login");
        // Only the GPS-related calls are filtered out, so other plugin traffic cannot break the
        // order check.
        Assert.Equal(new[] { "BuildGPS", "ConnectToGPS" }, Plugin.Where(c => c.Contains("GPS")));
        Assert.Contains("FB LOGIN ERROR: sign-in is not available here", Printed);
    }

    [Fact]
    public void AdsControllerIsKeptAndReachedByMessages()
    {
        Host.Start();
        // Starting milking and then reloading scene 0 returns to the menu; Single proves that no
        // second AdsController was created.
        Do("send MainMenuController startMilking", "frames");
        SceneManager.LoadScene(0);
        Do("frames");
        Assert.Single(Player.Objects, o => o.GetComponent<AdsController>());
        Plugin.Clear();
        Do("send AdsControllerOriginal ShowInterstatialAd menu", "send AdsControllerOriginal ShowAwardedVideo shop",
            "send AdsControllerOriginal OpenTestSuit x", "send AdsControllerOriginal BannerAdLoadedCallback loaded");
        // The rewarded-video message only prints, and the banner callback only sets the loaded
        // flag, so neither adds a plugin call.
        Assert.Equal(new[] { "AdsSdkShowInterstatial", "AdsSdkOpenTestSuit" }, Plugin);
        Assert.Contains("Called: ShowAwardedVideo", Printed);
        Assert.True(GameObject.Find("AdsControllerOriginal").GetComponent<AdsController>().BannerAdIsLoaded());
    }

    [Fact]
    public void PaidGameShowsNoBannerOrInterstitial()
    {
        // With "free" at 0, initialization still happens, but no banner or interstitial call
        // reaches the plugin, while the test-suite call still does.
        PlayerPrefs.SetInt("free", 0);
        Host.Start();
        Do("send AdsControllerOriginal ShowInterstatialAd menu", "send AdsControllerOriginal OpenTestSuit x");
        Assert.Equal(new[] { "AdsSdkInitialize", "AdsSdkInitialize", "AdsSdkOpenTestSuit" }, Plugin);
    }
}
