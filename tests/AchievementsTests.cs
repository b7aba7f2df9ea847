/*
 * Each case loads a level with play, drives it with run, then reads the last frame's drawn items,
 * the printed lines and the saved prefs. Unlock flags are saved as the strings "true" and "false"
 * under ach plus an index. Level 2 lists 16 entries in that index order.
 */
using UnityEngine;
using Xunit;

/// <summary>The achievements banner in gamePlay and the list screen.</summary>
public class AchievementsTests : SceneTest
{
    [Fact]
    public void theFirstRaceUnlocksFirstTimePlayOnce()
    {
        play(1, "wait 1");
        Assert.Equal("First Time Play", drawn("noty").text);
        Assert.Contains("sound unlock", output.ToString());
        Assert.Equal("true", PlayerPrefs.GetString("ach0"));
        // By 10.1 s the banner has gone. A second race finds ach0 already true and shows no banner
        // again.
        run("wait 9.1");
        Assert.Null(drawn("noty"));
        play(1, "wait 1");
        Assert.Null(drawn("noty"));
    }

    [Fact]
    public void coinsAndLifetimeGemsFromGMUnlockTheirAchievements()
    {
        play(0, "wait 0.05");
        // These prefs are set after the short menu run, so anything the menu writes as it starts
        // comes before them.
        PlayerPrefs.SetString("ach0", "true");
        PlayerPrefs.SetInt("coins", 5);
        PlayerPrefs.SetInt("gems", 99);
        play(1, "wait 1");
        // The two unlocks are shown one after the other: the coins banner at 1 s, the gems banner
        // 4 s later. ach4 only reads true by then.
        Assert.Equal("Get 5 Free Coins", drawn("noty").text);
        Assert.Equal("false", PlayerPrefs.GetString("ach4"));
        run("wait 4");
        Assert.Equal("Collect 100 Gems Total", drawn("noty").text);
        Assert.Equal("true", PlayerPrefs.GetString("ach4"));
        Assert.Equal("true", PlayerPrefs.GetString("ach8"));
        Assert.Equal("false", PlayerPrefs.GetString("ach1"));
    }

    [Fact]
    public void renewResetsTheFlagsAndSendsNothing()
    {
        PlayerPrefs.SetInt("coins", 5);
        Program.load(1);
        // renew is set right after the load, before any frame runs. All flags come back false, and
        // no banner shows even for the saved coins.
        GameObject.Find("A_Manager").GetComponent<achievements>().renew = true;
        run("wait 1");
        Assert.Null(drawn("noty"));
        Assert.Equal("false", PlayerPrefs.GetString("ach0"));
        Assert.Equal("false", PlayerPrefs.GetString("ach8"));
    }

    [Fact]
    public void theListFollowsTheSavedFlagsAndEscapeLoadsTheMenu()
    {
        play(0, "wait 0.05");
        PlayerPrefs.SetString("ach3", "true");
        play(2, "wait 0.05");
        var boxes = Host.drawn.FindAll(d => d.kind == "box");
        var ticks = Host.drawn.FindAll(d => d.kind == "texture" && d.text.Contains("Tick"));
        Assert.Equal(16, boxes.Count);
        Assert.Equal("First Time Play", boxes[0].text);
        Assert.Equal("Make 500 Score", boxes[3].text);
        Assert.Equal("Race For 5 Minutes", boxes[15].text);
        // With ach3 true, box 3 is green with an unlocked tick. Box 4, whose flag is unset, is
        // grey with a locked tick.
        Assert.Equal(new Color(0, 1, 0), boxes[3].color);
        Assert.Equal(new Color(0.5f, 0.5f, 0.5f), boxes[4].color);
        Assert.StartsWith("unlockedTick", ticks[3].text);
        Assert.StartsWith("lockedTick", ticks[4].text);
        // Escape leaves the list for level 0, seen by its adsPopup object.
        run("hold Escape", "release Escape", "wait 0.05");
        Assert.Equal(0, Application.loadedLevel);
        Assert.NotNull(GameObject.Find("adsPopup"));
    }

    [Fact]
    public void theListShowsEveryEntryLockedBeforeAnyFlagIsSaved()
    {
        play(2, "wait 0.05");
        // The ticks are the textures drawn at x 5, one per entry.
        var ticks = Host.drawn.FindAll(d => d.kind == "texture" && d.rect.x == 5);
        Assert.Equal(16, ticks.Count);
        Assert.All(ticks, t => Assert.StartsWith("lockedTick", t.text));
        Assert.All(Host.drawn.FindAll(d => d.kind == "box"), b => Assert.Equal(new Color(0.5f, 0.5f, 0.5f), b.color));
    }
}
