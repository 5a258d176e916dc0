// Play a game, abort one, keep the best time; and the classes they rest on.
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameTests
{
    /// <summary>
    /// Decodes the saved record with BitArrayUtil.GetInt from the start of the saved bytes, using 0
    /// and 14 as the call gives them; divided by ten it matches the shown record, so it is stored
    /// in tenths of a second.
    /// </summary>
    private static int SavedRecord()
    {
        return BitArrayUtil.GetInt(Session.Get<UserDataManager>("ConsolePanel").ReadBytes(), 0, 14);
    }

    [Fact]
    public void AGameWithOneMissSetsBlinksAndSavesTheRecord()
    {
        using Session theSession = new Session();
        theSession.Do("click StartButton");
        Assert.Equal("shown", theSession.Read("guide"));
        // Each match is a frame label and the digit it shows, so nine matches mean a full field.
        MatchCollection theFrames = Regex.Matches(theSession.itsView, @"(\d)\|(\d)");
        // The labels 1 to 9 each appear once, and the nine shown digits are all different.
        Assert.Equal("123456789", string.Concat(theFrames.Select(m => m.Groups[1].Value).OrderBy(d => d)));
        Assert.Equal(9, theFrames.Select(m => m.Groups[2].Value).Distinct().Count());

        // a miss: the Fail sound, the missed frame stays a moment, then the field reshuffles
        string theShown = theFrames[4].Groups[2].Value;
        // Any shown digit is wrong, since a hit is the one digit the field leaves out.
        EngineHost.PressButton("Num" + theShown);
        // Run drives the engine directly, so the view is refreshed by hand afterwards.
        EngineHost.Run(0.4f);
        theSession.itsView = theSession.itsPlayer.View();
        Assert.Equal("Fail", theSession.Read("sounds"));
        // Only the missed frame still shows a digit during the pause after a miss.
        Assert.Equal(new[] { "|" + theShown }, Regex.Matches(theSession.itsView, @"\|\d").Select(m => m.Value));
        theSession.Do("wait 1");
        Assert.Equal(9, Regex.Matches(theSession.itsView, @"\d\|\d").Count);

        // the miss kept the turn: ten hits more end the game
        theSession.PlayTurns();
        // The tenth hit plays End after its Hit, and the console buttons come back.
        Assert.EndsWith("Hit End", theSession.Read("sounds"));
        Assert.Equal("QuitButton HelpButton StartButton AudioButton WinSizeButton", theSession.Read("live"));
        Image theRecordDigit = EngineHost.Find("GameRecord").transform.Find("Digit0").GetComponent<Image>();
        HashSet<bool> theBlinks = new HashSet<bool>();
        // Sampling 30 frames catches the record digit both on and off, which is how the blink
        // shows.
        for (int i = 0; i < 30; i++)
        {
            EngineHost.RunFrame();
            theBlinks.Add(theRecordDigit.enabled);
        }
        Assert.Equal(2, theBlinks.Count);
        theSession.Do("wait 2");
        string theScore = theSession.Read("score");
        Assert.Equal(theScore, theSession.Read("record"));
        // Ten hits within the waits of this test land between 15 and 25 seconds.
        Assert.InRange(float.Parse(theScore, System.Globalization.CultureInfo.InvariantCulture), 15, 25);
        // Formatting the saved tenths as 000.0 must give the shown score, for example 187 tenths
        // as 018.7.
        Assert.Equal(theScore, (SavedRecord() / 10f).ToString("000.0", System.Globalization.CultureInfo.InvariantCulture));
    }

    [Fact]
    public void CancelDuringAGameAbortsItWithoutARecordAndDoesNotQuit()
    {
        using Session theSession = new Session();
        // Submit starts a game as the Start button does.
        theSession.Do("press Submit");
        // One hit first, so there is progress to throw away.
        theSession.Do("press Num" + theSession.MissingDigit());
        theSession.Do("press Cancel");
        Assert.False(EngineHost.isQuit);
        Assert.Equal("999.9", theSession.Read("score"));
        Assert.Equal("999.9", theSession.Read("record"));
        Assert.Equal("shown", theSession.Read("abort"));
        Assert.Equal("0", theSession.Read("turn dots"));
        // An aborted game writes nothing: the data folder still has no saved bytes.
        Assert.Null(Session.Get<UserDataManager>("ConsolePanel").ReadBytes());

        theSession.Do("click StartButton");
        // Starting a new game hides the abort notice.
        Assert.Equal("hidden", theSession.Read("abort"));
    }

    [Fact]
    public void TheRecordIsThereAfterARestartAndASlowerGameLeavesIt()
    {
        using Session theSession = new Session();
        theSession.Do("press Submit");
        theSession.PlayTurns();
        theSession.Do("wait 2");
        string theRecord = theSession.Read("record");

        // Restart reuses the same data folder, so the record is read back from what was saved.
        theSession.Restart();
        Assert.Equal(theRecord, theSession.Read("record"));
        int theSaved = SavedRecord();
        theSession.Do("press Submit");
        // Waiting two seconds before the hits makes the second game slower, so it must leave both
        // the shown and the saved record alone.
        theSession.Do("wait 2");
        theSession.PlayTurns();
        theSession.Do("wait 2");
        Assert.Equal(theRecord, theSession.Read("record"));
        Assert.Equal(theSaved, SavedRecord());
    }

    [Fact]
    public void SavedBytesReadBackAfterARestartAndTheWrongLengthReadsAsNoRecord()
    {
        using Session theSession = new Session();
        Assert.Null(Session.Get<UserDataManager>("ConsolePanel").ReadBytes());
        // Three bytes are written straight to the store, bypassing any game.
        Session.Get<UserDataManager>("ConsolePanel").WriteBytes(new byte[] { 0, 4, 0 });

        theSession.Restart();
        // The bytes come back unchanged after a restart, yet this length does not count as a
        // record, so 999.9 is shown.
        Assert.Equal(new byte[] { 0, 4, 0 }, Session.Get<UserDataManager>("ConsolePanel").ReadBytes());
        Assert.Equal("999.9", theSession.Read("record"));
    }

    [Fact]
    public void TheNumberDisplayShowsFourDigitsAsTenths()
    {
        using Session theSession = new Session();
        // SetValue is not a view command, so the view is read again; 507 shows as 050.7, four
        // digits with the last one after the point.
        Session.Get<NumberDisplay>("GameScore").SetValue(507);
        theSession.itsView = theSession.itsPlayer.View();
        Assert.Equal("050.7", theSession.Read("score"));
    }

    [Fact]
    public void RandomOrderInvertsItsShuffle()
    {
        RandomOrder theOrder = new RandomOrder(10);
        theOrder.ShuffleOrder();
        // A shuffled order of 10 holds each of 0 to 9 exactly once.
        Assert.Equal(Enumerable.Range(0, 10), Enumerable.Range(0, 10).Select(i => theOrder[i]).OrderBy(v => v));
        for (int i = 0; i < 10; i++)
        {
            // Invert undoes the mapping: for each i, inverting the value at i gives i back.
            Assert.Equal(i, theOrder.Invert(theOrder[i]));
        }
    }
}
