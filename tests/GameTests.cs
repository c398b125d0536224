/*
 * Runs the built host example as a separate dotnet process for each Play, gives it the whole list
 * of commands on standard input and checks what it prints. LooksIn cuts that output at each "scene
 * " header into arrays of trimmed lines, and Number and TextUnder pick single values out of one
 * look. Each test instance points PLAYERPREFS_DIR at its own new folder, so saved progress starts
 * empty unless a test writes the file itself or plays twice in the same instance.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using Xunit;

/// <summary>Plays the game through the host example as a player does, one game a run.</summary>
public class GameTests
{
    /// <summary>
    /// Start goes to level select, 1 opens the only level unlocked with empty prefs, and OK closes
    /// the level's tip modal.
    /// </summary>
    private static readonly string[] OpenLevel1 = { "click Start", "click 1", "click OK" };

    /// <summary>
    /// xUnit makes a new instance for each test, so each test gets a fresh empty folder.
    /// </summary>
    private readonly string prefs = Directory.CreateTempSubdirectory().FullName;

    /// <summary>Everything the game printed for the typed commands.</summary>
    private string Play(params string[] commands)
    {
        var start = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "Example.dll"))
        {
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
        };
        // Points PlayerPrefs at this test's folder.
        start.Environment["PLAYERPREFS_DIR"] = prefs;
        using Process game = Process.Start(start);
        // All commands are written at once and input is then closed, so the game's ReadLine gets
        // null after the last one and Main returns.
        game.StandardInput.Write(string.Join("\n", commands) + "\n");
        game.StandardInput.Close();
        // Reading to the end before WaitForExit keeps the game from blocking on a full output
        // pipe.
        string output = game.StandardOutput.ReadToEnd();
        game.WaitForExit();
        return output;
    }

    /// <summary>The lines of each look, trimmed; the first is the scene's index.</summary>
    private static string[][] LooksIn(string output)
    {
        // The leading "\n" lets output that starts with "scene " split too; Skip(1) drops anything
        // printed before the first look. Lines printed after a look, such as "ad shown" or "2 is
        // locked", stay at the end of that look.
        return ("\n" + output).Split("\nscene ").Skip(1)
            .Select(look => look.Split('\n').Select(l => l.Trim()).ToArray()).ToArray();
    }

    private string[][] Looks(params string[] commands)
    {
        return LooksIn(Play(commands));
    }

    private static float Number(string[] look, string prefix)
    {
        // For a line "LevelPercent value 37.5" and the prefix "LevelPercent value ", this gives
        // 37.5; First throws if no line matches.
        return float.Parse(look.First(l => l.StartsWith(prefix)).Substring(prefix.Length), CultureInfo.InvariantCulture);
    }

    /// <summary>The text of the object on the given line, shown on the line under it.</summary>
    private static string TextUnder(string[] look, string line)
    {
        // The search starts at 1 to skip the scene index. For the line "2 locked", the next line
        // printed is that button's Text child.
        return look[Array.IndexOf(look, line, 1) + 1];
    }

    [Fact]
    public void MenuButtonsShowExactlyOnePanel()
    {
        string[][] looks = Looks("click Help", "look", "click Back", "click About", "look", "click Back", "look");

        string[] panels = { "MainMenuEmpty", "HelpEmpty", "AboutEmpty" };
        // Intersect keeps only the panel names present, so each look must show exactly one panel.
        Assert.Equal(new[] { "HelpEmpty" }, panels.Intersect(looks[0]));
        Assert.Equal(new[] { "AboutEmpty" }, panels.Intersect(looks[1]));
        Assert.Equal(new[] { "MainMenuEmpty" }, panels.Intersect(looks[2]));
    }

    [Fact]
    public void StartOpensLevelSelectAndItsBackReturnsToTheMenu()
    {
        string[][] looks = Looks("click Start", "look", "click Back", "look");

        Assert.Equal("1", looks[0][0]);
        Assert.Equal("0", looks[1][0]);
        Assert.Contains("MainMenuEmpty", looks[1]);
    }

    [Fact]
    public void ExitClosesTheGame()
    {
        // Exit sets Engine.quit before "look" is read, so no scene header is printed at all.
        Assert.Empty(Looks("click Exit", "look"));
    }

    [Fact]
    public void BackgroundIconsComeInBatchesAfterThreeSeconds()
    {
        // Looks fall at 2.9, 5.0 and 5.5 seconds of game time.
        string[][] looks = Looks("wait 2.9", "look", "wait 2.1", "look", "wait 0.5", "look");

        string[][] icons = looks.Select(look => look.Where(l => l.StartsWith("Icon")).ToArray()).ToArray();
        Assert.Empty(icons[0]);
        Assert.All(icons, batch => Assert.InRange(batch.Length, 0, 3));
        Assert.Contains(icons, batch => batch.Length > 0);
        Assert.All(icons.SelectMany(batch => batch), icon => Assert.InRange(float.Parse(icon.Split(' ').Last(), CultureInfo.InvariantCulture), 0f, 1.1f));
    }

    [Fact]
    public void MusicLivesAcrossTheMenusAndGoesWhenALevelOpens()
    {
        string[][] looks = Looks("click Start", "look", "click Back", "look", "click Start", "click 1", "look");

        // Exactly one line equals "Music", so going back to the menu adds no second copy.
        Assert.Single(looks[0], "Music");
        Assert.Single(looks[1], "Music");
        Assert.DoesNotContain("Music", looks[2]);
    }

    [Fact]
    public void OneAdObjectIsKeptAndEveryFifthPlotShowsTheAd()
    {
        // Four plots, a look, then a fifth plot.
        string output = Play(OpenLevel1.Concat(Enumerable.Repeat("click Plot", 4)).Append("look").Append("click Plot").ToArray());

        Assert.Single(output.Split('\n'), "ad shown: video");
        // The ad line comes after the look's header, so the fifth plot is the one that shows it.
        Assert.True(output.IndexOf("ad shown") > output.IndexOf("scene 2"));
        // A second game, which goes to the menu twice, still has a single Ads object.
        Assert.Single(Looks("click Start", "click Back", "click Start", "click Back", "look")[0], "Ads");
    }

    [Fact]
    public void LevelSelectOpensOnlyUnlockedLevels()
    {
        string[] look = Looks("click Start", "look")[0];

        Assert.Equal("Text \"1\"", TextUnder(look, "1"));
        // Locked buttons get no label text.
        Assert.Equal("Text \"\"", TextUnder(look, "2 locked"));
        Assert.Contains("100 locked", look);
    }

    [Fact]
    public void ALockedLevelButtonDoesNothing()
    {
        string output = Play("click Start", "click 2", "look");

        Assert.Contains("2 is locked", output);
        // Clicking a locked level leaves the game in level select.
        Assert.Equal("1", LooksIn(output)[0][0]);
    }

    [Fact]
    public void OpeningALevelShowsItsTipThenDrawsTheTargetAndAxes()
    {
        string[][] looks = Looks("click Start", "click 1", "look", "click OK", "wait 5", "look");

        Assert.StartsWith("Text \"welcome", TextUnder(looks[0], "Modal"));
        // While the tip shows, the Function field is not printed as active.
        Assert.DoesNotContain("Function \"\u200B\"", looks[0]);
        Assert.Contains("Canvas sorting 1", looks[0]);
        Assert.Contains("LevelHeader \"Level 1\"", looks[1]);
        Assert.DoesNotContain("Modal", looks[1]);
        // After five seconds, each of the three level balls has recorded more than 100 trail
        // points.
        Assert.All(new[] { "GraphBall", "XAxisBall", "YAxisBall" }, ball => Assert.True(Number(looks[1], ball + " trail ") > 100));
    }

    [Fact]
    public void ALevelWithoutATipShowsNoModal()
    {
        // Writes PlayerPrefs' key=value file before the game starts, marking levels 1 to 5 as
        // done, so level 6 is unlocked.
        File.WriteAllLines(Path.Combine(prefs, "playerprefs.txt"), Enumerable.Range(1, 5).Select(i => "Level-" + i + "=1"));

        string[] look = Looks("click Start", "click 6", "look")[0];

        Assert.Contains("LevelHeader \"Level 6\"", look);
        Assert.Contains("Canvas sorting 0", look);
        Assert.DoesNotContain("Modal", look);
    }

    [Fact]
    public void PlotDrawsTheFormulaAndShowsTheShareOnTarget()
    {
        string[] look = Looks(OpenLevel1.Concat(new[] { "type 2x", "click Plot", "wait 5", "look" }).ToArray())[0];

        // A partial match must score strictly between 0 and 100.
        float percent = Number(look, "LevelPercent value ");
        Assert.InRange(percent, 1, 99);
        // The progress text shows the slider value, formatted the same way, with a percent sign.
        Assert.Contains("ProgressText \"" + percent.ToString(CultureInfo.InvariantCulture) + "%\"", look);
        Assert.True(Number(look, "UserBall trail ") > 50);
    }

    [Fact]
    public void AFormulaWithoutXIsNotPlottedAndOneThatCannotBeParsedScoresZero()
    {
        string[][] looks = Looks(OpenLevel1.Concat(new[] { "type 2x", "click Plot", "wait 5", "look",
            "type", "click Plot", "wait 5", "look", "type x+", "click Plot", "wait 5", "look" }).ToArray());

        // The empty formula leaves every line of the second look as in the first, except the
        // Function text, which Replace maps back to "2x".
        Assert.Equal(looks[0].Skip(1), looks[1].Skip(1).Select(l => l.Replace("Function \"\u200B\"", "Function \"2x\u200B\"")));
        Assert.Equal(0, Number(looks[2], "LevelPercent value "));
        Assert.Contains("ProgressText \"0%\"", looks[2]);
    }

    [Fact]
    public void FinishingALevelSavesItAndUnlocksTheNextAlsoAfterARestart()
    {
        // "x" finishes level 1. Later looks check the particle and the return to level select,
        // where "2" appears without " locked".
        string output = Play(OpenLevel1.Concat(new[] { "type x", "click Plot", "wait 5", "look", "wait 1.5", "look", "wait 1", "look" }).ToArray());
        string[][] looks = LooksIn(output);

        Assert.Contains("ProgressText \"100%\"", looks[0]);
        Assert.Contains("Particle", looks[1]);
        Assert.Contains("ad shown: video", output);
        Assert.Equal("1", looks[2][0]);
        Assert.Contains("2", looks[2]);
        // A new process with the same prefs folder still finds level 2 unlocked.
        Assert.Contains("2", Looks("click Start", "look")[0]);
    }

    [Fact]
    public void ClearErasesThePlayersGraph()
    {
        string[][] looks = Looks(OpenLevel1.Concat(new[] { "type x/2", "click Plot", "wait 5", "look", "click Clear", "look", "wait 2", "look",
            "click Plot", "wait 5", "look" }).ToArray());

        Assert.True(Number(looks[0], "UserBall trail ") > 0);
        // Clear empties the trail at once, and it stays empty two seconds later.
        Assert.Equal(0, Number(looks[1], "UserBall trail "));
        Assert.Equal(0, Number(looks[2], "UserBall trail "));
        // Plotting the same formula again records as many points as the first time.
        Assert.Equal(Number(looks[0], "UserBall trail "), Number(looks[3], "UserBall trail "));
    }

    [Fact]
    public void BackFromALevelReturnsToLevelSelect()
    {
        Assert.Equal("1", Looks(OpenLevel1.Append("click Back").Append("look").ToArray())[0][0]);
    }
}
