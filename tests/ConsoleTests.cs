// Start-up, help pages, console slide, quit and version.
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ConsoleTests
{
    /// <summary>
    /// The five buttons in the order the view's "live" reading lists those that accept input; tests
    /// compare against this string after the console is idle again.
    /// </summary>
    private const string AllButtons = "QuitButton HelpButton StartButton AudioButton WinSizeButton";

    [Fact]
    public void StartUpAssemblesTheConsoleFadesInAndMakesTheButtonsLive()
    {
        using Session theSession = new Session(theWait: 0.3f);
        // With a 0.3 second wait instead of the default 1, the fade-in is still under way: the
        // fader is partly opaque, the background is still dark and no button is live yet.
        Assert.InRange(Session.Get<Image>("Fader").color.a, 0.3f, 0.6f);
        Assert.InRange(Camera.main.backgroundColor.r, 0.02f, 0.18f);
        Assert.Equal("none", theSession.Read("live"));

        // Another 0.7 seconds brings the total to one second, the default wait, by which time the
        // fader is clear and the background has reached 51,51,51.
        theSession.Do("wait 0.7");
        Assert.Equal(AllButtons, theSession.Read("live"));
        Assert.Equal("0.00", theSession.Read("fader"));
        Assert.Equal("(51,51,51)", theSession.Read("background"));
        // Before any game both score and record read 999.9.
        Assert.Equal("999.9", theSession.Read("score"));
        Assert.Equal("999.9", theSession.Read("record"));
        // Passing true includes inactive children, so the frames and dots are counted even while
        // they are hidden.
        Transform[] theParts = EngineHost.Find("Canvas").transform.GetComponentsInChildren<Transform>(true);
        // Exactly nine frames named GameFrame0 to GameFrame8 in that order, and ten turn dots, one
        // for each hit a game needs.
        Assert.Equal(Enumerable.Range(0, 9).Select(i => "GameFrame" + i), theParts.Select(t => t.name).Where(n => n.StartsWith("GameFrame")));
        Assert.Equal(10, theParts.Count(t => t.name == "TurnDot"));
    }

    [Fact]
    public void HelpShowsPagesCutFromTheHelpTextureAndKeepsThemWhenOpenedAgain()
    {
        using Session theSession = new Session();
        theSession.Do("press Help");
        Assert.Equal("help", theSession.Read("panel"));
        Assert.Equal("1", theSession.Read("page"));
        Assert.Equal("1", theSession.Read("tab"));
        Sprite thePage1 = Session.Get<Image>("HelpContent").sprite;
        // The page sprite's texture is 1024 wide and its first pixel is opaque.
        Assert.Equal(1024, thePage1.texture.width);
        Assert.Equal(255, thePage1.texture.GetPixels32()[0].a);

        theSession.Do("click PageButton3");
        Assert.Equal("3", theSession.Read("page"));
        Assert.Equal("3", theSession.Read("tab"));
        // Submit while help is open must not start a game: the panel stays and the console buttons
        // stay off.
        theSession.Do("press Submit");
        Assert.Equal("help", theSession.Read("panel"));
        Assert.Equal("none", theSession.Read("live"));

        Sprite thePage3 = Session.Get<Image>("HelpContent").sprite;
        theSession.Do("click CloseButton");
        Assert.Equal("none", theSession.Read("panel"));
        Assert.Equal(AllButtons, theSession.Read("live"));
        theSession.Do("click HelpButton");
        // Reopening help shows the very same sprite object as page 3, so the chosen page survives
        // closing.
        Assert.Same(thePage3, Session.Get<Image>("HelpContent").sprite);
    }

    [Fact]
    public void TabSlidesConsoleAndFieldAcrossIgnoringATabDuringTheSlide()
    {
        using Session theSession = new Session();
        // The second Tab arrives while the first slide is running and is ignored; had it counted,
        // the console would be back at 400.
        theSession.Do("press Tab");
        theSession.Do("press Tab");
        theSession.Do("wait 0.5");
        Assert.Equal("-400", theSession.Read("console x"));
        Assert.Equal("240", theSession.Read("main x"));
        // The setting panel moves with the console to the same x.
        Assert.Equal(-400, EngineHost.Find("SettingPanel").transform.localPosition.x);

        // Once the slide has ended, a Tab is accepted again and slides both back.
        theSession.Do("press Tab");
        theSession.Do("wait 2");
        Assert.Equal("400", theSession.Read("console x"));
        Assert.Equal("-240", theSession.Read("main x"));
    }

    /// <summary>
    /// Both the Quit button and the Cancel key take the same quitting path.
    /// </summary>
    [Theory]
    [InlineData("click QuitButton")]
    [InlineData("press Cancel")]
    public void QuitTurnsTheButtonsOffFadesOutAndEnds(string theCommand)
    {
        using Session theSession = new Session();
        theSession.Do(theCommand);
        Assert.True(EngineHost.isQuit);
        Assert.Equal("none", theSession.Read("live"));
        Assert.Equal("1.00", theSession.Read("fader"));
        Assert.Equal("(0,0,0)", theSession.Read("background"));
    }

    [Fact]
    public void TheConsoleShowsTheVersionOfThePlayersBuildFile()
    {
        using Session theSession = new Session();
        // Walks up from the test binaries until a folder holds player/Player.csproj.
        string theFolder = AppContext.BaseDirectory;
        while (!File.Exists(Path.Combine(theFolder, "player", "Player.csproj")))
        {
            // TrimEnd drops a trailing slash, since GetDirectoryName of a path ending in a
            // separator returns that same folder and the loop would never climb.
            theFolder = Path.GetDirectoryName(theFolder.TrimEnd('/'));
        }
        // The first Version element of the project file, which the console shows after "Ver.".
        string theVersion = Regex.Match(File.ReadAllText(Path.Combine(theFolder, "player", "Player.csproj")), "<Version>(.*)</Version>").Groups[1].Value;
        Assert.Equal("Ver." + theVersion, theSession.Read("version"));
    }
}
