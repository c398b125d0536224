/*
 * Two xUnit tests check game rules without a scene: completing the selected level records it, and
 * SliderAnim steps to each queued target.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>Rules that need no scene, run on the game's own classes.</summary>
public class RuleTests
{
    [Fact]
    public void CompletingALevelSavesItAndUnlocksTheNext()
    {
        string prefs = Directory.CreateTempSubdirectory().FullName;
        // A fresh temporary folder means the prefs file read below holds only this test's writes.
        Environment.SetEnvironmentVariable("PLAYERPREFS_DIR", prefs);
        // Clearing the shared static list puts the two new levels at indices 0 and 1.
        Level.ListLevels.Clear();
        new Level(null, "tip");
        new Level(null);
        LevelInfo.setSelectedLevel(1);

        LevelInfo.presentLevelCompleted();

        Assert.Equal(1, PlayerPrefs.GetInt("Level-1", 0));
        Assert.Contains("Level-1=1", File.ReadAllLines(Path.Combine(prefs, "playerprefs.txt")));
        Assert.True(Level.ListLevels[1].finished);
    }

    [Fact]
    public void SliderAnimReachesEachTargetInThreeStepsAndStaysThere()
    {
        var slider = new SliderAnim();
        slider.addValue(9);
        slider.addValue(12);

        // Three reads per target, plus one more showing the value holds at 12.
        float[] steps = new float[7];
        for (int i = 0; i < steps.Length; i++)
        {
            steps[i] = slider.getNextValue();
        }

        Assert.Equal(new[] { 3f, 4.5f, 9f, 10f, 10.5f, 12f, 12f }, steps);
    }
}
