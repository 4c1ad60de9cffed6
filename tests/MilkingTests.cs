/*
 * Tests for the milking round, each starting from a host already switched into milking by the
 * constructor. Touch commands at pixel positions stretch an udder. A long enough pull drops a milk
 * blob and raises the milk level, and ten squeezes pause the game. The checks read udder scales,
 * blob and level positions, and the camera's UdderController.
 */
using UnityEngine;
using Xunit;

public class MilkingTests : PlayerTest
{
    /// <summary>
    /// The controller is looked up on the main camera at each access.
    /// </summary>
    static UdderController Game => Camera.main.GetComponent<UdderController>();

    public MilkingTests()
    {
        Host.Start();
        Do("send MainMenuController startMilking", "frames");
    }

    [Fact]
    public void SqueezesFillTheBucketAndEndTheRound()
    {
        // An 8-pixel pull from 560 stretches the udder to 1.05 with no blob; pulling on to 520
        // releases one.
        Do("touch 0 Began 48 560", "frames", "touch 0 Moved 48 552", "frames");
        Assert.Equal(1.05f, ScaleY("Udder1"), 3);
        Assert.False(Shown("MilkBlob1"));
        Do("touch 0 Moved 48 520", "frames");
        Assert.True(Shown("MilkBlob1"));
        Assert.Equal(-5.976f, Y("MilkLevel"), 3);
        Assert.Contains("audio: Main Camera played", Printed);
        float blobY = Y("MilkBlob1");
        Do("touch 0 Moved 48 480", "frames");
        Assert.True(Y("MilkBlob1") < blobY);
        Assert.Equal(-5.976f, Y("MilkLevel"), 3);

        Do("touch 0 Ended 48 480", "frames");
        // The first squeeze was the one above, so the game must stay unpaused through nine more
        // and pause after the tenth.
        for (int squeezes = 1; squeezes < 10; squeezes++)
        {
            Assert.False(Game.isPaused);
            Squeeze(176);
        }
        Assert.True(Game.isPaused);
        // While paused, a squeeze leaves the udder unstretched.
        Squeeze(304);
        Assert.Equal(1f, ScaleY("Udder3"));
        Assert.Equal(-5.76f, Y("MilkLevel"), 3);
    }

    [Fact]
    public void StretchIsClampedAndSnapsBack()
    {
        // A 160-pixel pull is capped at 1.2, and one frames step after release it is only partly
        // back at 1.04.
        Do("touch 0 Began 48 560", "frames", "touch 0 Moved 48 400", "frames");
        Assert.Equal(1.2f, ScaleY("Udder1"), 3);
        Do("touch 0 Ended 48 400", "frames");
        Assert.Equal(1.04f, ScaleY("Udder1"), 3);
        Do("touch 1 Began 176 560", "frames", "touch 1 Moved 176 600", "frames");
        Assert.Equal(1f, ScaleY("Udder2"), 3);
    }

    [Fact]
    public void FirstDownwardStepAfterAStillOneIsDropped()
    {
        // A stationary phase starts no drag, and the first 20-pixel move after it is ignored.
        Do("touch 0 Began 304 560", "frames", "touch 0 Stationary 304 560", "frames");
        Assert.False(Game.udders[2].beingDragged);
        Do("touch 0 Moved 304 540", "frames");
        Assert.Equal(1f, ScaleY("Udder3"), 3);
        Do("touch 0 Moved 304 520", "frames");
        Assert.Equal(1.125f, ScaleY("Udder3"), 3);
    }

    [Fact]
    public void TouchBeginningBelowTheUdderAreaStretchesNothing()
    {
        Do("touch 0 Began 48 -480", "frames", "touch 0 Moved 48 -520", "frames", "touch 0 Moved 48 -560", "frames");
        Assert.Equal(1f, ScaleY("Udder1"), 3);
    }

    [Fact]
    public void TwoFingersWorkTheirOwnUdders()
    {
        Do("touch 0 Began 60 560", "touch 1 Began 290 560", "frames", "touch 0 Moved 60 520", "touch 1 Moved 290 520", "frames");
        Assert.True(Shown("MilkBlob1") && Shown("MilkBlob3"));
        Assert.Equal(1f, ScaleY("Udder2"), 3);
        // One blob gives -5.976 and two give -5.952, so each blob raises the level by 0.024.
        Assert.Equal(-5.952f, Y("MilkLevel"), 3);
    }
}
