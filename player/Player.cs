// The start: builds the main scene, runs it, takes the user's commands and prints what the screen would show.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class Player
{
    /// <summary>
    /// Execute returns this text for any line it cannot parse, including a bad number or a
    /// non-positive window size.
    /// </summary>
    public const string Usage = "usage: press NAME | click NAME | hold NAME SECONDS | wait SECONDS | window WIDTH HEIGHT";

    /// <summary>
    /// These arrays name the console buttons and size toggles that View reports on, in display
    /// order.
    /// </summary>
    private static readonly string[] itsConsoleButtons = { "QuitButton", "HelpButton", "StartButton", "AudioButton", "WinSizeButton" };
    private static readonly string[] itsSizeToggles = { "WinSize1", "WinSize2", "WinSize3", "FullScreen", "Unknown" };

    // .. loads the main scene with its data in the given folder, in a window of the given size
    public Player(string theDataPath, int theWidth = 1280, int theHeight = 720)
    {
        EngineHost.Reset(theDataPath, typeof(Player).Assembly.GetName().Version.ToString(3));
        EngineHost.ResizeWindow(theWidth, theHeight);
        // Load comes after Build, so its Awake pass covers the whole scene.
        MainScene.Build();
        EngineHost.Load();
    }

    public static string DefaultDataPath
    {
        // SpecialFolderOption.Create makes the local application data folder if it is absent.
        // Reset then creates the FindTheMissingNumber folder inside it.
        get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "FindTheMissingNumber"); }
    }

    public static void Main()
    {
        // The first view is printed before any frame has run, so time shows 0.00s.
        Player thePlayer = new Player(DefaultDataPath);
        Console.WriteLine(thePlayer.View());
        // Reading stops at the end of input, or as soon as a command has made the game quit.
        for (string theLine = Console.ReadLine(); theLine != null && !EngineHost.isQuit; theLine = Console.ReadLine())
        {
            Console.WriteLine(thePlayer.Execute(theLine));
        }
    }

    // one command: what the user did, then one and a half seconds (wait: its seconds), then the view
    public string Execute(string theLine)
    {
        // Split drops repeated spaces. An empty line gives a null command and falls through to
        // Usage.
        string[] theWords = theLine.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        string theCommand = theWords.FirstOrDefault();
        float theSeconds = 0;
        int theWidth = 0, theHeight = 0;
        // Seconds parse with the invariant culture, so 0.5 works whatever the system locale. wait
        // returns right after its own frames, without the extra 1.5 seconds.
        if (theCommand == "wait" && theWords.Length == 2 && float.TryParse(theWords[1], NumberStyles.Float, CultureInfo.InvariantCulture, out theSeconds))
        {
            EngineHost.Run(theSeconds);
            return View();
        }
        // window needs two positive integers, so window 0 720 or a non-number gives the usage
        // text.
        if (theCommand == "window" && theWords.Length == 3 && int.TryParse(theWords[1], out theWidth) && int.TryParse(theWords[2], out theHeight) && 0 < theWidth && 0 < theHeight)
        {
            EngineHost.ResizeWindow(theWidth, theHeight);
        }
        else if (theCommand == "press" && theWords.Length == 2)
        {
            // The name is queued and only seen by Input on the next frame, which the 1.5-second
            // run below provides.
            EngineHost.PressButton(theWords[1]);
        }
        else if ((theCommand == "click" && theWords.Length == 2) || (theCommand == "hold" && theWords.Length == 3 && float.TryParse(theWords[2], NumberStyles.Float, CultureInfo.InvariantCulture, out theSeconds)))
        {
            // click and hold share this path. click leaves theSeconds at 0, so Run adds no frames
            // between press and release.
            GameObject theTarget = EngineHost.Find(theWords[1]);
            // The implicit bool of a Unity object is false for null, so an unknown name returns a
            // message and runs no frames.
            if (!theTarget)
            {
                return "no object named " + theWords[1];
            }
            EngineHost.PointAt(theTarget);
            EngineHost.SetMouseButton(0, true);
            // One frame with the button down gives the press, and the release is seen in the first
            // frame of the run below. For example, hold X 2 runs 1 + 120 frames with the button
            // down, then 90 with it up.
            EngineHost.RunFrame();
            EngineHost.Run(theSeconds);
            EngineHost.SetMouseButton(0, false);
        }
        else
        {
            return Usage;
        }
        // 1.5 seconds is 90 frames of 1/60 s.
        EngineHost.Run(1.5f);
        return View();
    }

    // .. what the screen and the speakers would show
    public string View()
    {
        // Every line reads scene objects by name, so renaming an object in MainScene breaks the
        // view.
        Color theBackground = Camera.main.backgroundColor;
        Rect theView = Camera.main.rect;
        // The letterbox part appears only while the screen camera is enabled; otherwise it is
        // empty.
        string theLetterbox = Find("Screen Camera").GetComponent<Camera>().enabled ? Invariant($"  letterbox {theView.x:0.000},{theView.y:0.000} {theView.width:0.000}x{theView.height:0.000}") : "";
        // GetComponentsInChildren(false) skips inactive objects, so only active turn dots count.
        // The field line expects GameFrame0 to GameFrame8, each with GameDigitL and GameDigitR
        // children.
        List<string> theLines = new List<string>
        {
            Invariant($"time {Time.time:0.00}s  window {Screen.width}x{Screen.height}{(Screen.fullScreen ? " full screen" : "")}  volume {AudioListener.volume:0.000}") + theLetterbox,
            Invariant($"background ({Byte(theBackground.r)},{Byte(theBackground.g)},{Byte(theBackground.b)})  fader {FindImage("Fader").color.a:0.00}  cursor {(EngineHost.cursor ? EngineHost.cursor.name : "default")}"),
            $"score {Number("GameScore")}  record {Number("GameRecord")}  turn dots {Find("TurnDisplay").transform.GetComponentsInChildren<Transform>(false).Count(t => t.name == "TurnDot")}  abort {Shown("AbortDisplay")}  guide {Shown("GameGuide")}",
            "field " + string.Join(" ", Enumerable.Range(0, 9).Select(i => Digit("GameFrame" + i, "GameDigitL") + "|" + Digit("GameFrame" + i, "GameDigitR"))),
            "live " + Live(itsConsoleButtons),
            Panel(),
            Invariant($"console x {Find("ConsolePanel").transform.localPosition.x:0}  main x {Find("MainPanel").transform.localPosition.x:0}  version {Find("Version").GetComponent<TextMeshProUGUI>().text}"),
            "sounds " + string.Join(" ", EngineHost.TakeSounds()),
        };
        return string.Join(Environment.NewLine, theLines);
    }

    /// <summary>
    /// At most one panel is reported, checked in the order help, volume, sizes.
    /// </summary>
    private static string Panel()
    {
        if (Find("HelpPanel").activeInHierarchy)
        {
            // The page comes from the sprite rect: x below 256 gives 1, otherwise 2, plus 2 when y
            // is below 500 (x 300, y 100 gives page 4). The tab is the first non-interactable page
            // button, or 0 when all are interactable.
            Rect thePage = FindImage("HelpContent").sprite.rect;
            string theTab = Enumerable.Range(1, 4).FirstOrDefault(i => !Find("PageButton" + i).GetComponent<Button>().interactable).ToString();
            return $"panel help  page {(thePage.x < 256 ? 1 : 2) + (thePage.y < 500 ? 2 : 0)}  tab {theTab}  live {Live(new[] { "CloseButton" })}";
        }
        if (Find("SettingA").activeInHierarchy)
        {
            return $"panel volume  dial {Find("Volume").GetComponent<Text>().text}  live {Live(new[] { "UpBtn", "DnBtn", "CloseButtonA" })}";
        }
        if (Find("SettingW").activeInHierarchy)
        {
            // Inactive toggles are left out. Each listed toggle shows on or off, plus live when it
            // is interactable.
            IEnumerable<string> theToggles = itsSizeToggles.Select(n => Find(n)).Where(o => o.activeInHierarchy)
                .Select(o => $"{o.name} {(o.GetComponent<Toggle>().isOn ? "on" : "off")}{(o.GetComponent<Toggle>().interactable ? " live" : "")}");
            return $"panel sizes  {string.Join(", ", theToggles)}  unknown \"{Find("Unknown").transform.Find("Label").GetComponent<TextMeshProUGUI>().text}\"  live {Live(new[] { "FitButton", "ResetButton", "CloseButtonW" })}";
        }
        return "panel none";
    }

    // .. reading the scene
    private static GameObject Find(string theName)
    {
        return EngineHost.Find(theName);
    }

    private static Image FindImage(string theName)
    {
        return Find(theName).GetComponent<Image>();
    }

    // the digit that an Image shows, by its digit sprite; blank when hidden
    private static string Digit(Image theImage)
    {
        // The digit is the sprite's index in GameSpriteProvider's digit array. A sprite not found,
        // an index of 10 or more, a disabled image or an inactive object all give a blank, so
        // blinking digits read as spaces.
        int theDigit = Array.IndexOf(GameSpriteProvider.GetDigit(), theImage.sprite);
        return (theImage.enabled && theImage.gameObject.activeInHierarchy && 0 <= theDigit && theDigit < 10) ? theDigit.ToString() : " ";
    }

    private static string Digit(string theFrame, string theName)
    {
        return Digit(Find(theFrame).transform.Find(theName).GetComponent<Image>());
    }

    private static string Number(string theName)
    {
        // The four digits are joined and a point is put before the last; for example, 1, 2, 3, 4
        // gives 123.4.
        string theDigits = string.Concat(Enumerable.Range(0, 4).Select(i => Digit(Find(theName).transform.Find("Digit" + i).GetComponent<Image>())));
        return theDigits.Substring(0, 3) + "." + theDigits.Substring(3);
    }

    private static string Shown(string theName)
    {
        return Find(theName).activeInHierarchy ? "shown" : "hidden";
    }

    private static string Live(string[] theNames)
    {
        // An active object with no Selectable counts as live, while one with a Selectable must
        // also be interactable.
        string[] theLive = theNames.Where(n => Find(n).activeInHierarchy && (Find(n).GetComponent<Selectable>()?.interactable ?? true)).ToArray();
        return 0 < theLive.Length ? string.Join(" ", theLive) : "none";
    }

    private static int Byte(float theValue)
    {
        // Colour channels from 0 to 1 become 0 to 255; for example, 1 gives 255.
        return Mathf.RoundToInt(theValue * 255);
    }

    private static string Invariant(FormattableString theText)
    {
        // Numbers are formatted with a point as the decimal separator, whatever the current
        // culture.
        return theText.ToString(CultureInfo.InvariantCulture);
    }
}
