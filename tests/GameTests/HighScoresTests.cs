/*
 * Checks HighScores on its own. Entries are kept best first in a table of 10 slots padded with 0
 * and an empty name. BeatsHighestScore needs a strictly higher score, and Save followed by Load in
 * a new instance returns the same table.
 */
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class HighScoresTests
{
    public HighScoresTests() { Host.Reset(); }

    [Fact]
    public void EntriesLandInPlaceBestFirstAndSurviveSaveAndLoad()
    {
        var scores = new HighScores();
        scores.Load();
        Assert.False(scores.BeatsHighestScore(0));
        scores.AddEntry("a", 5);
        scores.AddEntry("b", 9);
        scores.AddEntry("c", 7);
        Assert.True(scores.BeatsHighestScore(10));
        Assert.False(scores.BeatsHighestScore(9));
        scores.Save();

        var loaded = new HighScores();
        loaded.Load();
        Assert.Equal(new[] { 9, 7, 5, 0 }, loaded.scores.GetRange(0, 4));
        Assert.Equal(new[] { "b", "c", "a", "" }, loaded.names.GetRange(0, 4));
        Assert.Equal(10, loaded.scores.Count);
    }
}
