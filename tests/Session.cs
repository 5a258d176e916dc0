// A player of the main scene for one test: a fresh stand-in and a fresh data folder. The game keeps static
// state, so the tests run one at a time.
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public sealed class Session : IDisposable
{
    /// <summary>
    /// Every session gets its own new temporary folder, so saved data never carries over from one
    /// test to the next.
    /// </summary>
    public readonly string itsDataPath = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
    public Player itsPlayer;
    public string itsView;

    // the player started, and by default the opening over
    public Session(int theWidth = 1280, int theHeight = 720, float theWait = 1)
    {
        Restart(theWidth, theHeight, theWait);
    }

    public void Restart(int theWidth = 1280, int theHeight = 720, float theWait = 1)
    {
        itsPlayer = new Player(itsDataPath, theWidth, theHeight);
        // Invariant culture keeps the wait as "0.3" and not "0,3" where the decimal mark is a
        // comma.
        Do("wait " + theWait.ToString(System.Globalization.CultureInfo.InvariantCulture));
    }

    public string Do(string theCommand)
    {
        itsView = itsPlayer.Execute(theCommand);
        return itsView;
    }

    // the text after a word of the view, up to the next double space
    public string Read(string theWord)
    {
        // A word counts only at a line start or after two spaces; its value runs to the next
        // double space or line end.
        return Regex.Match(itsView, "(?:^|  |\\n)" + theWord + " (.*?)(?:  |\\r?\\n|$)").Groups[1].Value.Trim();
    }

    public static T Get<T>(string theName)
    {
        return EngineHost.Find(theName).GetComponent<T>();
    }

    // the right digit that the field does not show
    public string MissingDigit()
    {
        string theShown = string.Concat(Regex.Matches(Regex.Match(itsView, "field (.*)").Value, "\\|(\\d)").Select(m => m.Groups[1].Value));
        // The field shows nine digits, so exactly one of the ten is left out.
        return "0123456789".First(d => !theShown.Contains(d)).ToString();
    }

    // ten hits, from a game that shows its field
    public void PlayTurns()
    {
        for (int i = 0; i < 10; i++)
        {
            Do("press Num" + MissingDigit());
        }
    }

    public void Dispose()
    {
        // Recursive, so the saved files go along with the folder.
        Directory.Delete(itsDataPath, true);
    }
}
