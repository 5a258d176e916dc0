// The volume dial, through MouseClickDispatcher, MouseClickReceiver, UiDialControll and LoopAudio.
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class VolumeTests
{
    /// <summary>
    /// Maps a dial position from 0 to 1000 onto the listener volume: 0 gives 0, 1000 gives (101 −
    /// 1) / 100 = 1, and 500 gives (√101 − 1) / 100, about 0.0905.
    /// </summary>
    private static float Volume(int thePosition)
    {
        return (MathF.Pow(101, thePosition / 1000f) - 1) / 100;
    }

    [Fact]
    public void HoldingUpTurnsTheVolumeUpSavesItOnReleaseAndARestartRestoresIt()
    {
        using Session theSession = new Session();
        theSession.Do("click AudioButton");
        Assert.Equal("volume", theSession.Read("panel"));
        // The dial starts at 50 and shows the position in tenths, so position 500.
        Assert.Equal("50", theSession.Read("dial"));
        Assert.Equal("none", theSession.Read("live"));

        // the pointer over UpBtn shows its image and the receiver's cursor
        EngineHost.PointAt(EngineHost.Find("UpBtn"));
        // One frame lets the pointer-over take effect: UpBtn's image turns on and the cursor
        // becomes the one the receiver names.
        EngineHost.RunFrame();
        Assert.True(Session.Get<Image>("UpBtn").enabled);
        Assert.Equal("Cursor1", EngineHost.cursor.name);

        // Holding for two seconds raises the dial from 50 to somewhere between 70 and 99.
        theSession.Do("hold UpBtn 2");
        int theNumber = int.Parse(theSession.Read("dial"));
        Assert.InRange(theNumber, 70, 99);
        Assert.Equal(Volume(theNumber * 10), AudioListener.volume, 4);
        // Loop is the only sound heard while holding, and the Setting source has stopped once the
        // hold ends.
        Assert.Equal("Loop", theSession.Read("sounds"));
        Assert.False(EngineHost.Find("Setting").GetComponent<AudioSource>().isPlaying);
        // The saved value is the position, ten times the dial; -1 would mean nothing was saved.
        Assert.Equal(theNumber * 10, PlayerPrefs.GetInt("AudioVolume", -1));

        theSession.Do("click CloseButtonA");
        Assert.False(Session.Get<Image>("UpBtn").enabled);
        Assert.Equal("QuitButton HelpButton StartButton AudioButton WinSizeButton", theSession.Read("live"));

        theSession.Restart();
        // After a restart the volume is set from the saved position before the panel is opened.
        Assert.Equal(Volume(theNumber * 10), AudioListener.volume, 4);
        theSession.Do("click AudioButton");
        Assert.Equal(theNumber.ToString(), theSession.Read("dial"));
    }

    [Fact]
    public void TheDialStopsAtOneHundredAndAtZero()
    {
        using Session theSession = new Session();
        theSession.Do("click AudioButton");
        // Five seconds of holding would go past 100, so the dial stops there with volume 1; eight
        // seconds down stops at 0, and 0 is saved.
        theSession.Do("hold UpBtn 5");
        Assert.Equal("100", theSession.Read("dial"));
        Assert.Equal(1, AudioListener.volume, 4);
        theSession.Do("hold DnBtn 8");
        Assert.Equal("0", theSession.Read("dial"));
        Assert.Equal(0, AudioListener.volume, 4);
        Assert.Equal(0, PlayerPrefs.GetInt("AudioVolume", -1));
    }

    [Fact]
    public void HoldingUpDoesNothingWhileTheSettingIsClosedOrTheDispatcherIsOff()
    {
        using Session theSession = new Session();
        float theVolume = AudioListener.volume;
        // With the volume panel closed, holding UpBtn has no effect.
        theSession.Do("hold UpBtn 1");
        Assert.Equal(theVolume, AudioListener.volume);

        theSession.Do("click AudioButton");
        // With the dispatcher on Master switched off, no events reach the receivers, so the dial
        // stays at 50 and no sound plays.
        Session.Get<MouseClickDispatcher>("Master").SetActive(false);
        theSession.Do("hold UpBtn 1");
        Assert.Equal("50", theSession.Read("dial"));
        Assert.Equal("", theSession.Read("sounds"));
    }
}
