/*
 * Loads the Logo and Launch scenes directly and checks their hand-over: the logo leaves for the
 * main scene only once its 30 frames have passed, while a refused check keeps Launch open.
 */
using UnityEngine;
using Xunit;

public class LaunchTests : GameTest
{
    [Fact]
    public void LogoLeadsToTheMainSceneOnceItsAnimationHasPlayed()
    {
        Engine.LoadScene("Logo");
        Play("send Logo ShowLogo", "frames 30");
        Assert.Equal("Logo", ActiveScene);
        Play("frames 31");
        Assert.Equal("SWJMMainScence", ActiveScene);
        Assert.Null(Engine.FindPath("Logo"));
        Assert.DoesNotContain(Logs, l => l.StartsWith("Exception"));
    }

    [Fact]
    public void RefusedSignatureCheckKeepsTheLaunchSceneOpen()
    {
        Engine.LoadScene("Launch");
        Play("frames 120");
        Assert.Equal("Launch", ActiveScene);
    }
}
