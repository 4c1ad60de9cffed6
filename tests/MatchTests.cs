/*
 * Drives an online match through the host's text commands. Each test starts the menu, sets the
 * alias Ann, starts an online game and runs one frame. It then feeds the opponent's packets to
 * RemoteUdderController's recieveSomeData, as the Java plugin's UnitySendMessage would. The tests
 * check the packets sent back, the opponent's half on screen, and that the opponent's milk level
 * stops rising.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MatchTests : PlayerTest
{
    /// <summary>
    /// GameObject.Find matches only active objects, so this works only while the opponent's half is
    /// shown.
    /// </summary>
    static RemoteUdderController Remote => GameObject.Find("RemoteUdderController").GetComponent<RemoteUdderController>();

    static void Receive(params string[] packets)
    {
        foreach (string packet in packets)
        {
            Do("send RemoteUdderController recieveSomeData " + packet);
        }
    }

    /// <summary>
    /// xUnit builds a new instance for each test, so every test begins with these steps.
    /// </summary>
    public MatchTests()
    {
        Host.Start();
        Do("send MainMenuController setMyAlias Ann", "send MainMenuController startOnlineGame", "frames");
    }

    [Fact]
    public void PlayingOnline()
    {
        Assert.True(Shown("RemoteUdderController"));
        Assert.Equal(new[] { "Ready" }, Packets);
        Receive("Ready");
        Do("frames 4");
        Assert.Equal(new[] { "Ready", "ReceivedReady", "Name:Ann" }, Packets.Take(3));
        Assert.False(Camera.main.GetComponent<UdderController>().isPaused);
        Receive("AliasReceived");
        Plugin.Clear();
        Do("frames 8");
        // The time goes out every fourth frame at 1/60 s a frame: six frames give 0.10, and ten
        // give 0.1667, printed as 0.17.
        Assert.Equal(new[] { "Time:0.10", "Time:0.17" }, Packets);
        // A screen x of 176 is world x (176 - 240) / 80 = -0.8, which is Udder2's x.
        Squeeze(176);
        Assert.Contains("Udder2", Packets);

        for (int squeezes = 1; squeezes < 10; squeezes++)
        {
            Squeeze(48);
        }
        Assert.StartsWith("Time:", Packets.SkipLast(1).Last());
        Assert.Equal("OpponentFinished", Packets.Last());
        // The opponent had not sent OpponentFinished before this bucket filled, so endRound sets
        // iWin.
        Assert.True(Shown("YouWin") && !Shown("YouLose"));

        Receive("DoRematch");
        Do("frames");
        // OpponentFinished arrives before this side's bucket fills, so endRound shows YouLose.
        Receive("Ready", "OpponentFinished");
        for (int squeezes = 0; squeezes < 10; squeezes++)
        {
            // Screen x 304 is world x (304 - 240) / 80 = 0.8, which is Udder3's x.
            Squeeze(304);
        }
        Assert.True(Shown("YouLose") && !Shown("YouWin"));
    }

    [Fact]
    public void OpponentsSideShown()
    {
        Receive("Name:ABCDEFGHIJKLMNOP", "Name:Eve");
        Assert.Equal("ABCDEFGHIJKLMNOP", RemoteUdderController.opponentName);
        Assert.Single(Packets, "AliasReceived");

        Receive("Udder3");
        Assert.Equal(-4.62f, Y("RemoteMilkBlob3"), 3);
        Assert.Equal(-8.898f, Remote.milkLevel.transform.localPosition.y, 3);
        Do("frames");
        Assert.True(Y("RemoteMilkBlob3") < -4.62f);
        Assert.True(ScaleY("RemoteUdder3") > 1.2f && !Remote.udder3Dragged);
        Assert.True(Shown("RemoteMilkLevel"));
        Do("frames 3");
        Assert.False(Shown("RemoteMilkBlob3"));
        Assert.True(ScaleY("RemoteUdder3") < 1.05f);
        Receive("Udder2");
        Do("frames 2");
        Receive("Udder2");
        Do("frames");
        Assert.Equal(1.370f, ScaleY("RemoteUdder2"), 3);

        Receive("Time:12.34");
        Assert.Equal("12.34", GameObject.Find("RemoteScore").GetComponent<UnityEngine.UI.Text>().text);
        // The shown name keeps thirteen letters and adds an ellipsis.
        Assert.Equal("ABCDEFGHIJKLM...", Remote.opponentNameText.text);
        Receive("OpponentFinished");
        Assert.True(RemoteUdderController.OpponentFinished);

        Plugin.Clear();
        Receive("Hello");
        Assert.Empty(Plugin);
        Receive("DoRematch");
        Do("frames");
        Assert.True(MainMenuController.isMultiplayer && Shown("RemoteUdderController"));
        Assert.False(RemoteUdderController.OpponentFinished);
        Assert.Contains("Ready", Packets);
    }

    [Fact]
    public void RemoteMilkStopsRisingAtItsTop()
    {
        for (int squeezes = 0; squeezes < 150; squeezes++)
        {
            Receive("Udder1");
        }
        float y = Remote.milkLevel.transform.localPosition.y;
        Assert.InRange(y, -7.97f, -7.963f);
    }
}
