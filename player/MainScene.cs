// The main scene, built in code as Unity would load it from the scene file: the objects in order, their
// components, the serialized fields and the UI events. The art is blank, the sounds are named placeholders.
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public static class MainScene
{
    public static void Build()
    {
        // Stays null until the master is added further down. The button lambdas below capture this
        // variable, not its value, so each click reaches the master that exists by then.
        GameMasterController theMaster = null;

        // .. sprites and cameras
        Set(Add<GameSpriteProvider>(Make("GameSprite", null)), "itsBaseTexture", new Texture2D(1024, 512) { name = "GameSprite" });

        // The sprite provider above gets a blank 1024×512 texture in itsBaseTexture. The
        // MainCamera tag set next is what Camera.main looks for, and Player.View reads the
        // background colour and viewport rect through Camera.main.
        GameObject theMainCamera = Make("Main Camera", null);
        theMainCamera.tag = "MainCamera";
        Add<Camera>(theMainCamera).backgroundColor = Color.black;
        // The background fader is kept in a local so that the master can be given it in the
        // linking section at the end.
        CameraBackgroundFader theBackgroundFader = Add<CameraBackgroundFader>(theMainCamera);
        Add<ScreenManagerCamera>(theMainCamera);

        GameObject theScreenCamera = Make("Screen Camera", null);
        Add<Camera>(theScreenCamera);
        // ScreenManager's standard size of 1280×720 equals the window size that Player opens with
        // by default.
        Set(Add<ScreenManager>(theScreenCamera), "itsStandardSize", new Vector2Int(1280, 720));

        GameObject theCanvas = Make("Canvas", null);
        ConsoleMotor theConsoleMotor = Add<ConsoleMotor>(theCanvas);

        // .. the field
        GameObject theMainPanel = Make("MainPanel", theCanvas, -240);
        // The main panel sits 240 units left of the canvas centre, and the console panel below
        // sits 400 to the right. View prints both x offsets.
        Add<GameFieldSetup>(theMainPanel);
        GameRule theGameRule = Add<GameRule>(theMainPanel);
        // The game frame image is offset to (-156, 156) inside the main panel and holds a left and
        // a right digit image.
        GameObject theGameFrame = MakeImage("GameFrame", theMainPanel, -156, 156);
        MakeImage("GameDigitL", theGameFrame);
        MakeImage("GameDigitR", theGameFrame);

        // .. the console
        GameObject theConsolePanel = MakeImage("ConsolePanel", theCanvas, 400);
        GameConsoleSetup theConsoleSetup = Add<GameConsoleSetup>(theConsolePanel);
        ScoreManager theScoreManager = Add<ScoreManager>(theConsolePanel);
        Add<UserDataManager>(theConsolePanel);
        // Eight plain image objects are created in this order. Later lookups by name find them.
        foreach (string theName in new[] { "ConsoleFrame", "GameTitle", "ConsoleLine1", "ConsoleLine2", "ScoreLabel", "RecordLabel", "AbortDisplay", "GameGuide" })
        {
            MakeImage(theName, theConsolePanel);
        }
        // EngineHost.Find returns the first object with the given name in creation order, so these
        // names must stay unique in the scene.
        GameObject theAbortDisplay = EngineHost.Find("AbortDisplay");
        GameObject theGameGuide = EngineHost.Find("GameGuide");
        // The abort display and the guide start hidden, and View reports them as hidden until
        // other code activates them.
        theAbortDisplay.SetActive(false);
        theGameGuide.SetActive(false);
        // Each console button calls one master command. MakeButton leaves them non-interactable,
        // so a click does nothing until other code turns them on.
        UiButtonSwitcher theQuitButton = MakeButton("QuitButton", theConsolePanel, () => theMaster.CommandQuit());
        UiButtonSwitcher theHelpButton = MakeButton("HelpButton", theConsolePanel, () => theMaster.CommandHelp());
        UiButtonSwitcher theStartButton = MakeButton("StartButton", theConsolePanel, () => theMaster.CommandStart());
        UiButtonSwitcher theAudioButton = MakeButton("AudioButton", theConsolePanel, () => theMaster.CommandAudio());
        UiButtonSwitcher theWinSizeButton = MakeButton("WinSizeButton", theConsolePanel, () => theMaster.CommandWinSize());
        // Score and record each get four digit images plus a dot. View reads them back as three
        // digits, a point and one digit.
        NumberDisplay theScore = MakeNumberDisplay("GameScore", theConsolePanel);
        NumberDisplay theRecord = MakeNumberDisplay("GameRecord", theConsolePanel);
        GameObject theTurnObject = Make("TurnDisplay", theConsolePanel);
        TurnDisplay theTurnDisplay = Add<TurnDisplay>(theTurnObject);
        // The turn dot starts inactive inside its frame, so View counts zero turn dots at first.
        MakeImage("TurnDot", MakeImage("TurnFrame", theTurnObject)).SetActive(false);
        GameObject theVersion = Make("Version", theConsolePanel);
        Add<TextMeshProUGUI>(theVersion);
        // AppVersion gets the prefix Ver. for the TextMeshPro text on the same object, and View
        // prints that text.
        Set(Add<AppVersion>(theVersion), "itsPrefix", "Ver.");

        // The console back image is created with its Image disabled and is later handed to
        // ConsoleMotor as itsConsoleBack.
        GameObject theConsoleBack = MakeImage("ConsoleBack", theCanvas);
        theConsoleBack.GetComponent<Image>().enabled = false;

        // .. the settings
        GameObject theSetting = Make("Setting", theCanvas);
        SettingManager theSettingManager = Add<SettingManager>(theSetting);
        AudioVolumeManager theVolumeManager = Add<AudioVolumeManager>(theSetting);
        // The volume manager gets the key AudioVolume and a default position of 500. Neither value
        // is interpreted in this file.
        Set(theVolumeManager, "itsPrefsKey", "AudioVolume");
        Set(theVolumeManager, "itsDefaultPosition", 500);
        AudioVolumeSettingDl theVolumeSetting = Add<AudioVolumeSettingDl>(theSetting);
        Add<AudioSource>(theSetting);
        // The looping music is a clip named Loop. LoopAudio plays it through the AudioSource added
        // just before it on the same object.
        Set(Add<LoopAudio>(theSetting), "itsClip", new AudioClip { name = "Loop" });
        ScreenSizeSelectorTg theSizeSelector = Add<ScreenSizeSelectorTg>(theSetting);

        // The setting panel, offset 400 to the right, starts inactive, and ConsoleMotor receives
        // its transform at the end.
        GameObject theSettingPanel = MakeImage("SettingPanel", theSetting, 400);
        theSettingPanel.SetActive(false);
        GameObject theSettingBase = MakeImage("SettingBase", theSettingPanel);

        // SettingA holds the volume dial and starts inactive. View reports panel volume only while
        // it is active in the hierarchy.
        GameObject theSettingA = Make("SettingA", theSettingBase);
        theSettingA.SetActive(false);
        GameObject theAudioDial = MakeImage("AudioDial", theSettingA);
        UiDialControll theDial = Add<UiDialControll>(theAudioDial);
        GameObject theDownButton = MakeImage("DnBtn", theAudioDial);
        GameObject theUpButton = MakeImage("UpBtn", theAudioDial);
        // Both dial buttons get invisible images and a receiver with target type 1.
        // MouseClickDispatcher uses that type as the index of the second of its two cursor
        // textures.
        foreach (GameObject theDialButton in new[] { theDownButton, theUpButton })
        {
            theDialButton.GetComponent<Image>().enabled = false;
            Set(Add<MouseClickReceiver>(theDialButton), "itsTargetType", 1);
        }
        GameObject thePointer = MakeImage("Pointer", theAudioDial);
        // The dial is given a range of 100 and a speed of 20, then told its up button, down button
        // and pointer transform.
        Set(theDial, "itsRange", 100);
        Set(theDial, "itsSpeed", 20f);
        Set(theDial, "itsUpButton", theUpButton);
        Set(theDial, "itsDownButton", theDownButton);
        Set(theDial, "itsPointer", thePointer.transform);
        GameObject theVolume = Make("Volume", theSettingA);
        Set(theVolumeSetting, "itsUiDial", theDial);
        // The Volume object's legacy Text shows the dial value, and View prints it after the word
        // dial.
        Set(theVolumeSetting, "itsAudioVolumeDisplay", Add<Text>(theVolume));
        // Close buttons pass 0 for the audio panel and 1 for the size panel to CloseSetting.
        UiButtonSwitcher theCloseButtonA = MakeButton("CloseButtonA", theSettingA, () => theSettingManager.CloseSetting(0));

        GameObject theSettingW = Make("SettingW", theSettingBase);
        theSettingW.SetActive(false);
        // The five toggle names and labels are paired by index. The Unknown toggle starts with an
        // empty label, which View prints in quotes.
        string[] theSizeNames = { "WinSize1", "WinSize2", "WinSize3", "FullScreen", "Unknown" };
        string[] theSizeLabels = { "640×360", "1280×720", "1920×1080", "Full Screen", "" };
        Toggle[] theToggles = new Toggle[theSizeNames.Length];
        for (int i = 0; i < theSizeNames.Length; i++)
        {
            // A fresh copy is needed on each pass because the for variable is shared by all
            // closures; capturing i directly would make every toggle call ResizeWindow(5).
            int theIndex = i;
            GameObject theToggle = Make(theSizeNames[i], theSettingW);
            theToggles[i] = Add<Toggle>(theToggle);
            // onValueChanged fires when a toggle is switched on and when it is switched off, and
            // the bool is ignored. For example, unchecking WinSize2 still calls ResizeWindow(1).
            theToggles[i].onValueChanged.AddListener(_ => theSizeSelector.ResizeWindow(theIndex));
            SetCursors(Add<UiToggleSwitcher>(theToggle));
            Add<MouseClickReceiver>(theToggle);
            MakeImage("Checkmark", MakeImage("Background", theToggle));
            GameObject theLabel = Make("Label", theToggle);
            Add<TextMeshProUGUI>(theLabel).text = theSizeLabels[i];
            Add<TextProxyTmp>(theLabel);
        }
        UiButtonSwitcher theFitButton = MakeButton("FitButton", theSettingW, () => theSizeSelector.FitWindow());
        // The reset button is the only MakeButton result turned interactable in this method, and
        // it is kept in no field.
        MakeButton("ResetButton", theSettingW, () => theSizeSelector.ResetWindow()).GetComponent<Button>().interactable = true;
        UiButtonSwitcher theCloseButtonW = MakeButton("CloseButtonW", theSettingW, () => theSettingManager.CloseSetting(1));
        // The selector gets the toggles in the same order as the index each listener passes, so
        // toggle i and ResizeWindow(i) match.
        Set(theSizeSelector, "itsWindowSizeToggle", theToggles);
        Set(theSizeSelector, "itsFitWindowButton", theFitButton.GetComponent<Button>());
        Set(theSizeSelector, "itsFitScale", 1);
        Set(theSettingManager, "itsCloseButtonA", theCloseButtonA);
        Set(theSettingManager, "itsCloseButtonW", theCloseButtonW);

        // .. the help
        GameObject theHelp = Make("Help", theCanvas);
        HelpManager theHelpManager = Add<HelpManager>(theHelp);
        UiTabButton theTabButton = Add<UiTabButton>(theHelp);
        GameObject theHelpPanel = MakeImage("HelpPanel", theHelp);
        theHelpPanel.SetActive(false);
        GameObject theHelpFrame = MakeImage("HelpFrame", theHelpPanel);
        // Four page buttons named PageButton1 to PageButton4 call TabClick with pages 0 to 3.
        // thePage is copied on each pass for the same closure reason as the toggles.
        UiButtonSwitcher[] thePageButtons = new UiButtonSwitcher[4];
        for (int i = 0; i < 4; i++)
        {
            int thePage = i;
            thePageButtons[i] = MakeButton("PageButton" + (i + 1), theHelpFrame, () => theTabButton.TabClick(thePage));
        }
        foreach (string theName in new[] { "PageLabel1", "PageLabel2", "PageLabel3", "PageLabel4", "HelpContent" })
        {
            MakeImage(theName, theHelpFrame);
        }
        // The help manager gets a blank 1024×1024 texture in itsAlphaTexture.
        Set(theHelpManager, "itsAlphaTexture", new Texture2D(1024, 1024) { name = "Help" });
        // The help close button is created under the panel, not under the frame, and its switcher
        // goes straight into itsCloseButton.
        Set(theHelpManager, "itsCloseButton", MakeButton("CloseButton", theHelpPanel, () => theHelpManager.CloseHelp()));
        Set(theTabButton, "itsTabButton", thePageButtons);
        // Initial tab 0 corresponds to PageButton1.
        Set(theTabButton, "itsInitTab", 0);

        // The fader is the canvas's last child, which Unity UI draws over its earlier siblings.
        // GlobalFader's Awake makes it opaque.
        GameObject theFader = MakeImage("Fader", theCanvas);
        Add<FaderSpriteSetup>(theFader);
        Add<GlobalFader>(theFader);

        // .. the master and the sounds
        GameObject theMasterObject = Make("Master", null);
        // This assignment fills the variable that the console button lambdas above read when they
        // run.
        theMaster = Add<GameMasterController>(theMasterObject);
        MouseClickDispatcher theDispatcher = Add<MouseClickDispatcher>(theMasterObject);
        // Cursor textures 0 and 1 are the only valid cursor numbers. This matches the values
        // SetCursors uses and the dial buttons' target type 1.
        Set(theDispatcher, "itsCursorTextures", new[] { new Texture2D(32, 32) { name = "Cursor0" }, new Texture2D(32, 32) { name = "Cursor1" } });

        // Sound effects get their own object and AudioSource, apart from the looping music on
        // Setting.
        GameObject theAudioPlayer = Make("AudioPlayer", null);
        Add<AudioSource>(theAudioPlayer);
        AudioClipPlayer theClipPlayer = Add<AudioClipPlayer>(theAudioPlayer);
        // Each name builds two field names; for example, Hit gives itsHitClip and itsHitVolume.
        // All three clips get volume 1.
        foreach (string theClip in new[] { "Hit", "Fail", "End" })
        {
            Set(theClipPlayer, "its" + theClip + "Clip", new AudioClip { name = theClip });
            Set(theClipPlayer, "its" + theClip + "Volume", 1f);
        }

        // .. the references that the scene file holds
        Set(theConsoleMotor, "itsConsoleBack", theConsoleBack.GetComponent<Image>());
        // These links join objects from different sections above. Player calls EngineHost.Load
        // only after Build returns, so they are in place before Load's Awake pass.
        Set(theConsoleMotor, "itsSettingPanel", theSettingPanel.transform);
        Set(theGameRule, "itsTurnDisplay", theTurnDisplay);
        Set(theGameRule, "itsScoreManager", theScoreManager);
        Set(theGameRule, "itsGameGuide", theGameGuide);
        Set(theConsoleSetup, "itsTurnDisplay", theTurnDisplay);
        Set(theScoreManager, "itsScoreDisplay", theScore);
        Set(theScoreManager, "itsRecordDisplay", theRecord);
        Set(theScoreManager, "itsAbortDisplay", theAbortDisplay);
        // The master gets the rule, the background fader, the five console buttons and the help
        // and setting managers.
        Set(theMaster, "itsGameRule", theGameRule);
        Set(theMaster, "itsBackgroundFader", theBackgroundFader);
        Set(theMaster, "itsQuitButton", theQuitButton);
        Set(theMaster, "itsStartButton", theStartButton);
        Set(theMaster, "itsHelpButton", theHelpButton);
        Set(theMaster, "itsAudioButton", theAudioButton);
        Set(theMaster, "itsWinSizeButton", theWinSizeButton);
        Set(theMaster, "itsHelpManager", theHelpManager);
        Set(theMaster, "itsSettingManager", theSettingManager);
    }

    // .. pieces
    private static GameObject Make(string theName, GameObject theParent, float theX = 0, float theY = 0)
    {
        // A null parent leaves the object at the root. The position is set after parenting, so it
        // is an offset from the parent; for example, MainPanel sits at x -240 from the canvas.
        GameObject theObject = new GameObject(theName);
        theObject.transform.parent = theParent?.transform;
        theObject.transform.localPosition = new Vector3(theX, theY, 0);
        return theObject;
    }

    private static GameObject MakeImage(string theName, GameObject theParent, float theX = 0, float theY = 0)
    {
        GameObject theObject = Make(theName, theParent, theX, theY);
        Add<Image>(theObject);
        return theObject;
    }

    // Image + Button (not interactable) + UiButtonSwitcher (cursor on 1, off 0) + MouseClickReceiver
    private static UiButtonSwitcher MakeButton(string theName, GameObject theParent, UnityEngine.Events.UnityAction theClick)
    {
        // The click listener is attached even though the button starts non-interactable, and a
        // non-interactable Button ignores clicks until it is turned on.
        GameObject theObject = MakeImage(theName, theParent);
        Button theButton = Add<Button>(theObject);
        theButton.interactable = false;
        theButton.onClick.AddListener(theClick);
        // The switcher and receiver are added after the Button, so the object carries Image,
        // Button, UiButtonSwitcher and MouseClickReceiver in that order.
        UiButtonSwitcher theSwitcher = Add<UiButtonSwitcher>(theObject);
        SetCursors(theSwitcher);
        Add<MouseClickReceiver>(theObject);
        return theSwitcher;
    }

    // four digit Images with the Dot between the third and the fourth
    private static NumberDisplay MakeNumberDisplay(string theName, GameObject theParent)
    {
        // Digit0 to Digit3 are made in order, so Digit0 is the highest digit. The Dot is a
        // separate image not in the array, so SetValue never changes it.
        GameObject theObject = Make(theName, theParent);
        NumberDisplay theDisplay = Add<NumberDisplay>(theObject);
        Image[] theDigits = Enumerable.Range(0, 4).Select(i => MakeImage("Digit" + i, theObject).GetComponent<Image>()).ToArray();
        MakeImage("Dot", theObject);
        Set(theDisplay, "itsDigitImages", theDigits);
        return theDisplay;
    }

    /// <summary>
    /// Applied to every button and size toggle, so all of them share the same two cursor numbers.
    /// </summary>
    private static void SetCursors(MonoBehaviour theSwitcher)
    {
        Set(theSwitcher, "itsOnCursor", 1);
        Set(theSwitcher, "itsOffCursor", 0);
    }

    /// <summary>
    /// The new() constraint is not needed by AddComponent itself, but it limits T to components
    /// with a public parameterless constructor.
    /// </summary>
    private static T Add<T>(GameObject theObject) where T : Component, new()
    {
        return theObject.AddComponent<T>();
    }

    // a serialized field, as the scene file sets it
    private static void Set(object theComponent, string theField, object theValue)
    {
        // GetField finds public or private instance fields declared on the runtime type, but not
        // private fields of a base class. A misspelt name gives null, and the SetValue call then
        // throws NullReferenceException.
        theComponent.GetType().GetField(theField, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(theComponent, theValue);
    }
}
