// Window sizes, full screen, fit, reset and letterbox (ScreenManager, ScreenManagerCamera, ScreenSizeSelectorTg).
using UnityEngine;
using Xunit;

public class WindowTests
{
    [Fact]
    public void SizeTogglesFullScreenFitAndResetResizeTheWindow()
    {
        using Session theSession = new Session();
        theSession.Do("click WinSizeButton");
        // Each toggle reads on or off, with "live" when it accepts a click; the 1280x720 default
        // matches WinSize2, which is on.
        Assert.Equal("WinSize1 off live, WinSize2 on, WinSize3 off live, FullScreen off live", theSession.Read("panel sizes"));
        Assert.Equal("none", theSession.Read("live"));

        theSession.Do("click WinSize1");
        Assert.Equal("640x360", theSession.Read("window"));
        Assert.StartsWith("WinSize1 on, WinSize2 off live", theSession.Read("panel sizes"));

        theSession.Do("click FullScreen");
        Assert.Equal("1920x1080 full screen", theSession.Read("window"));
        Assert.EndsWith("FullScreen on", theSession.Read("panel sizes"));

        // 1000x700 matches no toggle, so the Unknown toggle is on with the size marked by an
        // asterisk, Fit is enabled and the screen camera runs.
        theSession.Do("window 1000 700");
        Assert.EndsWith("Unknown on", theSession.Read("panel sizes"));
        Assert.Equal("\"1000×700*\"", theSession.Read("unknown"));
        Assert.True(Session.Get<UnityEngine.UI.Button>("FitButton").interactable);
        Assert.True(Session.Get<Camera>("Screen Camera").enabled);
        // A 16:9 picture 1000 wide is 562.5 high, 562.5 / 700 ≈ 0.804 of the window, leaving (1 −
        // 0.804) / 2 ≈ 0.098 above and below.
        Assert.Equal("0.000,0.098 1.000x0.804", theSession.Read("letterbox"));

        theSession.Do("click FitButton");
        // Fit takes the largest whole 16:9 step inside the window: 1000 / 16 = 62.5 goes down to
        // 62, giving 992x558.
        Assert.Equal("992x558", theSession.Read("window"));
        theSession.Do("click ResetButton");
        // Reset restores 1280x720, the default toggles and switches the screen camera off.
        Assert.Equal("1280x720", theSession.Read("window"));
        Assert.Equal("WinSize1 off live, WinSize2 on, WinSize3 off live, FullScreen off live", theSession.Read("panel sizes"));
        Assert.False(Session.Get<Camera>("Screen Camera").enabled);

        theSession.Do("click CloseButtonW");
        Assert.Equal("none", theSession.Read("panel"));
        Assert.Equal("QuitButton HelpButton StartButton AudioButton WinSizeButton", theSession.Read("live"));
    }

    [Theory]
    [InlineData(1400, 700, "0.056,0.000 0.889x1.000", "1232x693")]
    [InlineData(800, 700, "0.000,0.179 1.000x0.643", "800x450")]
    public void AWindowOfAnotherAspectIsLetterboxedAndFitsToTheGrid(int theWidth, int theHeight, string theLetterbox, string theFit)
    {
        using Session theSession = new Session();
        theSession.Do("click WinSizeButton");
        theSession.Do($"window {theWidth} {theHeight}");
        Assert.Equal(theLetterbox, theSession.Read("letterbox"));
        theSession.Do("click FitButton");
        Assert.Equal(theFit, theSession.Read("window"));
    }

    [Fact]
    public void LeavingFullScreenForTheSameSizeSetsTheToggles()
    {
        using Session theSession = new Session();
        theSession.Do("click WinSizeButton");
        theSession.Do("click FullScreen");
        // Leaving full screen for 1920x1080 turns WinSize3 on and FullScreen off.
        theSession.Do("click WinSize3");
        Assert.Equal("1920x1080", theSession.Read("window"));
        Assert.Equal("WinSize1 off live, WinSize2 off live, WinSize3 on, FullScreen off live", theSession.Read("panel sizes"));
    }

    [Fact]
    public void AScreenManagerWithoutACameraStillWatchesTheWindow()
    {
        using Session theSession = new Session();
        // Rebuilds the scene by hand so the screen camera can be destroyed before Load runs.
        EngineHost.Reset(theSession.itsDataPath, "1.0.0");
        MainScene.Build();
        Object.Destroy(Session.Get<Camera>("Screen Camera"));
        EngineHost.Load();
        EngineHost.ResizeWindow(1000, 700);
        EngineHost.Run(1.5f);
        // The main camera still gets the 0.098 letterbox offset for 1000x700 after the resize.
        Assert.Equal(0.098, Session.Get<Camera>("Main Camera").rect.y, 3);
    }

    [Fact]
    public void AWindowUnderHalfTheStandardSizeAtLoadIsReset()
    {
        using Session theSession = new Session(600, 300);
        // A 600x300 start is under half of 1280x720, so the window is reset to the standard size.
        Assert.Equal("1280x720", theSession.Read("window"));
    }
}
